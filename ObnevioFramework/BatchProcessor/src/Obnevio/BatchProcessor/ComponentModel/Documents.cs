using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Obnevio.ComponentModel;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// A session item kept in a file while it waits to be stored, so that a run that ends before
    /// storing can recover it.
    /// </summary>
    public interface IStorageItem
    {
        string Id { get; set; }
        string XmlFile { get; set; }
        void Save();
        void Delete();
    }

    /// <summary>
    /// A scanned page: its image, the text read from it, the words' locations and its annotations,
    /// each in a file.
    /// </summary>
    public class Page : SessionItem, IImageItem, IZoneItem
    {
        private readonly Zones zones = new Zones();

        public string ImageFile { get; set; }
        public string TextFile { get; set; }
        public string LocationFile { get; set; }
        public string AnnotationFile { get; set; }

        string IImageItem.FileName
        {
            get { return ImageFile; }
        }

        public Zones Zones
        {
            get { return this.zones; }
        }

        public bool ShowZones { get; set; }

        public int MinimumZones
        {
            get { return 0; }
        }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.Page; }
        }

        /// <summary>
        /// Reads the page's files from a Page element (ImageFile, TextFile, LocationFile,
        /// AnnotationFile children).
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            LfPage page = new LfPage();
            page.ReadXml(reader);
            ImageFile = page.ImagePath;
            TextFile = page.TextPath;
            LocationFile = page.LocationsPath;
            AnnotationFile = page.AnnotationPath;
        }

        /// <summary>
        /// Deletes the page's files.
        /// </summary>
        public void DeleteFiles()
        {
            foreach (string file in new[] { ImageFile, TextFile, LocationFile, AnnotationFile })
            {
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    File.Delete(file);
            }
        }
    }

    /// <summary>
    /// A document made of pages, with the metadata it is stored with: template and field values,
    /// tags, volume and signature. While it waits to be stored it is kept in an XML file. The
    /// property pane shows its name and template in the title and the rest by category, each
    /// named as its property (the scanning property viewer shows the one the user is on).
    /// </summary>
    public class Document : SessionItemCollection<Page>, IStorageItem, IRevisionItem
    {
        private BPFields fields = new BPFields();
        private readonly Tags tags = new Tags();
        private List<string> validationMessages = new List<string>();

        /// <summary>
        /// A document left when the run ends stays for the next start: the runtime, finalizing
        /// what is left at exit, does not dispose it (a scanning document's Dispose deletes its
        /// kept files).
        /// </summary>
        public Document()
        {
            GC.SuppressFinalize(this);
        }

        [Browsable(true), EditControl(typeof(UI.DocumentNameControl), false, Location = EditPanelLocation.Title), Sortable(0)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [Category("Fields"), EditControl(typeof(UI.FieldViewerEditPanel), false), Sortable(100)]
        public BPFields Fields
        {
            get { return this.fields; }
            set { this.fields = value; }
        }

        [Category("Tags"), EditControl(typeof(UI.TagsEditControl), false)]
        public Tags Tags
        {
            get { return this.tags; }
        }

        [EditControl(typeof(UI.TemplateComboBox), false, Location = EditPanelLocation.Title), RefreshProperties(RefreshProperties.All), Sortable(1)]
        public TemplateProperties Template
        {
            get { return this.fields.Template; }
            set { this.fields.Template = value; }
        }

        /// <summary>
        /// Checks a document name: it may not be empty or hold characters repository names
        /// cannot hold.
        /// </summary>
        public static bool ValidateName(string name, out string errorMessage)
        {
            errorMessage = null;
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
                errorMessage = Properties.Resources.NameEmpty;
            else if (name.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                errorMessage = string.Format(Properties.Resources.NameInvalid, name);
            return errorMessage == null;
        }

        [Category("Volume"), EditControl(typeof(UI.VolumeItemEditControl), false)]
        public VolumeProperties Volume { get; set; }

        [Category("Settings"), EditControl(typeof(UI.DigitalSignatureEditControl2), false)]
        public DigitalSignatureProperties Signature { get; set; }

        /// <summary>
        /// The folder a document sent immediately is stored in; it has no folder in the tree.
        /// </summary>
        [Browsable(false)]
        public string SendImmediatelyFolderPath { get; set; }

        [Browsable(false)]
        public bool IsValid
        {
            get { return this.validationMessages.Count == 0; }
        }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.Document; }
        }

        public void Validate()
        {
            Validate(new List<string>());
        }

        /// <summary>
        /// Checks the field values against the template's fields; each problem is added to
        /// messages. A document without pages is not valid.
        /// </summary>
        public void Validate(List<string> messages)
        {
            List<string> found = new List<string>();
            if (Count == 0)
                found.Add(string.Format(Properties.Resources.DocumentHasNoPages, Name));
            if (this.fields.Validator != null && this.fields.Template != null)
            {
                List<Obnevio.ComponentModel.FieldValidationError> errors = new List<Obnevio.ComponentModel.FieldValidationError>();
                foreach (FieldProperties field in this.fields.Template.Fields)
                    this.fields.Validator.ValidateField(field, this.fields.FieldValueStore[field.Name], errors);
                foreach (Obnevio.ComponentModel.FieldValidationError error in errors)
                    found.Add(error.Message);
            }
            this.validationMessages = found;
            messages.AddRange(found);
        }

        #region IStorageItem
        string IStorageItem.Id { get; set; }
        string IStorageItem.XmlFile { get; set; }

        /// <summary>
        /// Writes the document as published for the output process to its XML file.
        /// </summary>
        void IStorageItem.Save()
        {
            IStorageItem storage = this;
            IBPPublisher publisher = this as IBPPublisher;
            if (string.IsNullOrEmpty(storage.XmlFile) || publisher == null)
                return;
            using (XmlWriter writer = XmlWriter.Create(storage.XmlFile, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Documents");
                publisher.Publish(writer, null);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Deletes the document's XML file and the files of its pages.
        /// </summary>
        void IStorageItem.Delete()
        {
            IStorageItem storage = this;
            foreach (Page page in this)
                page.DeleteFiles();
            if (!string.IsNullOrEmpty(storage.XmlFile) && File.Exists(storage.XmlFile))
                File.Delete(storage.XmlFile);
        }
        #endregion
    }

    /// <summary>
    /// A folder of the repository documents are stored in; its Name is the folder path.
    /// </summary>
    public class Folder : SessionItemCollection<Document>, IRevisionItem
    {
        protected override SessionItemType ItemType
        {
            get { return SessionItemType.Folder; }
        }

        /// <summary>
        /// The names of the folder's documents, for finding a free name.
        /// </summary>
        public IDictionary<string, bool> GenerateDocumentNameMap()
        {
            Dictionary<string, bool> map = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (Document document in this)
                map[document.Name ?? string.Empty] = true;
            return map;
        }
    }

    /// <summary>
    /// The documents waiting to be stored in one repository, by folder.
    /// </summary>
    public class Repository : SessionItemCollection<Folder>, IRevisionItem
    {
        protected override SessionItemType ItemType
        {
            get { return SessionItemType.Repository; }
        }

        public Folder GetFolder(string path)
        {
            foreach (Folder folder in this)
            {
                if (string.Equals(folder.Name, path, StringComparison.OrdinalIgnoreCase))
                    return folder;
            }
            return null;
        }

        public bool HasFolder(string path)
        {
            return GetFolder(path) != null;
        }
    }

    /// <summary>
    /// The scanned documents of a session that wait to be stored, by repository.
    /// </summary>
    public class DocumentRevision : SessionItemCollection<Repository>, IRevisionItem
    {
        protected override SessionItemType ItemType
        {
            get { return SessionItemType.DocumentRevision; }
        }

        public Repository GetRepository(string name)
        {
            foreach (Repository repository in this)
            {
                if (string.Equals(repository.Name, name, StringComparison.OrdinalIgnoreCase))
                    return repository;
            }
            return null;
        }

        /// <summary>
        /// Every document waiting to be stored.
        /// </summary>
        public List<Document> GetDocuments()
        {
            List<Document> documents = new List<Document>();
            foreach (Repository repository in this)
                foreach (Folder folder in repository)
                    documents.AddRange(folder);
            return documents;
        }
    }

    /// <summary>
    /// The fields of a document: its template, the values and the validator that checks them
    /// (the program's own, unless another is set).
    /// </summary>
    public class BPFields
    {
        private TemplateProperties template = new TemplateProperties();
        private readonly FieldValueStore fieldValueStore = new FieldValueStore();

        [Browsable(false)]
        public TemplateProperties Template
        {
            get { return this.template; }
            set
            {
                TemplateProperties old = this.template;
                this.template = value ?? new TemplateProperties();
                this.fieldValueStore.TemplateProperties = this.template;
                OnTemplateChanged(old);
            }
        }

        [Browsable(false)]
        public FieldValueStore FieldValueStore
        {
            get { return this.fieldValueStore; }
        }

        [Browsable(false)]
        public Obnevio.BatchProcessor.ComponentModel.Design.IFieldValidator Validator { get; set; } = new FieldValidator();

        /// <summary>
        /// Drops the values of fields the new template does not have.
        /// </summary>
        protected virtual void OnTemplateChanged(TemplateProperties oldTemplate)
        {
            if (this.template.IsEmptyTemplate)
                return;
            foreach (string name in this.fieldValueStore.FieldNames)
            {
                if (!this.template.ContainsField(name) && this.template.Fields.Count > 0)
                    this.fieldValueStore.Remove(name);
            }
        }

        public override string ToString()
        {
            return this.template.Name ?? string.Empty;
        }
    }

    /// <summary>
    /// The tags of a document: the repository's tag definitions and the values set.
    /// </summary>
    public class Tags
    {
        private readonly TagValueStore tagValueStore = new TagValueStore();

        public Tags()
        {
            Definitions = new List<TagProperties>();
        }

        public List<TagProperties> Definitions { get; set; }

        public TagValueStore TagValueStore
        {
            get { return this.tagValueStore; }
        }

        public bool IsReadOnly { get; set; }

        public override string ToString()
        {
            return string.Join(", ", new List<string>(this.tagValueStore.TagNames).ToArray());
        }
    }

    /// <summary>
    /// Whether and how a stored document is signed: the certificate, image and reason.
    /// </summary>
    public class DigitalSignatureProperties
    {
        public bool SignDocument { get; set; }
        public byte[] Image { get; set; }
        public string ImageMimeType { get; set; }
        public string Comment { get; set; }
        public string CertificateKey { get; set; }

        public override string ToString()
        {
            return SignDocument ? CertificateKey ?? string.Empty : string.Empty;
        }
    }

    /// <summary>
    /// Whether documents are stored as new documents or as pages added to an existing one.
    /// </summary>
    public enum SendingDocumentOptions
    {
        CreateNewDocument,
        UseExistingDocument
    }
}
