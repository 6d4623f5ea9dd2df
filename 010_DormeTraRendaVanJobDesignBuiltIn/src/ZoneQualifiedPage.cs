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
    /// Job item whose execution checks the zones on the required page
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    #region Documentation
    /// <example>
    /// Task:
    /// Define zones on the imported image file "C:\1.bmp".
    ///"OutputXMLRequired" tag should be removed from the Job
    /// 
    /// Configuration of the Job:
    /// The Job Title property of this item should be set to "ZoneQualifiedPage".
    /// The value of "value" attribute of the "Source" subnode of "Zone" node should be set to "C:\1.bmp"
    /// The value of "value" attribute of the "SourcePage" subnode of "Zone" node should be set to "0".
    /// The "value" attribute of the "RecognitionModule" subnode of the "Zone" should be set to the integer value of an DormeTra.RendaVan.UserZone.Module enumeration element.
    ///     e.g. Setting the <RecognitionModule value="1"/> tag results in recognizing the zone as a table and trying to find a table on it.
    /// The "value" attribute of the "FillingMethod" subnode of the "Zone" should be set to the integer value of an DormeTra.RendaVan.UserZone.ZoneFillingMethod enumeration element.
    /// The value of the nodes of the Zone node (language codes (e.g. EN) with which the source page is to be recognized. These language codes are the valid ones that are used in the Zone creation wizard))
    /// The position of the zone should be derived from the underlying geometry tag
    /// The value of "value" attribute of the "Zone" subnode of the "Zone" node should be set to the one of DormeTra.RendaVan.UserZone.Type enumeration elements (e.g. Rectangular)
    ///     <Zone value="BarcodeOnly">
    /// The value of "value" attribute of the "UnitType" subnode of the "Rectangle" node should be set to "inch". This subnode is optional.
    /// The value of "value" attribute of the "PageCoordinates" subnode of the "Rectangle" node should be set to "BottomLeft".
    /// The value of "Top" subnode of the "Rectangle" node should be set to "3.0"
    /// The value of "Left" subnode of the "Rectangle" node should be set to "0.5"
    /// The value of "Width" subnode of the "Rectangle" node should be set to "1.0"
    /// The value of "Height" subnode of the "Rectangle" node should be set to "2.0"
    /// The value of "value" attribute of the "Name" subnode should be set to the name of the new zone (e.g. "column2"). This subnode is optional.
    /// The value of "RemoveZones" subnode should be set to "true"
    /// </example>
    #endregion
    public class ZoneQualifiedPage : JobItem
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public ZoneQualifiedPage()
        {
            // The item carries a primary identifier and an extra one in clsids, like the text
            // items.
            clsid = "{C92337D1-C13C-4DA9-AB5F-0282496E8588}"; // CLSID_JI_ZONEQUALIFIEDPAGE
            clsids.Add("{CDC423DE-2E3C-4126-8B80-0D7AF7D0A4DE}"); // CLSID_JI_ZONEPAGE
            // This item writes no XML response, so output XML is switched off from the start.
            XMLOutputRequired = false;
        }
        #region Members
        /// <summary>
        /// Field semantic
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [Category("Input"), Description("Edit input zones."), DisplayName("Zones")]
        public System.Collections.Generic.List<QualifiedZone> Zones { get; set; }

        /// <summary>
        /// Field semantic
        /// </summary>
        [Category("Input"), Description("Remove existing zones."), DisplayName("Remove Zones")]
        public bool RemoveZones { get; set; }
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
            // An empty or null zone list is allowed only when RemoveZones is set, so the job can
            // just clear the existing zones.
            if ((Zones == null || Zones.Count == 0) && !RemoveZones)
            {
                metadata.AddValidationError("Zones are required.");
                return;
            }
            // This is needed because the first check lets a null list through when RemoveZones is
            // true. Without it, the loop would dereference null.
            if (Zones == null) return;
            foreach (QualifiedZone x in Zones)
            {
                // Null entries are skipped, and only the first missing Source is reported.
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
            XContainer retVal = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // Unlike the TextIn items, RemoveZones below is written even when there are no zones.
            // That keeps Load from throwing.
            if (Zones != null && Zones.Count > 0)
            {
                XElement zones = new XElement("Zones");

                foreach (QualifiedZone item in Zones)
                {
                    // Create the "Zones" node.
                    XElement zone = item.Store(ref inputfileindex);
                    zones.Add(zone);
                }
                retVal.AddFirst(zones);
                if (VerboseXMLInput)
                {
                    // Because these comments are prepended, they come out reversed. "A zone can be
                    // defined as follows." appears first inside Zones.
                    zones.AddFirst(new XComment("\"UnitType\" tag and \"PageCoordinates\" tag must be defined to specify the position properly."));
                    zones.AddFirst(new XComment("e.g. -1 means the last page."));
                    zones.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"SourcePage\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    zones.AddFirst(new XComment("For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
                    zones.AddFirst(new XComment("The refered page is defined with its origin i.e its source file and its index in the source file."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"RecognitionModule\" tag. See DormeTra.RendaVan.UserZone.Module."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"FillingMethod\" tag. See DormeTra.RendaVan.UserZone.ZoneFillingMethod."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"Name\" tag is optional. See DormeTra.RendaVan.UserZone.FormFieldName."));
                    zones.AddFirst(new XComment("Zone's position in attributes of the \"Zone\" tag."));
                    zones.AddFirst(new XComment("\"value\" attribute of the \"Zone\" tag. See DormeTra.RendaVan.UserZone.Type."));
                    zones.AddFirst(new XComment("A zone can be defined as follows."));
                    // This is placed in front of the Zones element, since Zones was added first.
                    retVal.AddFirst(new XComment("Definition of the zones."));
                }
            }
            XElement pRemoveZones = new XElement("RemoveZones");
            pRemoveZones.Add(new XAttribute("type", "boolean"));
            // The bool is written through ToString, which gives "True" or "False". Load has to
            // read that form back through ParseBoolean.
            pRemoveZones.Add(new XAttribute("value", RemoveZones.ToString()));
            // RemoveZones is prepended after Zones, so it comes before the zone definitions.
            retVal.AddFirst(pRemoveZones);
            // This comment goes in front of RemoveZones, so it is the first node of the container.
            if (VerboseXMLInput) retVal.AddFirst(new XComment("Declare removing existing zones before applying the new ones."));
            return retVal;
        }
        /// <summary>
        /// Gets comments for serialized parameter values.
        /// </summary>
        /// <returns>Comments for serialized art parameters.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // This returns null unless verbose output is on.
            List<XComment> retVal = null;
            if (VerboseXMLInput)
            {
                retVal = base.Comments();
                retVal.Add(new XComment(string.Format(@"""{0}"" job item zones the required page(s).", this.GetType().Name)));
                retVal.Add(new XComment(@"For details see DormeTra.RendaVan.Page.UserZones."));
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
            XAttribute paraBreak = node.XPathEvaluate(".//RemoveZones/@value").Cast<XAttribute>().FirstOrDefault();
            // RemoveZones is required here, unlike EndOfLines in the text items. Parameters
            // without it make Load throw.
            if (paraBreak == null) throw new Exception("Missing attribute: RemoveZones/@value");
            RemoveZones = paraBreak.Value.ParseBoolean();

            // The zone list is rebuilt, and an empty list is fine when only removal is asked for.
            Zones = new List<QualifiedZone>();
            foreach (XElement zone in node.XPathEvaluate(@".//Zones/Zone").Cast<XElement>())
            {
                QualifiedZone obj = new QualifiedZone();
                obj.Load(zone);
                Zones.Add(obj);
            }
        }
        #endregion
    }
}
