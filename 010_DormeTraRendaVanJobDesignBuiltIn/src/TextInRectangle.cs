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
    /// Obtain the text in the specified rectangle(s) of the required page(s).
    /// Rectangles are NOT zones!
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class TextInRectangle : JobItem
    {
        /// <summary>
        /// Obtain the text in the specified rectangle(s) of the required page(s).
        /// Rectangles are NOT zones!
        /// </summary>
        public TextInRectangle()
        {
            clsid = "{A22B009C-9B94-4EDF-9296-E039257D8C19}";
            // As in TextInNamedZone, this item carries a second GUID alias in addition to its
            // clsid.
            clsids.Add("{FFF6C254-E109-402C-991D-B59580C6E81E}");
        }

        #region Designer

        /// <summary>
        /// Gets or sets the input rectangles.
        /// </summary>
        [EditorAttribute(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [CategoryAttribute("Input")]
        [DescriptionAttribute("Edit input rectangles.")]
        [DisplayNameAttribute("Rectangles")]
        public List<ZoneRectangle> Zones { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to break paragraphs into lines,
        /// i.e. a line-feed character will be inserted after every end-of-line character in the recognized paragraphs.
        /// </summary>
        [CategoryAttribute("Input")]
        [DescriptionAttribute("Break paragraphs into lines.")]
        [DisplayNameAttribute("Break paragraphs")]
        public bool EndOfLines { get; set; }

        #endregion

        #region Common

        /// <summary>
        /// Caches the meta-data associated with this activity, such as arguments, variables and child activities.
        /// This method is called automatically by the workflow framework at runtime.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // Rectangles are required at design time, but saving an empty list still produces XML
            // without Zones or EndOfLines.
            if (Zones == null || Zones.Count == 0)
            {
                metadata.AddValidationError("Rectangles are required.");
            }
        }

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
            XContainer root = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            if (Zones != null && Zones.Count != 0)
            {
                // The element is named Zones even though it holds rectangles, and Load reads it
                // back through the path .//Zones/Zone.
                XElement rects = new XElement("Zones");
                foreach (ZoneRectangle item in Zones)
                {
                    XElement r = item.Store(ref inputfileindex);
                    rects.Add(r);
                }
                root.AddFirst(rects);

                // The comments are prepended in reverse, so the position and unit-type comment
                // ends up first within the element.
                if (VerboseXMLInput)
                {
                    rects.AddFirst(new XComment("\"Name\" tag is not mandatory, if it\'s specified then it will return in response."));
                    rects.AddFirst(new XComment("e.g. -1 means the last page."));
                    rects.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    rects.AddFirst(new XComment("\"value\" attribute of the \"Page\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    rects.AddFirst(new XComment("A rectangle of interest is defined with its position, unit type, page coordinate system and page index."));
                    root.AddFirst(new XComment("Definition of the rectangles."));
                }

                XElement eol = new XElement("EndOfLines");
                eol.Add(new XAttribute("type", "boolean"));
                eol.Add(new XAttribute("value", this.EndOfLines));
                // EndOfLines is prepended after Zones, so it precedes Zones, and it is written
                // only when rectangles exist.
                root.AddFirst(eol);

                if (VerboseXMLInput)
                {
                    root.AddFirst(new XComment("Break paragragraphs into lines."));
                }
            }

            return root;
        }

        /// <summary>
        /// Adds comments to the generated XML.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format("\"{0}\" job item returns the recognized text in the specified rectangle(s) of the required page(s).", this.GetType().Name)));
                comments.Add(new XComment("For details see DormeTra.RendaVan.Page.CharacterArray."));
                comments.Add(new XComment("Rectangles are NOT zones!"));
                // These comments describe the selection rule, in which a letter counts if its
                // shape intersects the rectangle, and they apply only in verbose mode.
                comments.Add(new XComment("A letter will be retrieved if its shape intersects the specified rectangle."));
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
            base.Load(node);

            XAttribute eolNode = ((System.Collections.IEnumerable)node.XPathEvaluate(".//EndOfLines/@value")).Cast<XAttribute>().FirstOrDefault();

            // A missing or malformed value gives false.
            bool endOfLines = false;
            if (eolNode != null)
            {
                bool.TryParse(eolNode.Value, out endOfLines);
            }
            EndOfLines = endOfLines;

            Zones = new List<ZoneRectangle>();
            // The match is by descendant, so any Zone element under a Zones element is loaded as a
            // rectangle.
            IEnumerable<XElement> zones = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Zones/Zone")).Cast<XElement>();
            foreach (XElement zone in zones)
            {
                ZoneRectangle z = new ZoneRectangle();
                z.Load(zone);
                Zones.Add(z);
            }
        }
        #endregion
    }
}
