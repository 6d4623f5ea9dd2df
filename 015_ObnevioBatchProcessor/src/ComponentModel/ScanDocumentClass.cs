/*
 * Sets up a scanning document class from the current scan settings and prepares each scanned
 * document for storing. OnInitialize copies volume, template, signature, metadata, naming and
 * target-entry settings from ScanSettings.Current into the scanning document properties.
 * PrepareDocumentForStore later reads those properties to attach the signature and to add entry,
 * page and folder values before the base class stores the document. The remaining members change
 * the volume or target folder through ObnevioDocumentClassHelper and pass the result to the item
 * processor. All property access goes through ScanProperties, which casts the DocumentProperties
 * that OnInitialize creates.
 */
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.Scanning;

namespace Obnevio.BatchProcessor.ComponentModel
{
    [BPItem]
    [StandardCommandSupport]
    public class ScanDocumentClass : DocumentClass, IObnevioDocumentClass
    {
        public ScanDocumentClass()
        {
            Name = string.Empty;
        }

        private System.Type outputProcessType;

        /// <summary>
        /// The type is looked up by its assembly-qualified name on first access and cached; if the
        /// lookup yields null, it is attempted again on the next access.
        /// </summary>
        public override System.Type OutputProcessType
        {
            get
            {
                if (outputProcessType == null)
                {
                    outputProcessType = Obnevio.TypeGetter.GetType("Obnevio.BatchProcessor.Scanning.Output.ScanningOutputProcess, ScanningOutputToObnevio");
                }
                return outputProcessType;
            }
        }

        protected virtual ScanningDocumentProperties CreateScanningDocumentProperties()
        {
            return new ScanningDocumentProperties();
        }

        /// <summary>
        /// DocumentProperties must be created before any ScanProperties access, because
        /// ScanProperties casts it; the virtual factory lets BasicDocumentClass substitute
        /// BasicDocumentProperties. Base initialization runs last, after all scanning properties
        /// are filled.
        /// </summary>
        protected override void OnInitialize()
        {
            connectionInfo = new Obnevio.BatchProcessor.ConnectionInfo();
            Obnevio.BatchProcessor.ConnectionManager.Clone(System.Guid.Empty, connectionInfo);
            DocumentProperties = CreateScanningDocumentProperties();
            ScanProperties.Tags.Definitions = new System.Collections.Generic.List<TagProperties>(ObnevioDocumentClassHelper.GetAllTags(ConnectionFactory, connectionInfo));

            ScanProperties.Volume = ScanSettings.Current.Volume;
            ScanProperties.Fields.Template = ScanSettings.Current.Template;
            ScanProperties.Signature.SignDocument = ScanSettings.Current.AutoSignSetting.AutoSign;
            ScanProperties.Signature.Image = ScanSettings.Current.SignatureImage;
            // An empty or missing mime type in the settings is replaced with
            // "application/unknown".
            ScanProperties.Signature.ImageMimeType = string.IsNullOrEmpty(ScanSettings.Current.SigntureImageMimeType) ? "application/unknown" : ScanSettings.Current.SigntureImageMimeType;
            ScanProperties.Signature.Comment = ScanSettings.Current.SignatureReason;  
            ScanProperties.Signature.CertificateKey = ScanSettings.Current.CertificateThumbprint;

            // Signing stays on only if certificate info is found for the signature settings and
            // reports the certificate present and valid; otherwise SignDocument is switched off
            // for this run.
            if (ScanProperties.Signature.SignDocument)
            {
                CertificateInfo certificateInfo = CertificateInfo.GetCertificateInfo(ScanProperties.Signature);
                ScanProperties.Signature.SignDocument = certificateInfo != null && certificateInfo.IsCertificatePresent() && certificateInfo.IsCertificateValid();
            }

            if (ScanProperties.Fields.Template != null)
            {
                //Set prior to the scan run to ensure the user can't edit metadata if it is readonly in the scanning settings.
                ScanProperties.Fields.Template.IsReadOnly = ScanSettings.Current.IsMetadataReadOnly;
            }

            if (ScanProperties.Tags != null)
            {
                ScanProperties.Tags.IsReadOnly = ScanSettings.Current.IsMetadataReadOnly;
            }

            //Adding readonly logic prior to running this block since the template and tags can be different values in scanning vs. scanning setting (if scanning into a locked entry, however only if metadata is not readonly)  
            //However, in all cases, the scanning settings has the entry metadata and are loaded into the running batch.
            if (ScanSettings.Current.ScanningIntoDocument)
            {
                /// If user choose to scan into document, always apply metadata from the entry
                ScanProperties.Fields.FieldValueStore.Assign(ScanSettings.Current.FieldValues);
                // Tags from the entry are also always assigned, and list field contents validation
                // is switched off through FieldValidation when scanning into an existing entry.
                ScanProperties.Tags.TagValueStore.Assign(ScanSettings.Current.Tags);
                FieldValidation.PerformListFieldContentsValidation = false;
            }
            else
            {
                // For a new document, stored field values take precedence. Only when there are
                // none are the template's default values used, each stored as a one-element array
                // under the field name; fields without a default are left unset.
                if(ScanSettings.Current.FieldValues!= null)
                {
                    ScanProperties.Fields.FieldValueStore.Assign(ScanSettings.Current.FieldValues);
                }
                else if(ScanSettings.Current.Template != null)
                {
                    foreach (var field in ScanSettings.Current.Template.Fields)
                    {
                        if (field.DefaultValue != null)
                        {
                            ScanProperties.Fields.FieldValueStore[field.Name] = new object[] { field.DefaultValue };
                        }
                    }
                }
                if (ScanSettings.Current.Tags != null)
                {
                    ScanProperties.Tags.TagValueStore.Assign(ScanSettings.Current.Tags);
                }
            }

            ScanProperties.Fields.Validator = ConnectionFactory.CreateFieldValidator();
            ScanProperties.FolderPath = ScanSettings.Current.FolderPath;
            ScanProperties.DocumentName = ScanSettings.Current.DocumentName;
            ScanProperties.DocumentLength = ScanSettings.Current.DocumentLength;
            // The number of documents is taken from DocumentCount in the settings.
            Count = ScanSettings.Current.DocumentCount;
           
            // Scanning into an existing entry targets that entry and the page number from the
            // command line. Otherwise a new document is created and EntryID is reset to 0.
            if (ScanSettings.Current.ScanningIntoDocument)
            {
                this.SendingDocumentOptions = SendingDocumentOptions.UseExistingDocument;
                EntryID = ScanSettings.Current.CommandLine.EntryId;
                InsertAfterPageNumber = ScanSettings.Current.CommandLine.InsertAfterPageNumber;
            }
            else
            {
                this.SendingDocumentOptions = SendingDocumentOptions.CreateNewDocument;
                this.EntryID = 0;
            }

            base.OnInitialize();
        }

