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
    /// Obtain the text in the named zone(s) of the required page(s).
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class TextInNamedZone : JobItem
    {
        /// <summary>
        /// Obtain the text in the named zone(s) of the required page(s).
        /// </summary>
        public TextInNamedZone()
        {
            // The first GUID goes in clsid and the second is added to clsids, so both identifiers
            // are associated with this job item.
            clsid = "{71047B14-239D-44D4-A20A-071415DC9EC1}";
            clsids.Add("{B068A6A3-06C8-4533-B4EB-4207302EC467}");
        }

        #region Designer

        /// <summary>
        /// Gets or sets the input named zones.
        /// </summary>
        [EditorAttribute(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [CategoryAttribute("Input")]
        [DescriptionAttribute("Edit input zones.")]
        [DisplayNameAttribute("Zones")]
        public List<NamedZone> Zones { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to break paragraphs into lines.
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

            // A job saved with no zones fails validation here, yet InputXMLContainer still accepts
            // an empty list and simply writes no Zones element.
            if (Zones == null || Zones.Count == 0)
            {
                metadata.AddValidationError("Zones are required.");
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

            // When there are no zones, neither Zones nor EndOfLines is written, so a reload of
            // such XML gives EndOfLines false whatever it was before.
            if (Zones != null && Zones.Count != 0)
            {
                XElement zones = new XElement("Zones");
                foreach (NamedZone item in Zones)
                {
                    XElement z = item.Store(ref inputfileindex);
                    zones.Add(z);
                }
                // AddFirst puts each new node ahead of the existing ones, so the elements added
                // last end up first in the output.
                root.AddFirst(zones);

                // The zone comments are prepended in reverse order, which makes them read top to
                // bottom in the order of the calls from the last one up.
                if (VerboseXMLInput)
                {
                    zones.AddFirst(new XComment("\"UnitType\" tag and \"PageCoordinates\" tag must be defined to retrieve the appropriate additional information about zone."));
                    zones.AddFirst(new XComment("e.g. -1 means the last page."));
                    zones.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"Page\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    zones.AddFirst(new XComment("A zone of interest is defined with its name and page index."));
                    // This comment is added after the Zones element has been prepended, so it
                    // lands directly above that element.
                    root.AddFirst(new XComment("Definition of the zones."));
                }

                XElement eol = new XElement("EndOfLines");
                eol.Add(new XAttribute("type", "boolean"));
                eol.Add(new XAttribute("value", EndOfLines));
                // EndOfLines is prepended after Zones, so it comes before Zones in the saved XML.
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
                comments.Add(new XComment(string.Format("\"{0}\" job item returns the recognized text in the specified zone(s) of the required page(s).", GetType().Name)));
                comments.Add(new XComment("For details see DormeTra.RendaVan.Page.CharacterArray."));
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

            // The search is by descendant, so the first EndOfLines value anywhere beneath the node
            // is used, including one nested deeper.
            XAttribute eolNode = ((System.Collections.IEnumerable)node.XPathEvaluate(".//EndOfLines/@value")).Cast<XAttribute>().FirstOrDefault();

            bool endOfLines = false;
            if (eolNode != null)
            {
                // A value that is missing or cannot be parsed leaves endOfLines false and throws
                // nothing.
                bool.TryParse(eolNode.Value, out endOfLines);
            }
            EndOfLines = endOfLines;

            // The list is always rebuilt, so a node without zones loads as an empty list rather
            // than null.
            Zones = new List<NamedZone>();
            IEnumerable<XElement> zones = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Zones/Zone")).Cast<XElement>();
            foreach (XElement zone in zones)
            {
                NamedZone z = new NamedZone();
                z.Load(zone);
                Zones.Add(z);
            }
        }

        #endregion
    }
}
