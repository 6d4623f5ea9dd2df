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
    /// Job item whose execution returns the text of the required region.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    #region Documentation
    /// <example>
    /// Task:
    /// Recognize the text in the part of the page (defined by the rectangle [0.5; 0.5, 1.0, 2.0] - in inches) represented by index 1 (the second) in the scanned image file "C:\1.bmp" and present
    /// the recognized characters as the response in XML format.
    /// 
    /// Configuration of the Job:
    /// The Job Title property of this item should be set to "TextInQualifiedRectangle".
    /// The value of "value" attribute of the "Source" subnode of  "Rectangle" node should be set to "C:\1.bmp"
    /// The value of "value" attribute of the "SourcePage" subnode of  "Rectangle" node should be set to "1"
    /// The value of "value" attribute of the "UnitType" subnode of the "Rectangle" node should be set to "inch"
    /// The value of "value" attribute of the "PageCoordinates" subnode of the "Rectangle" node should be set to "BottomLeft".
    /// The value of "Top" subnode of the "Rectangle" node should be set to "2.0"
    /// The value of "Left" subnode of the "Rectangle" node should be set to "0.5"
    /// The value of "Width" subnode of the "Rectangle" node should be set to "1.0"
    /// The value of "Height" subnode of the "Rectangle" node should be set to "2.0"
    /// The value of "OutputXMLRequired" subnode should be set to "true"
    /// </example>
    #endregion
    public class TextInQualifiedRectangle : JobItem
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TextInQualifiedRectangle()
        {
            // This follows the same pattern as the other job items: one primary identifier and one
            // extra one in clsids.
            clsid = "{FE04C732-17C7-4AF9-8CF5-2CD2852E074B}"; // CLSID_JI_TEXTINQUALIFIEDRECT
            clsids.Add("{7AB07659-628D-4093-918B-E05345ADD2C2}"); // CLSID_JI_RECOGNIZEINQUALIFIEDRECT
        }
        #region Members
        /// <summary>
        /// Field semantic
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [Category("Input"), Description("Edit input rectangles."), DisplayName("Rectangles")]
        public System.Collections.Generic.List<QualifiedZoneRectangle> Zones { get; set; }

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
            // Empty and null lists both give "Rectangles are required." and end validation
            // straight away.
            if (Zones == null || Zones.Count == 0)
            {
                metadata.AddValidationError("Rectangles are required.");
                return;
            }
            foreach (QualifiedZoneRectangle x in Zones)
            {
                // Null rectangles are ignored, and only one "File name is required." error is ever
                // added, however many entries lack a Source.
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
            // Everything below is prepended, so these parameters come before the base output in
            // the final XML.
            XContainer retVal = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // With no rectangles, EndOfLines is left out as well, and Load then treats it as
            // false.
            if (Zones != null && Zones.Count > 0)
            {
                XElement zones = new XElement("Zones");

                foreach (QualifiedZoneRectangle item in Zones)
                {
                    // Create the "Zones" node.
                    XElement zone = item.Store(ref inputfileindex);
                    zones.Add(zone);
                }
                retVal.AddFirst(zones);
                if (VerboseXMLInput)
                {
                    // These comments are prepended in reverse. The rectangle-definition line is
                    // added last and so appears first inside Zones.
                    zones.AddFirst(new XComment("\"Name\" tag is not mandatory, if it's specified then it will return in response."));
                    zones.AddFirst(new XComment("e.g. -1 means the last page."));
                    zones.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"SourcePage\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"Source\" tag refers to the source file."));
                    zones.AddFirst(new XComment("For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
                    zones.AddFirst(new XComment("The refered page is defined with its origin i.e its source file and its index in the source file."));
                    zones.AddFirst(new XComment("A rectangle of interest is defined with its position, unit type, page coordinate system and containing page."));
                    // This goes before the Zones element in retVal, because Zones was added first.
                    retVal.AddFirst(new XComment("Definition of the rectangles."));
                }
                XElement endoflines = new XElement("EndOfLines");
                endoflines.Add(new XAttribute("type", "boolean"));
                endoflines.Add(new XAttribute("value", EndOfLines));
                retVal.AddFirst(endoflines);
                // This is added after EndOfLines, so the comment sits directly in front of it at
                // the top.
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
            // The result is null unless the output is verbose, so there is no base list at all in
            // the non-verbose case.
            List<XComment> retVal = null;
            if (VerboseXMLInput)
            {
                retVal = base.Comments();
                retVal.Add(new XComment(string.Format(@"""{0}"" job item returns the recognized text in the specified rectangle(s) of the required page(s).", this.GetType().Name)));
                retVal.Add(new XComment(@"For details see DormeTra.RendaVan.Page.CharacterArray."));
                // Rectangles are added to the base comments in a fixed order, and that order is
                // kept in the output.
                retVal.Add(new XComment(@"Rectangles are NOT zones!"));
                retVal.Add(new XComment(@"A letter will be retrieved if its shape intersects the specified rectangle."));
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
            // A missing or unparsable value leaves EndOfLines false.
            if (paraEOL != null) bool.TryParse(paraEOL.Value, out bVal);
            EndOfLines = bVal;

            // The collection is rebuilt from scratch, and each Zone element is read back through
            // QualifiedZoneRectangle.Load.
            Zones = new List<QualifiedZoneRectangle>();
            // The zones are stored in a "Zones" element with "Zone" children, just as for the
            // named-zone item.
            foreach (XElement zone in node.XPathEvaluate(@".//Zones/Zone").Cast<XElement>())
            {
                QualifiedZoneRectangle obj = new QualifiedZoneRectangle();
                obj.Load(zone);
                Zones.Add(obj);
            }
        }
        #endregion
    }
}