        /// <summary>
        /// Attaches the signature unless the repository is a cloud one. The caller's properties are
        /// copied into a new dictionary, so the passed dictionary is not changed. EntryID,
        /// PageNumber and Folder are added with Dictionary.Add, which throws ArgumentException if
        /// the caller already supplied one of those keys.
        /// </summary>
        public override void PrepareDocumentForStore(Document document, System.Collections.Generic.IDictionary<string, object> properties)
        {
            if (document != null && !ScanSettings.Current.IsCloudRepository())
            {
                document.Signature = ScanProperties.Signature;
            }

            if (ScanSettings.Current.CommandLine.ScanIntoDocument)
            {
                _ = ScanSettings.Current.LockedEntry;
                if (document != null && document.Template != null && document.Template.IsReadOnly)
                {
                    // The cast succeeds for documents made by CreateDocument, which returns
                    // ScanningDocument; for those with a read-only template, the field values are
                    // cleared, marked modified and saved.
                    ScanningDocument scanningDocument = document as ScanningDocument;
                    if (scanningDocument != null && scanningDocument.Template.IsReadOnly)
                    {
                        /// If user choose to scan into document, always apply metadata from the entry
                        scanningDocument.Fields.FieldValueStore.Clear();
                        scanningDocument.MarkModified();
                        ((IStorageItem)scanningDocument).Save();
                    }
                }
                else
                {
                    CheckFormFields(document);
                }
            }
            else
            {
                CheckFormFields(document);
            }

            var documentProperties = new System.Collections.Generic.Dictionary<string, object>();
            if (properties != null && properties.Count > 0)
            {
                foreach (var key in properties)
                {
                    documentProperties.Add(key.Key, key.Value);
                }
            }

            // For a new document, EntryID and PageNumber are still added with null values, so both
            // keys are always present for the base class.
            if (this.SendingDocumentOptions == SendingDocumentOptions.UseExistingDocument)
            {
                documentProperties.Add("EntryID", this.EntryID);
                documentProperties.Add("PageNumber", this.InsertAfterPageNumber);
            }
            else
            {
                documentProperties.Add("EntryID", null);
                documentProperties.Add("PageNumber", null);
            }

            if (document != null)
            {
                // The folder name is added only when the document's parent is a Folder with a
                // non-empty name.
                Folder folder = document.Parent as Folder;
                if (folder != null && !string.IsNullOrEmpty(folder.Name))
                {
                    documentProperties.Add("Folder", folder.Name);
                }
            }

            base.PrepareDocumentForStore(document, documentProperties);
        }

