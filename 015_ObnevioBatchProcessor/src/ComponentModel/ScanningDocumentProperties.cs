/*
 * Holds the default document settings of a scanning document class: name, folder path, template
 * and field values, tags, volume, signature and page length. It writes them to XML as a
 * DocumentProperties element. Most properties carry attributes that pick the edit control,
 * category, sort order and panel layout the designer uses. Their getters and setters only store
 * values or delegate. Template lives inside the fields object, and DocumentLength lives on the
 * parent DocumentClass rather than here. Publish writes a Folder section with the path and
 * always-empty tags and fields, then the volume name, tags and fields; unlike ScanningDocument, it
 * writes no template, signature or pages.
 */
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.ComponentModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.ComponentModel
{
    [
    BPItem,
    SREditPanelHeaderAttribute("Category_Fields", "Category_Tags", "Category_Settings"),
    SRDisplayName("DefaultProperties"),
    SRBitmap("DocumentClass"),
    WizardIgnore(true),
    Designer(typeof(ScanningDocumentPropertiesDesigner), typeof(BPItemDesigner))
    ]
    public class ScanningDocumentProperties
        : BPDocumentProperties, IReadOnlyService, IBPPublisher
    {
        /// <summary>
        /// Starts null; Publish writes an empty Volume element until one is chosen.
        /// </summary>
        private VolumeProperties selectedVolume;

        [
        SRInstructions("DocumentNameInstructions"),
        EditControl("Obnevio.BatchProcessor.UI.DocumentNameControl, Obnevio.BatchProcessor.UI", false, Location = EditPanelLocation.Title),
        EditPanelDisplayOptions(TitleBarHeight = 0, Border = 0, SelectionStyle = SelectionStyle.Background, TitleBorderOnly = false, TitleFontSize = 8.0f, MarginTop= 7, MarginBottom = 15),
        Sortable(0)
        ]
        public override string DocumentName
        {
            // Only delegates to the base value; this override and the FolderPath one differ from
            // the base only in the attributes above them.
            get
            {
                return base.DocumentName;
            }
            set
            {
                base.DocumentName = value;
            }
        }

        [
        EditControl("Obnevio.BatchProcessor.UI.FolderPathEditControl, Obnevio.BatchProcessor.UI", false, ShowInstructions = false),
        SRDisplayName("FolderPath"),
        SRCategory("Category_Settings"),
        EditPanelDisplayOptions(Border = 0, SelectionStyle = SelectionStyle.Background, TitleBorderOnly = false, TitleFontSize = 8.0f),
        Sortable(1)
        ]
        public override string FolderPath
        {
            get
            {
                return base.FolderPath;
            }
            set
            {
                base.FolderPath = value;
            }
        }

        [
        EditControl("Obnevio.BatchProcessor.UI.TemplateComboBox, Obnevio.BatchProcessor.UI", false, ShowInstructions = false),
        SRDisplayName("TemplateProperty"),
        SRCategory("Category_Fields"),
        EditPanelDisplayOptions(Border = 0, SelectionStyle = SelectionStyle.Background, TitleBorderOnly = false, TitleFontSize = 8.0f, TitleFontStyle = FontStyle.Bold),
        RefreshProperties(RefreshProperties.All),
        Sortable(1)
        ]
        public virtual TemplateProperties Template
        {
            get
            {
                // There is no field of its own: reading and writing go to the fields object, so
                // setting a template here triggers the ScanningFields template-change handling.
                return fields.Template;
            }
            set
            {
                fields.Template = value;
            }
        }

        [
        Obnevio.ComponentModel.DesignerVisible(false),
        EditControl(typeof(Obnevio.BatchProcessor.UI.FieldViewerEditPanel), false, ShowInstructions = false),
        SRCategory("Category_Fields"),
        Sortable(100),
        EditPanelDisplayOptions(Border = 0, SelectionStyle = Obnevio.ComponentModel.SelectionStyle.Background, TitleBorderOnly = false, TitleFontSize = 8.0f, TitleBarHeight = 0, Offset = -8)
        ]
        public virtual BPFields Fields
        {
            get
            {
                // Get-only, and the backing field is readonly, so the same ScanningFields instance
                // lives as long as this object; callers change its contents, not the reference.
                return this.fields;
            }
        }

        [
        Obnevio.ComponentModel.DesignerVisible(false),
        EditControl(typeof(Obnevio.BatchProcessor.UI.TagsEditControl), false),
        SRCategory("Category_Tags"),
        SRInstructions("TagsInstructions"),
        SRDisplayName("TagsProperty"),
        Sortable(100),
        EditPanelDisplayOptions(Border = 0, SelectionStyle = SelectionStyle.Background, TitleBorderOnly = false, TitleFontSize = 8.0f, TitleBarHeight = 0, Offset = -2)
        ]
        public virtual Tags Tags
        {
            get
            {
                // Get-only over a readonly field, like Fields; tag edits happen on the returned
                // object.
                return this.tags;
            }
        }

        [
        SRCategory("Category_Settings"),
        EditControl("Obnevio.BatchProcessor.UI.VolumeItemEditControl, Obnevio.BatchProcessor.UI", false, ShowInstructions = false),
        SRDisplayName("VolumeProperties"),
        EditPanelDisplayOptions(Border = 0, SelectionStyle = SelectionStyle.Background, TitleBorderOnly = false, TitleFontSize = 8.0f),
        Sortable(30)
        ]
        public virtual VolumeProperties Volume
        {
            get
            {
                // Plain storage with no validation or change notification; null is allowed.
                return this.selectedVolume;
            }
            set
            {
                this.selectedVolume = value;
            }
        }

        private readonly BPFields fields = new ScanningFields();
        private readonly Tags tags = new Tags();
        /// <summary>
        /// Not readonly, unlike fields and tags, because the Signature setter can replace it,
        /// including with null.
        /// </summary>
        private DigitalSignatureProperties digitalSignatureProperties = new DigitalSignatureProperties();

        [
        SRSignatureCategory("Category_Settings"),
        EditControl("Obnevio.BatchProcessor.UI.DigitalSignatureEditControl2, Obnevio.BatchProcessor.UI", false, ShowInstructions = false),
        SRDisplayName("SignatureProperties"),
        EditPanelDisplayOptions(Border = 0, SelectionStyle = SelectionStyle.Background, TitleBorderOnly = false, TitleFontSize = 8.0f),
        Sortable(30)
        ]
        public virtual DigitalSignatureProperties Signature
        {
            get
            {
                return digitalSignatureProperties;
            }
            set
            {
                this.digitalSignatureProperties = value;
            }
        }

        [EditControl("Obnevio.BatchProcessor.UI.DocumentPageCountEditControl, Obnevio.BatchProcessor.UI", false, ShowInstructions = true)]
        [Sortable(1)]
        [
        SRDisplayName("DocumentLengthProperty"),
        SRInstructions("DocumentLengthInstructions"),
        SRCategory("Category_Settings"),
        EditPanelDisplayOptions(Border = 0, SelectionStyle = SelectionStyle.Background, TitleBorderOnly = false, TitleFontSize = 8.0f)
        ]
        public virtual int DocumentLength
        {
            get
            {
                // Requires this item's parent to be a DocumentClass; the value is stored there, so
                // every read and write goes to the parent rather than to this object.
                return ((DocumentClass)((ISessionItem)this).Parent).DocumentLength;
            }
            set
            {
                ((DocumentClass)((ISessionItem)this).Parent).DocumentLength = value;
            }
        }

        /// <summary>
        /// Gets a value that determines whether the user can interact with the property.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                // Same global flag as ScanningDocument.ReadOnly, read fresh on each access.
                return ScanSettings.Current.ScanningIntoDocument;
            }
        }

        /// <summary>
        /// Occurs when the <see cref="ReadOnly"/> property has changed.
        /// </summary>
        public event EventHandler ReadOnlyChanged;

        protected virtual void OnReadOnlyChanged()
        {
            // Raises the event with the standard null check, so it does nothing when there are no
            // subscribers.
            if (this.ReadOnlyChanged != null)
            {
                this.ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        public void Publish(XmlWriter writer, IServiceProvider provider)
        {
            // The provider argument is not used; output depends only on this object's properties.
            writer.WriteStartElement("DocumentProperties");

            writer.WriteStartElement("Folder");
            // Uses FolderPath directly, unlike ScanningDocument, which prefers its parent folder's
            // name.
            writer.WriteElementString("Path", FolderPath);
            PublishFolderTags(writer);
            PublishFolderFields(writer);
            writer.WriteEndElement();

            // Writes only the volume name as text, with no Id attribute; a null Volume gives an
            // empty element.
            writer.WriteElementString("Volume", Volume != null ? Volume.Name : string.Empty);

            PublishTags(writer);
            PublishFields(writer);

            writer.WriteEndElement();
        }

        public void OnPublishProperties(XmlWriter writer, IServiceProvider provider)
        {
        }

        private void PublishFields(XmlWriter writer)
        {
            writer.WriteStartElement("Fields");
            // Fields.Template must be non-null because both its Name and Id are read here.
            writer.WriteAttributeString("Template", Fields.Template.Name);
            writer.WriteAttributeString("TemplateId", Fields.Template.Id.ToString());
            writer.WriteAttributeString("Count", Fields.FieldValueStore.FieldCount.ToString());
            foreach (KeyValuePair<string, object[]> keyValue in Fields.FieldValueStore)
            {
                writer.WriteStartElement("Field");
                writer.WriteAttributeString("Name", keyValue.Key);
                // A null or empty value array produces a single empty Value element.
                if (keyValue.Value == null || keyValue.Value.Length == 0)
                {
                    writer.WriteElementString("Value", string.Empty);
                }
                else
                {
                    foreach (var valueEntry in keyValue.Value)
                    {
                        writer.WriteStartElement("Value");
                        // Entries are tested in this order: string, null, byte array, object
                        // array. An entry of any other type leaves its Value element with no
                        // content.
                        if (valueEntry is string)
                        {
                            writer.WriteValue(valueEntry);
                        }
                        else if (valueEntry == null)
                        {
                            writer.WriteValue(string.Empty);
                        }
                        else if (valueEntry is Byte[])
                        {
                            Byte[] bytes = valueEntry as Byte[];
                            // The Bytes attribute records the length before the Base64 content, so
                            // a reader knows the decoded size in advance.
                            writer.WriteAttributeString("Bytes", bytes.Length.ToString());
                            if (bytes != null)
                                writer.WriteBase64(bytes, 0, bytes.Length);
                            else
                                writer.WriteValue(string.Empty);
                        }
                        else if (valueEntry is object[])
                        {
                            object[] otherKind = valueEntry as object[];
                            // Only a one-element nested array is written, as its first item cast
                            // to string; other lengths leave the Value empty. For example, {"x"}
                            // writes "x".
                            if (otherKind.Length == 1)
                            {
                                writer.WriteValue(otherKind[0] as string);
                            }
                        }
                        writer.WriteEndElement();// end value
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void PublishTags(XmlWriter writer)
        {
            writer.WriteStartElement("Tags");
            // Same layout as the document-level tags in ScanningDocument: a Count attribute, then
            // one Tag per key with the value as text.
            writer.WriteAttributeString("Count", Tags.TagValueStore.TagCount.ToString());
            foreach (KeyValuePair<string, string> item in Tags.TagValueStore)
            {
                writer.WriteStartElement("Tag");
                writer.WriteAttributeString("Name", item.Key);
                writer.WriteValue(item.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void PublishFolderTags(XmlWriter writer)
        {
            // Static and fixed: the Folder section's Tags element always has Count "0", and
            // PublishFolderFields below does the same for Fields.
            writer.WriteStartElement("Tags");
            writer.WriteAttributeString("Count", "0");
            writer.WriteEndElement();
        }

        private static void PublishFolderFields(XmlWriter writer)
        {
            writer.WriteStartElement("Fields");
            writer.WriteAttributeString("Count", "0");
            writer.WriteEndElement();
        }
    }
}
