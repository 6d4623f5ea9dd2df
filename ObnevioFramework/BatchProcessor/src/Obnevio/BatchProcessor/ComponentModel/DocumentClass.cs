using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// What a session makes documents of: the document properties new documents start from, the
    /// image processes run on their pages, the sample images, and the output process that stores
    /// them.
    /// </summary>
    public class DocumentClass : SessionItem, IBPPublisher
    {
        private BPDocumentProperties documentProperties;
        private ImageProcesses imageProcesses = new ImageProcesses();
        private readonly SampleImages sampleImages = new SampleImages();
        private bool initialized;

        [Browsable(false)]
        public BPDocumentProperties DocumentProperties
        {
            get { return this.documentProperties; }
            set
            {
                this.documentProperties = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        [Browsable(false)]
        public ImageProcesses ImageProcesses
        {
            get { return this.imageProcesses; }
            set
            {
                if (value != null && this.imageProcesses != null && value.Factory == null)
                    value.Factory = this.imageProcesses.Factory;
                this.imageProcesses = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        [Browsable(false)]
        public SampleImages SampleImages
        {
            get { return this.sampleImages; }
        }

        /// <summary>
        /// The number of documents to scan, as typed in; empty means no limit.
        /// </summary>
        [Browsable(false)]
        public string Count { get; set; }

        /// <summary>
        /// The number of pages a document has before a new one is started; 0 means no limit.
        /// </summary>
        [Browsable(false)]
        public int DocumentLength { get; set; }

        [Browsable(false)]
        public SendingDocumentOptions SendingDocumentOptions { get; set; }

        /// <summary>
        /// The existing document scanned pages are added to.
        /// </summary>
        [Browsable(false)]
        public int EntryID { get; set; }

        [Browsable(false)]
        public int InsertAfterPageNumber { get; set; }

        /// <summary>
        /// The type of the output process that stores this class's documents.
        /// </summary>
        [Browsable(false)]
        public virtual Type OutputProcessType
        {
            get { return null; }
        }

        /// <summary>
        /// The sample image a new class starts with.
        /// </summary>
        protected virtual string DefaultSampleImageFile
        {
            get { return null; }
        }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.DocumentClass; }
        }

        /// <summary>
        /// Sets the class up once, after it has been created and given its process factory.
        /// </summary>
        public void Initialize()
        {
            if (this.initialized)
                return;
            this.initialized = true;
            OnInitialize();
        }

        protected virtual void OnInitialize()
        {
            if (this.sampleImages.Count == 0 && !string.IsNullOrEmpty(DefaultSampleImageFile))
                this.sampleImages.Add(new SampleImage { ImageFile = DefaultSampleImageFile });
        }

        /// <summary>
        /// Creates an empty document of this class.
        /// </summary>
        public virtual Document CreateDocument()
        {
            return new Document();
        }

        /// <summary>
        /// Gives the output process the properties of the document about to be stored, by name.
        /// </summary>
        public virtual void PrepareDocumentForStore(Document document, IDictionary<string, object> properties)
        {
            PreparedProperties = properties;
        }

        /// <summary>
        /// The properties the last PrepareDocumentForStore gave, which the store hands the output
        /// process.
        /// </summary>
        [Browsable(false)]
        public IDictionary<string, object> PreparedProperties { get; private set; }

        void IBPPublisher.Publish(XmlWriter writer, IServiceProvider provider)
        {
            writer.WriteStartElement("DocumentClass");
            writer.WriteAttributeString("Name", Name ?? string.Empty);
            OnPublishProperties(writer, provider);
            PublishImageProcesses(writer, provider);
            writer.WriteEndElement();
        }

        protected virtual void OnPublishProperties(XmlWriter writer, IServiceProvider provider)
        {
        }

        /// <summary>
        /// Writes the enabled image processes as one group.
        /// </summary>
        protected virtual void PublishImageProcesses(XmlWriter writer, IServiceProvider provider)
        {
            writer.WriteStartElement("ImageProcesses");
            writer.WriteStartElement("Processes");
            writer.WriteStartElement("ProcessGroup");
            foreach (ProcessProxy process in this.imageProcesses)
            {
                if (process.Enabled)
                    ((IBPPublisher)process).Publish(writer, provider);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The document classes of a session.
    /// </summary>
    public class ClassManager : SessionItemCollection<DocumentClass>
    {
        protected override SessionItemType ItemType
        {
            get { return SessionItemType.DocumentGroup; }
        }
    }

    /// <summary>
    /// The properties new documents of a class start from: name, destination folder and length.
    /// </summary>
    public class BPDocumentProperties : SessionItem
    {
        private string documentName;
        private string folderPath;

        public virtual string DocumentName
        {
            get { return this.documentName; }
            set { this.documentName = value; }
        }

        public virtual string FolderPath
        {
            get { return this.folderPath; }
            set { this.folderPath = value; }
        }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.SessionDocumentProps; }
        }

        public override string ToString()
        {
            return this.documentName ?? string.Empty;
        }
    }

    /// <summary>
    /// An image scanned or imported to try a class's processes on.
    /// </summary>
    public class SampleImage : SessionItem, IImageItem
    {
        private readonly bool temporary;

        public SampleImage()
        {
        }

        /// <summary>
        /// A temporary sample is a copy made to run processes on, leaving the original as it is.
        /// </summary>
        public SampleImage(bool temporary)
        {
            this.temporary = temporary;
        }

        private string imageFile;

        public string ImageFile
        {
            get { return this.imageFile; }
            set
            {
                if (this.temporary && !string.IsNullOrEmpty(value) && File.Exists(value))
                {
                    string copy = Path.Combine(SampleImages.SampleImageDirectory ?? Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(value));
                    File.Copy(value, copy, true);
                    value = copy;
                }
                this.imageFile = value;
            }
        }

        string IImageItem.FileName
        {
            get { return this.imageFile; }
        }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.SampleImage; }
        }

        /// <summary>
        /// Asks for an image file and copies it into the sample image directory; false when the
        /// user cancels.
        /// </summary>
        public bool ImportSampleImage()
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = Properties.Resources.ImageFileFilter;
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                string directory = SampleImages.SampleImageDirectory ?? Path.GetTempPath();
                Directory.CreateDirectory(directory);
                string target = Path.Combine(directory, Guid.NewGuid().ToString("N") + Path.GetExtension(dialog.FileName));
                File.Copy(dialog.FileName, target, true);
                this.imageFile = target;
                return true;
            }
        }
    }

    /// <summary>
    /// The sample images of a document class.
    /// </summary>
    public class SampleImages : SessionItemCollection<SampleImage>
    {
        /// <summary>
        /// Where sample images are copied to.
        /// </summary>
        public static string SampleImageDirectory { get; set; }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.Source; }
        }
    }

    /// <summary>
    /// Creates the parts of a session for one kind of application.
    /// </summary>
    public abstract class SessionFactory
    {
        public abstract ISession CreateSession();

        public abstract EngineManager CreateEngineManager();

        /// <summary>
        /// Creates a document class of the type and sets it up.
        /// </summary>
        public virtual DocumentClass CreateDocumentClass(Type type)
        {
            DocumentClass documentClass = (DocumentClass)Activator.CreateInstance(type ?? typeof(DocumentClass));
            return documentClass;
        }

        public virtual DocumentRevision CreateDocumentRevision()
        {
            DocumentRevision revision = new DocumentRevision();
            OnCreateDocumentRevision(revision);
            return revision;
        }

        protected virtual void OnCreateDocumentRevision(DocumentRevision revision)
        {
        }
    }
}
