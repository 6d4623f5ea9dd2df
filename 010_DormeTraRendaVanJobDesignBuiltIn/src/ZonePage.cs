/*
 * Defines a job item that places user zones on pages, optionally clearing the existing zones
 * first. Validation accepts an empty zone list only when RemoveZones is set. InputXMLContainer
 * writes the zones with explanatory comments and always writes a RemoveZones element in front of
 * them. Load requires that element and rebuilds the zone list, so the XML written and the XML read
 * must stay in step, since Load throws when RemoveZones is missing.
 */
using System.Activities;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel;
using System.Xml.Linq;
using System.Xml.XPath;
using System;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Zoning of the page.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class ZonePage : JobItem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ZonePage()
          : base()
        {
            clsid = @"{92FC4EAF-EB01-4ED3-86A8-CF18A15EDB52}";
            clsids.Add(@"{29774724-29CD-40AF-8E37-07DE0E315336}");
            XMLOutputRequired = false;
        }

        /// <summary>
        /// Input zones.
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [Category("Input")]
        [Description("Edit input zones.")]
        [DisplayName("Zones")]
        public List<Zone> Zones { get; set; }

        /// <summary>
        /// Remove existing zones.
        /// </summary>
        [Category("Input")]
        [Description("Remove existing zones.")]
        [DisplayName("Remove Zones")]
        public bool RemoveZones { get; set; }

        [SuppressMessage("Microsoft.Usage", "CA1801"), EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            // Clearing zones without adding any is allowed: a null or empty list passes when
            // RemoveZones is true and fails when it is false.
            if ((Zones == null) || (Zones.Count == 0))
            {
                if (RemoveZones == false)
                {
                    metadata.AddValidationError("Zones are required.");
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XContainer container = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            
            // With no zones the Zones element is left out, but the RemoveZones element below is
            // still written.
            if ((Zones != null) && (Zones.Count != 0))
            {
                XElement zones = new XElement("Zones");

                foreach (Zone zone in Zones)
                {
                    // Each zone writes its own element and receives the input-file index by
                    // reference, so any change it makes reaches the next zone and the caller.
                    XElement element = zone.Store(ref inputfileindex);
                    zones.Add(element);
                }

                container.AddFirst(zones);

                // Each comment goes to the front, so the last one added, about how a zone is
                // defined, reads first.
                if (VerboseXMLInput)
                {
                    zones.AddFirst(new XComment(@"""UnitType"" tag and ""PageCoordinates"" tag must be defined to specify the position properly."));
                    zones.AddFirst(new XComment(@"e.g. -1 means the last page."));
                    zones.AddFirst(new XComment(@"If ""value"" is a negative integer then indexing starts from last page."));
                    zones.AddFirst(new XComment(@"""value"" attribute of the ""Page"" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    zones.AddFirst(new XComment(@"""value"" attribute of the ""Page"" tag is the page index"));
                    zones.AddFirst(new XComment(@"""value"" attribute of the ""RecognitionModule"" tag. See DormeTra.RendaVan.UserZone.Module."));
                    zones.AddFirst(new XComment(@"""value"" attribute of the ""FillingMethod"" tag. See DormeTra.RendaVan.UserZone.ZoneFillingMethod."));
                    zones.AddFirst(new XComment(@"""value"" attribute of the ""Name"" tag is optional. See DormeTra.RendaVan.UserZone.FormFieldName."));
                    zones.AddFirst(new XComment(@"Zone's position in attributes of the ""Zone"" tag."));
                    zones.AddFirst(new XComment(@"""value"" attribute of the ""Zone"" tag. See DormeTra.RendaVan.UserZone.Type."));
                    zones.AddFirst(new XComment(@"A zone can be defined as follows."));

                    container.AddFirst(new XComment("Definition of the zones."));
                }
            }

            // Written whether or not there are zones, so Load, which throws without it, can always
            // read it back.
            XElement remove = new XElement("RemoveZones");
            remove.Add(new XAttribute("type", "boolean"));
            remove.Add(new XAttribute("value", RemoveZones.ToString()));
            // Added after the zone content, so AddFirst places it ahead: the verbose comment,
            // RemoveZones, the zones comment, then Zones.
            container.AddFirst(remove);

            if (VerboseXMLInput)
                container.AddFirst(new XComment("Declare removing existing zones before applying the new ones."));


            return container;
        }


          
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // Null unless verbose output is on.
            List<XComment> list = null;
            if (VerboseXMLInput)
            {
                list = base.Comments();
                list.Add(new XComment(String.Format(@"""{0}"" job item zones the required page(s).", GetType().Name)));
                list.Add(new XComment(@"For details see DormeTra.RendaVan.Page.UserZones."));
            }

            return list;
        }

        /// <summary>
        /// Fills properties with values from xml.
        /// </summary>
        /// <param name="node">Xml.</param>

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);

            // Unlike EndOfLines in TextInZone, a missing value here is an error rather than a
            // default.
            XAttribute remove = node.XPathEvaluate(".//RemoveZones/@value").Cast<XAttribute>().FirstOrDefault();
            if (remove == null)
                throw new Exception("Missing attribute: RemoveZones/@value");

            // ParseBoolean turns the stored text back into the flag, which RemoveZones.ToString
            // writes as True or False.
            RemoveZones = remove.Value.ParseBoolean();
            
            // Rebuilt from scratch on each load, so XML without Zone elements gives an empty list
            // rather than null.
            Zones = new List<Zone>();
            // Reads only Zone elements directly under Zones, and each new Zone fills itself from
            // its node.
            foreach (var zonenode in node.XPathEvaluate(".//Zones/Zone").Cast<XElement>()) {
                Zone zone = new Zone();
                zone.Load(zonenode);
                Zones.Add(zone);
            }
        }
    }
}
