/*
 * Models a scanned document and serializes it to XML through the explicit IBPPublisher
 * implementation. Publish writes a Document element whose DocumentProperties hold the destination
 * folder path, volume, tags, field values, template and an optional signature, followed by empty
 * placeholder elements and one Page element per page, carrying that page's file paths. Each helper
 * writes one element, and the order is fixed: PublishFolder closes the Folder element that Publish
 * opens before it. Rename and read-only state are read from ScanSettings.Current on each access,
 * so they follow the current scan settings without this object storing any flag.
 */
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.ComponentModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Represents a Obnevio document.
    /// </summary>
    [BPItem(AdminItem = false),
    Designer(typeof(ScanDocumentDesigner), typeof(BPItemDesigner)),
    SREditPanelHeaderAttribute("Category_Fields", "Category_Tags", "Category_Settings")]
    public class ScanningDocument
        : Document, IReadOnlyService, IBPPublisher
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanningDocument"/> class.
        /// </summary>
        public ScanningDocument()
        {
            // ScanningFields, not plain BPFields, so a template change merges tracked field values
            // from ScanSettings.
            Fields = new ScanningFields();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ScanningDocument"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            ((IStorageItem)this).Delete();
            // The storage delete runs before base disposal, while the document's state is still
            // intact.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets a value indicating whether the item can be renamed.
        /// </summary>
        /// <value><b>True</b> if the item can be renamed; otherwise, <b>false</b>.</value>
        [Browsable(false)]
        public override bool CanRename
        {
            get
            {
                // Renaming needs both conditions: the document name must not be protected, and no
                // scan into an existing document may be in progress.
                return !ScanSettings.Current.IsItemProtected(ProtectedItems.DocumentName) && !ScanSettings.Current.ScanningIntoDocument;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item is read-only.
        /// </summary>
        /// <value><b>True</b> if the item is read-only; otherwise, <b>false</b>.</value>
        public bool ReadOnly
        {
            get
            {
                // Mirrors the global scan setting, so every ScanningDocument reports the same
                // value at the same moment.
                return ScanSettings.Current.ScanningIntoDocument;
            }
        }

        /// <summary>
        /// Raises the <see cref="ReadOnlyChanged"/> event.
        /// </summary>
        protected virtual void OnReadOnlyChanged()
        {
            if (ReadOnlyChanged != null)
            {
                ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="ReadOnly"/> property has changed.
        /// </summary>
        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// Only reachable through an IBPPublisher reference, because the implementation is
        /// explicit; the provider argument is not used.
        /// </summary>
        void IBPPublisher.Publish(XmlWriter writer, IServiceProvider provider)
        {
            writer.WriteStartElement("Document");
            writer.WriteAttributeString("Name", Name);
            writer.WriteElementString("ElectronicFile", string.Empty);

            writer.WriteStartElement("DocumentProperties");
            writer.WriteStartElement("Folder");
            // PublishFolder writes the Path, empty Tags and empty Fields, then closes the Folder
            // element opened just above; the Volume, tags and the rest that follow land directly
            // inside DocumentProperties.
            PublishFolder(writer);
            PublishVolume(writer);
            PublishTags(writer);
            PublishFields(writer);
            PublishTemplate(writer);
            PublishSignature(writer);
            // Balances the DocumentProperties start element, because the Folder element was
            // already closed inside PublishFolder.
            writer.WriteEndElement();// end DocumentProperties

            writer.WriteElementString("PropertyBag", string.Empty);

            writer.WriteElementString("TokenManager", string.Empty);
            writer.WriteElementString("StatusMessages", string.Empty);
            writer.WriteStartElement("Pages");
            // Pages are written in index order from 0 to Count - 1; a document with no pages
            // yields an empty Pages element.
            for (int i = 0; i < Count; i++)
            {
                PublishPage(writer, this[i]);
            }
            writer.WriteEndElement(); //end Pages
            writer.WriteEndElement();//end Document
        }

        /// <summary>
        /// Writes nothing when Signature is null or SignDocument is false, so an unsigned document
        /// has no signature XML at all.
        /// </summary>
        private void PublishSignature(XmlWriter writer)
        {
            // Only create the XML if the user is going to sign the document
            if (Signature != null && this.Signature.SignDocument)
            {
                SignatureProperties sigProps = new SignatureProperties()
                {
                    Thumbprint = Signature.CertificateKey,
                    Image = Signature.Image,
                    ImageMimeType = Signature.ImageMimeType,
                    Reason = Signature.Comment,
                };
                sigProps.WriteXml(writer);
            }
        }

        /// <summary>
        /// Template must be set, since its Id and Name are read without a check; the Id becomes an
        /// attribute and the Name the element text.
        /// </summary>
        private void PublishTemplate(XmlWriter writer)
        {
            writer.WriteStartElement("Template");
            writer.WriteAttributeString("Id", Template.Id.ToString());
            writer.WriteValue(Template.Name);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Static because it needs only the page passed in; the four file paths become child
        /// elements in a fixed order.
        /// </summary>
        private static void PublishPage(XmlWriter writer, Page p)
        {
            writer.WriteStartElement("Page");

            writer.WriteElementString("ImageFile", p.ImageFile);
            writer.WriteElementString("TextFile", p.TextFile);
            writer.WriteElementString("LocationFile", p.LocationFile);
            writer.WriteElementString("AnnotationFile", p.AnnotationFile);

            writer.WriteElementString("TokenManager", string.Empty);
            writer.WriteElementString("StatusMessages", string.Empty);

            writer.WriteEndElement();//end page
        }

        /// <summary>
        /// Volume must be set; it is written as an Id attribute plus the name as text.
        /// </summary>
        private void PublishVolume(XmlWriter writer)
        {
            writer.WriteStartElement("Volume");
            writer.WriteAttributeString("Id", Volume.Id.ToString());
            writer.WriteValue(Volume.Name);
            writer.WriteEndElement();
        }

        private void PublishFolder(XmlWriter writer)
        {
            // Falls back in this order: the parent folder's name, then SendImmediatelyFolderPath
            // when non-empty, then the resource default. For example, a document with no Folder
            // parent and SendImmediatelyFolderPath "Inbox" publishes Path "Inbox".
            Folder destinationFolder = Parent as Folder;

            // Use the path of the parent folder for the XML publishing
            if (destinationFolder != null)
            {
                writer.WriteElementString("Path", destinationFolder.Name);
            }
            else if (!string.IsNullOrEmpty(SendImmediatelyFolderPath))
            {
                writer.WriteElementString("Path", SendImmediatelyFolderPath);
            }
            else
            {
                writer.WriteElementString("Path", Resources.DefaultFolderPath);
            }

            // Folder tags and fields are not used for document
            writer.WriteStartElement("Tags");
            // The folder-level Tags and Fields are always written with Count 0 and no children.
            writer.WriteAttributeString("Count", 0.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Fields");
            writer.WriteAttributeString("Count", 0.ToString());
            writer.WriteEndElement();

            // Closes the Folder element that the caller opened, not one started in this method.
            writer.WriteEndElement();
        }

        private void PublishTags(XmlWriter writer)
        {
            writer.WriteStartElement("Tags");
            // Count comes from the store's TagCount, written before the loop; each key/value pair
            // becomes a Tag with a Name attribute and the value as text.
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

        private void PublishFields(XmlWriter writer)
        {
            writer.WriteStartElement("Fields");
            writer.WriteAttributeString("Template", Fields.Template.Name);
            writer.WriteAttributeString("Count", Fields.FieldValueStore.FieldCount.ToString());
            foreach (KeyValuePair<string, object[]> item in Fields.FieldValueStore)
            {
                writer.WriteStartElement("Field");
                writer.WriteAttributeString("Name", item.Key);
                // A field with a null or empty value array still gets exactly one empty Value
                // element, so every Field has at least one Value.
                if (item.Value == null || item.Value.Length == 0)
                {
                    writer.WriteElementString("Value", string.Empty);
                }
                else
                {
                    // One Value element per entry: strings as text, byte arrays as Base64, and
                    // anything else, null included, as empty text. For example, {"a", new byte[3]}
                    // yields two Value elements.
                    foreach (var entry in item.Value)
                    {
                        writer.WriteStartElement("Value");
                        if (entry is string)
                        {
                            writer.WriteValue(entry);
                        }
                        else
                        {
                            byte[] bytes = entry as byte[];
                            if (bytes != null)
                            {
                                writer.WriteBase64(bytes, 0, bytes.Length);
                            }
                            else
                            {
                                writer.WriteValue(string.Empty);
                            }
                        }
                        writer.WriteEndElement();// end value
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