        private void CheckFormFields(Document document)
        {
        }

        /// <summary>
        /// Only the scanning document properties are published here.
        /// </summary>
        protected override void OnPublishProperties(System.Xml.XmlWriter writer, System.IServiceProvider provider)
        {
            ScanProperties.Publish(writer, provider);
        }

        /// <summary>
        /// A direct cast, so it fails if DocumentProperties holds a type other than
        /// ScanningDocumentProperties.
        /// </summary>
        protected ScanningDocumentProperties ScanProperties
        {
            get { return (ScanningDocumentProperties)this.DocumentProperties; }
        }

        /// <summary>
        /// Comes from ScanningApplication and is shared across instances, not held by this class.
        /// </summary>
        public IConnectionFactory ConnectionFactory
        {
            get { return Obnevio.BatchProcessor.Scanning.ScanningApplication.ConnectionFactory; }
        }

        /// <summary>
        /// Created and filled in OnInitialize and null until then.
        /// </summary>
        private Obnevio.BatchProcessor.ConnectionInfo connectionInfo;

        public Obnevio.BatchProcessor.ConnectionInfo ConnectionInfo 
        {
            get { return connectionInfo; }
        }

        /// <summary>
        /// The helper returns the chosen volume. Only when it differs from the current one are
        /// ScanProperties updated and OnAfterChangeVolume called. Any exception is shown through
        /// BaseProject.ShowErrorMessage and not rethrown.
        /// </summary>
        public void ChangeVolume()
        {
            try
            {
                VolumeProperties newVolume = ObnevioDocumentClassHelper.ChangeVolume(ConnectionFactory, this.ConnectionInfo, ScanProperties.Volume);
                if (newVolume != ScanProperties.Volume)
                {
                    ScanProperties.Volume = newVolume;
                    OnAfterChangeVolume();
                }
            }
            catch (System.Exception e)
            {
                Obnevio.Project.BaseProject.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// Overridable hook; by default it asks the item processor to refresh the scanning
        /// properties.
        /// </summary>
        protected virtual void OnAfterChangeVolume()
        {
            BPManager.Instance.ItemProcessor.UpdateItem(ScanProperties);
        }

        /// <summary>
        /// When the current session item is a folder, the chosen path renames that folder;
        /// otherwise it becomes ScanProperties.FolderPath. A null or empty path leaves everything
        /// unchanged.
        /// </summary>
        public void BrowseForFolder()
        {
            if (BPManager.Instance.CurrentItem != null && BPManager.Instance.CurrentItem.ItemType == SessionItemType.Folder)
            {
                // Update the destination folder name of a batchGroup in inactive mode
                string path = ObnevioDocumentClassHelper.BrowseForFolder(ScanningApplication.ConnectionFactory, this.ConnectionInfo);
                if (!string.IsNullOrEmpty(path))
                {
                    Folder folder = (Folder)BPManager.Instance.CurrentItem;
                    folder.Name = path;
                    BPManager.Instance.ItemProcessor.UpdateItem(folder, "Name");
                }
            }
            else
            {
                string path = ObnevioDocumentClassHelper.BrowseForFolder(ScanningApplication.ConnectionFactory, this.ConnectionInfo);
                if (!string.IsNullOrEmpty(path))
                {
                    ScanProperties.FolderPath = path;

                    // A path equal to the connection's repository is replaced with the default
                    // folder path resource.
                    if (ScanProperties.FolderPath == connectionInfo.Repository)
                    {
                        ScanProperties.FolderPath = Obnevio.BatchProcessor.Resources.DefaultFolderPath;
                    }

                    BPManager.Instance.ItemProcessor.UpdateItem(ScanProperties);
                }
            }
        }

        public void ChangeTemplate()
        {

        }

        /// <summary>
        /// Returning ScanningDocument is what lets PrepareDocumentForStore's cast to
        /// ScanningDocument succeed.
        /// </summary>
        public override Document CreateDocument()
        {
            return new ScanningDocument();
        }

        /// <summary>
        /// Reads through ScanProperties.Template without a null check, so a template must be set
        /// before this is used.
        /// </summary>
        public System.Collections.Generic.IList<FieldProperties> Fields
        {
            get { return ScanProperties.Template.Fields; }
        }
    }
}
