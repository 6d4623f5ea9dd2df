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
    /// Recognize the text in the zone with index 0 (the first) that exists on the page represented by index 1 (the second) in the scanned image file "C:\1.bmp" and present
    /// the recognized characters as the response in XML format.
    /// 
    /// Configuration of the Job:
    /// The Job Title property of this item should be set to "TextInQualifiedZone".
    /// The value of "value" attribute of the "Source" subnode of "SourcePage" node should be set to "C:\1.bmp"
    /// The value of "value" attribute of the "SourcePage" subnode of "Zone" node should be set to "1"
    /// If "value" attribute of the "Zone" node is an integer then it represents the zone index. here should be set to "0" to identify the first zone.
    ///     If "value" attribute of the "Zone" node is a name then it represents the zone name.
    /// The value of "OutputXMLRequired" subnode should be set to "true"
    /// </example>
    #endregion
    public class TextInQualifiedZone : JobItem
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TextInQualifiedZone()
        {
            // The primary identifier and an extra one are set in the same way as in the sibling
            // text items.
            clsid = "{95E4A692-9579-42D1-8B08-BFFA4D96D4A0}"; // CLSID_JI_TEXTINQUALIFIEDZONE
            clsids.Add("{ACE78CE4-0D19-4252-89C1-3563D45BBB79}"); // CLSID_JI_RECOGNIZEINQUALIFIEDZONE
        }
#region Members
        /// <summary>
        /// Field semantic
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [Category("Input"), Description("Edit input zones."), DisplayName("Zones")]
        public System.Collections.Generic.List<QualifiedIndexedZone> Zones { get; set; }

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
            // A null or empty list fails validation, and the return skips the per-entry Source
            // check.
            if (Zones == null || Zones.Count == 0)
            {
                metadata.AddValidationError("Zones are required.");
                return;
            }
            foreach (QualifiedIndexedZone x in Zones)
            {
                // Null entries pass, and the loop stops at the first entry that has no Source.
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
            // The base parameters are built first. The nodes prepended below end up in front of
            // them.
            XContainer retVal = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // Without zones, EndOfLines is not written. Reading back gives false whatever value
            // was set.
            if (Zones != null && Zones.Count > 0)
            {
                XElement zones = new XElement("Zones");

                foreach (QualifiedIndexedZone item in Zones)
                {
                    // Create the "Zones" node.
                    XElement zone = item.Store(ref inputfileindex);
                    zones.Add(zone);
                }
                retVal.AddFirst(zones);
                if (VerboseXMLInput)
                {
                    // Because of AddFirst, these lines end up inside Zones in the reverse of the
                    // order written here.
                    zones.AddFirst(new XComment("\"UnitType\" tag and \"PageCoordinates\" tag must be defined to retrieve the appropriate additional information about zone."));
                    zones.AddFirst(new XComment("e.g. -1 means the last page."));
                    zones.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"SourcePage\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    zones.AddFirst(new XComment("For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
                    zones.AddFirst(new XComment("The refered page is defined with its origin i.e its source file and its index in the source file."));
                    zones.AddFirst(new XComment("A zone of interest is defined with its index and containing page."));
                    // This is added to retVal after Zones, so it appears directly before the Zones
                    // element.
                    retVal.AddFirst(new XComment("Definition of the zones."));
                }
                XElement endoflines = new XElement("EndOfLines");
                endoflines.Add(new XAttribute("type", "boolean"));
                endoflines.Add(new XAttribute("value", EndOfLines));
                retVal.AddFirst(endoflines);
                // This comment is prepended last, so it is the first node of the container.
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
            // Outside verbose mode this returns null, not an empty list.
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
            XAttribute paraEOL = node.XPathEvaluate(".//EndOfLines/@value").Cast<XAttribute>().FirstOrDefault();
            bool bVal = false;
            // A missing or unparsable attribute gives false, because TryParse sets bVal to false
            // when it fails.
            if (paraEOL != null) bool.TryParse(paraEOL.Value, out bVal);
            EndOfLines = bVal;

            // Earlier zones are thrown away. Only Zone elements under a Zones element are loaded,
            // in document order.
            Zones = new List<QualifiedIndexedZone>();

            foreach (XElement zone in node.XPathEvaluate(@".//Zones/Zone").Cast<XElement>())
            {
                QualifiedIndexedZone obj = new QualifiedIndexedZone();
                obj.Load(zone);
                Zones.Add(obj);
            }
        }
#endregion
    }
}
