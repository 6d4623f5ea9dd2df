using System;
using System.Linq;
using System.Xml.Linq;
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Job item whose execution returns the text of the named zones.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    #region Documentation
    /// <example>
    /// Task:
    /// Recognize the text in the zone "myZone" that exists on the page represented by index 1 (the second) in the scanned image file "C:\1.bmp" and present
    /// the recognized characters as the response in XML format.
    /// 
    /// Configuration of the Job:
    /// The Job Title property of this item should be set to "TextInQualifiedNamedZone".
    /// The value of "value" attribute of the "Source" subnode of  "Zone" node should be set to "C:\1.bmp"
    /// The value of "value" attribute of the "SourcePage" subnode of  "Zone" node should be set to "1"
    /// The value of "value" attribute of the "Zone" node should be set to "myZone"
    /// The value of "OutputXMLRequired" subnode should be set to "true"
    /// </example>
    #endregion
    public class TextInQualifiedNamedZone : JobItem
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TextInQualifiedNamedZone()
        {
            // The first identifier goes in clsid and the second is added to clsids, so this item
            // is tied to both of these class identifiers.
            clsid = "{0BED0A24-C8B5-42C2-A449-5A7DE7BDE011}"; // CLSID_JI_TEXTINQUALIFIEDNAMEDZONE
            clsids.Add("{AF8856C6-89F0-465D-AFF9-69CC8A6865F7}"); // CLSID_JI_RECOGNIZEINQUALIFIEDNAMEDZONE
        }
        #region Members
        /// <summary>
        /// Field semantic
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [Category("Input"), Description("Edit input zones."), DisplayName("Zones")]
        public System.Collections.Generic.List<QualifiedNamedZone> Zones { get; set; }

        /// <summary>
        /// Field semantic
        /// </summary>
        [Category("Input"), Description("Break paragraphs into lines."), DisplayName("Break paragraphs")]
        public bool EndOfLines { get; set; }
        #endregion
        //-----------------------------Properties-------------------------------
        #region Properties
        #endregion
        //-----------------------------Methods-------------------------------
        #region Methods

        /// <summary>
        /// Validates specified job item properties.
        /// </summary>
        /// <param name="metadata">Object containing validation results.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            // A null list and an empty list are reported the same way, and the return stops any
            // further checks from running on that list.
            if (Zones == null || Zones.Count == 0)
            {
                metadata.AddValidationError("Zones are required.");
                return;
            }
            foreach (QualifiedNamedZone x in Zones)
            {
                // Null entries are skipped by this check, so a list holding only nulls passes
                // validation. Only the first entry with an empty Source is reported.
                if (x != null && string.IsNullOrEmpty(x.Source))
                {
                    metadata.AddValidationError("File name is required.");
                    return;
                }
            }
        }
        /// <summary>
        /// Serializes the input information of the job item.
        /// </summary>
        /// <param name="inputfileindex">Index of the next overridden input file.</param>
        /// <param name="outputfileindex">Index of the next overridden output file.</param>
        /// <param name="xmlfileindex">Index of the next overridden output XML response file.</param>
        /// <returns>Serialized input information of the job item.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref System.Nullable<int> inputfileindex, ref System.Nullable<int> outputfileindex, ref System.Nullable<int> xmlfileindex)
        {
            // The base container is built first, and every AddFirst below puts its node in front
            // of whatever the base already wrote.
            XContainer retVal = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // With no zones, neither Zones nor EndOfLines is written, so Load later reads
            // EndOfLines back as false.
            if (Zones != null && Zones.Count > 0)
            {
                XElement zones = new XElement("Zones");

                foreach (QualifiedNamedZone item in Zones)
                {
                    // Create the "Zones" node.
                    XElement zone = item.Store(ref inputfileindex);
                    zones.Add(zone);
                }
                retVal.AddFirst(zones);
                if (VerboseXMLInput)
                {
                    // AddFirst prepends, so these comments come out in the reverse of the order
                    // they are written here. The last one added reads first in the XML.
                    zones.AddFirst(new XComment("\"UnitType\" tag and \"PageCoordinates\" tag must be defined to retrieve the appropriate additional information about zone."));
                    zones.AddFirst(new XComment("e.g. -1 means the last page."));
                    zones.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"SourcePage\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    zones.AddFirst(new XComment("For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
                    zones.AddFirst(new XComment("The refered page is defined with its origin i.e its source file and its index in the source file."));
                    zones.AddFirst(new XComment("A zone of interest is defined with its name and containing page."));
                    // This comment goes on retVal, not on zones. Because Zones was added first,
                    // the comment lands just before the Zones element.
                    retVal.AddFirst(new XComment("Definition of the zones."));
                }
                XElement endoflines = new XElement("EndOfLines");
                endoflines.Add(new XAttribute("type", "boolean"));
                // The bool is written as "true" or "false", which is the form that bool.TryParse
                // in Load accepts.
                endoflines.Add(new XAttribute("value", EndOfLines));
                retVal.AddFirst(endoflines);
                // This comment is added after EndOfLines, so it ends up in front of it and first
                // in the container.
                if (VerboseXMLInput) retVal.AddFirst(new XComment("Break paragragraphs into lines."));
            }
            return retVal;
        }
        /// <summary>
        /// Gets comments for serialized parameter values.
        /// </summary>
        /// <returns>Comments for serialized art parameters.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // When the output is not verbose this returns null rather than an empty list, so
            // callers must check for null.
            List<XComment> retVal = null;
            if (VerboseXMLInput)
            {
                retVal = base.Comments();
                retVal.Add(new XComment(string.Format(@"""{0}"" job item returns the recognized text in the specified zone(s) of the required page(s).", this.GetType().Name)));
                retVal.Add(new XComment(@"For details see DormeTra.RendaVan.Page.CharacterArray."));
            }
            return retVal;
        }
        /// <summary>
        /// Loads the serialized arguments of the job item (call it when the "TakeFiles" parameter is specified).
        /// </summary>
        /// <param name="node">The XML node that represents the "Parameters" node of the current job item.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);
            // The XPath searches all descendants, and FirstOrDefault picks the first EndOfLines
            // found at any depth.
            XAttribute paraEOL = node.XPathEvaluate(".//EndOfLines/@value").Cast<XAttribute>().FirstOrDefault();
            bool bVal = false;
            // If the attribute is missing or cannot be parsed, bVal stays false. TryParse also
            // writes false when it fails.
            if (paraEOL != null) bool.TryParse(paraEOL.Value, out bVal);
            EndOfLines = bVal;

            // A new list replaces any earlier zones, so loading twice does not keep old entries.
            Zones = new List<QualifiedNamedZone>();
            // Only Zone elements that are direct children of a Zones element are loaded, and they
            // keep their document order.
            foreach (XElement zone in node.XPathEvaluate(@".//Zones/Zone").Cast<XElement>())
            {
                QualifiedNamedZone obj = new QualifiedNamedZone();
                obj.Load(zone);
                Zones.Add(obj);
            }
        }
        #endregion
    }
}
