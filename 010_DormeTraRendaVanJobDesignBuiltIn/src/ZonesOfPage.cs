/*
 * Holds the settings of a job item that reports the zones of chosen pages (page indices,
 * measurement unit and page coordinate system), writes them into the job's input XML and reads
 * them back from it. The constructor sets pixel units and the OCR coordinate system as defaults.
 * InputXMLContainer takes the base container and prepends this item's elements. Load reverses
 * that: it calls the base loader, then parses UnitType, PageCoordinates and every Page value.
 * Comments returns the descriptive comments only in verbose mode.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using DormeTra.RendaVan.JobDesign;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Obtain zone(s) of the required page(s).
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class ZonesOfPage : JobItem
    {
        /// <summary>
        /// Obtain zone(s) of the required page(s).
        /// </summary>
        public ZonesOfPage()
        {
            clsid = "{CEA1F05C-45DF-43F1-8EA7-DDF317086FB7}";
            // These defaults stay in effect after Load when the XML has no UnitType or
            // PageCoordinates value, because Load assigns those properties only when their
            // attribute is found.
            this.Unit = UNITTYPE.UNITTYPE_PIXEL;
            this.Coordinates = DormeTra.RendaVan.IMAGEINDEX.II_OCR;
        }

        #region Designer

        /// <summary>
        /// Gets or sets the input page indices.
        /// </summary>
        [EditorAttribute(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [CategoryAttribute("Input")]
        [UniqueCollectionAttribute]
        [DescriptionAttribute("Edit input page indices.")]
        [DisplayNameAttribute("Pages")]
        public List<Index> Pages { get; set; }

        /// <summary>
        /// Gets or sets the measurement unit.
        /// </summary>
        [CategoryAttribute("Input")]
        [DescriptionAttribute("Measurement unit.")]
        [DisplayNameAttribute("Unit")]
        public UNITTYPE Unit { get; set; }

        /// <summary>
        /// Gets or sets the coordinate system of the image
        /// </summary>
        [CategoryAttribute("Input")]
        [DescriptionAttribute("The coordinate system of the page(s).")]
        [DisplayNameAttribute("Coordinates")]
        public DormeTra.RendaVan.IMAGEINDEX Coordinates { get; set; }

        #endregion

        #region Common

        /// <summary>
        /// Saves input data of the activity to a container.
        /// Implements by the descendent classes if they have their own input (e.g. JobItems).
        /// </summary>
        /// <param name="inputfileindex">Shows which code can be used to indicate a file.</param>
        /// <param name="outputfileindex">Shows which code can be used to indicate a file.</param> 
        /// <param name="xmlfileindex">Shows which code can be used to indicate an xml file.</param> 
        /// <returns>Container to store data.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            // The base content is built first. Every element below is inserted with AddFirst, so
            // later insertions land in front, and the final order is PageCoordinates, UnitType,
            // Pages, then the base content.
            XContainer root = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
                
            // A null or empty list writes no Pages element at all, and Load then yields an empty
            // list.
            if (Pages != null && Pages.Count != 0)
            {
                XElement pages = new XElement("Pages");
                pages.Add(new XAttribute("type", "array"));
                foreach (Index item in Pages)
                {
                    // Null entries are skipped, so a list of three indices with one null yields
                    // two Page elements.
                    if (item != null)
                    {
                        XElement page = new XElement("Page");
                        page.Add(new XAttribute("type", "integer"));
                        page.Add(new XAttribute("value", item.ToString()));
                        pages.Add(page);
                    }
                }
                root.AddFirst(pages);

                // The comments are inserted after the element and each goes to the front, so
                // inside Pages they appear in the reverse of the call order, and the heading sits
                // directly before Pages in the root.
                if (VerboseXMLInput)
                {
                    pages.AddFirst(new XComment("e.g. -1 means the last page."));
                    pages.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    pages.AddFirst(new XComment("\"value\": any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    root.AddFirst(new XComment("Definition of the input page indices in an array."));
                }
            }

            XElement ut = new XElement("UnitType");
            ut.Add(new XAttribute("type", "integer"));
            // The enum is passed as an object, so the attribute holds its string form, the member
            // name. Load reads that name back through Enum.Parse.
            ut.Add(new XAttribute("value", this.Unit));
            root.AddFirst(ut);
            if (VerboseXMLInput)
            {
                root.AddFirst(new XComment("The unit type of the sizes."));
            }

            XElement coordinate = new XElement("PageCoordinates");
            coordinate.Add(new XAttribute("type", "integer"));
            coordinate.Add(new XAttribute("value", this.Coordinates));
            root.AddFirst(coordinate);
            if (VerboseXMLInput)
            {
                root.AddFirst(new XComment("The coordinate system of the page(s)."));
            }


            return root;
        }

        /// <summary>
        /// Adds comments to the generated XML.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // Stays null outside verbose mode, so callers receive null rather than an empty list.
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format("\"{0}\" job item returns info about zones of the required page(s).", this.GetType().Name)));
                comments.Add(new XComment("If the collection is empty then every pages will be included."));
            }
            return comments;
        }

        /// <summary>
        /// Loads the activity XML node.
        /// </summary>
        /// <param name="node">activity XML node</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            // The base class loads the shared fields first. Only then are this item's own values
            // read.
            base.Load(node);

            // The XPath ".//" searches all descendants, and only the first match is used.
            XAttribute utNode = ((System.Collections.IEnumerable)node.XPathEvaluate(".//UnitType/@value")).Cast<XAttribute>().FirstOrDefault();
            if (utNode != null)
            {
                int val = 0;
                // A numeric value must be a defined UNITTYPE member, or an exception is thrown. A
                // non-numeric value goes to Enum.Parse, which throws on a name it does not know.
                if (int.TryParse(utNode.Value, out val))
                {
                    if (!Enum.IsDefined(typeof(UNITTYPE), val)) { throw new Exception("Invalid UNITTYPE value"); }
                    Unit = (UNITTYPE)Enum.ToObject(typeof(UNITTYPE), val);
                }
                else
                {
                    Unit = (UNITTYPE)Enum.Parse(typeof(UNITTYPE), utNode.Value);
                }
            }

            // Follows the same rules as UnitType: numeric values are checked against the defined
            // IMAGEINDEX members, and other text is parsed as a name.
            XAttribute icNode = ((System.Collections.IEnumerable)node.XPathEvaluate(".//PageCoordinates/@value")).Cast<XAttribute>().FirstOrDefault();
            if (icNode != null)
            {
                int val = 0;
                if (int.TryParse(icNode.Value, out val))
                {
                    if (!Enum.IsDefined(typeof(DormeTra.RendaVan.IMAGEINDEX), val)) { throw new Exception("Invalid IMAGEINDEX value"); }
                    Coordinates = (DormeTra.RendaVan.IMAGEINDEX)Enum.ToObject(typeof(DormeTra.RendaVan.IMAGEINDEX), val);
                }
                else
                {
                    Coordinates = (DormeTra.RendaVan.IMAGEINDEX)Enum.Parse(typeof(DormeTra.RendaVan.IMAGEINDEX), icNode.Value);
                }
            }

            // The list is replaced rather than appended to, so loading twice does not duplicate
            // indices. ".//Page" matches a Page element at any depth, not only one under Pages.
            Pages = new List<Index>();
            IEnumerable<XAttribute> allattrs = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Page/@value")).Cast<XAttribute>();
            foreach (XAttribute item in allattrs)
            {
                Pages.Add(Index.Parse(item.Value));
            }
        }
        #endregion

    }
}
