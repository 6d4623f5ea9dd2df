/*
 * Runs a scanning session on the window's thread. Start reads the document class, keeps its image
 * processes and document limit, and starts a timer; each tick pulls one page from the current
 * engine in ScanNextPage. Each page is numbered and run through the processes, then grouped into
 * documents that CreateDocument makes and CompleteDocument finishes, while subclasses fill the
 * virtual hooks. CancelProcessing ends a run however it stops. Storing gathers documents from a
 * revision item, hands each to the class's output process in StoreDocument, removes the ones
 * stored and counts results in StoringStats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BPIClientLib;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.Processes;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.Runtime
{
    /// <summary>
    /// Runs a session: scanning pages from the current engine into documents, and storing the
    /// documents through the document class's output process.
    /// A scan run takes pages from the engine one at a time, on the window's thread: a new
    /// document is made (CreateDocument) when none is open or the open one has its length, each
    /// page goes to ProcessScannedPage, and a full document is finished with CompleteDocument.
    /// Documents and pages travel as XML: &lt;Document Name="n"&gt;&lt;DocumentProperties&gt;&lt;Folder&gt;&lt;Path/&gt;
    /// &lt;/Folder&gt;&lt;/DocumentProperties&gt;&lt;Pages&gt;&lt;Page&gt;&lt;ImageFile/&gt;...&lt;/Page&gt;&lt;/Pages&gt;&lt;/Document&gt;.
    /// </summary>
    public abstract class SessionProcessor
    {
        private readonly StorageManager storageManager = new StorageManager();
        /// <summary>
        /// Windows Forms timer, so ticks arrive on the UI thread and each tick scans at most one
        /// page; Start is the only place that starts it and CancelProcessing the only place that
        /// stops it.
        /// </summary>
        private readonly Timer scanTimer = new Timer { Interval = 50 };
        /// <summary>
        /// Backs CurrentScanDocument; when it is still set after a run stops, CanResume lets a scan
        /// continue into it.
        /// </summary>
        private Document currentScanDocument;
        /// <summary>
        /// Documents this run may still open; ScanNextPage counts it down each time a new document
        /// would begin, and cancels once it has reached zero.
        /// </summary>
        private int documentsLeft;

        protected SessionProcessor()
        {
            this.scanTimer.Tick += (sender, e) => ScanNextPage();
        }

        public StorageManager StorageManager
        {
            get { return this.storageManager; }
        }

        public ProcessingStats ScanningStats { get; private set; }
        public ProcessingStats StoringStats { get; private set; }
        public bool IsProcessing { get; private set; }
        public bool IsStoring { get; private set; }
        public bool IsResumeScanning { get; private set; }
        public bool IsDoubleSidedScanning { get; set; }
        public bool IsScanningReverse { get; set; }
        public bool ScanReverseAtEnd { get; set; }

        /// <summary>
        /// Whether a stopped scan can go on into the same document.
        /// </summary>
        public bool CanResume
        {
            // True only between runs while a document is still open; RemoveStoredDocument clears
            // the document once it is stored, which turns this off.
            get { return !IsProcessing && this.currentScanDocument != null; }
        }

        /// <summary>
        /// The toolbar of the current engine, when it has one.
        /// </summary>
        public LfToolbar EngineToolbar { get; protected set; }

        /// <summary>
        /// The document pages are being scanned into.
        /// </summary>
        public Document CurrentScanDocument
        {
            get { return this.currentScanDocument; }
            set
            {
                Document old = this.currentScanDocument;
                this.currentScanDocument = value;
                // The hook runs only when the reference changes, so assigning the same document
                // again raises nothing; it receives the previous document.
                if (old != value)
                    OnScanDocumentChanged(old);
            }
        }

        /// <summary>
        /// The item selected when a session opens.
        /// </summary>
        protected virtual ISessionItem StartupItem
        {
            get { return BPManager.Instance.FindDocumentClass(); }
        }

        private EngineManager Engines
        {
            get { return BPManager.Instance.CurrentSession.EngineManager; }
        }

        /// <summary>
        /// Called when a session has been opened: recovers documents left by an earlier run and
        /// selects the startup item.
        /// </summary>
        internal void OnSessionOpened()
        {
            // A recovery failure is shown but not rethrown, so the startup item is still selected
            // below.
            try
            {
                LoadRecoveredDocuments();
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex);
            }
            // Both viewers are optional; each one is given the startup item only when it is
            // present.
            if (BPManager.Instance.ItemProcessor != null)
                BPManager.Instance.ItemProcessor.SelectItem(StartupItem);
            if (BPManager.Instance.PropertyViewer != null)
                LoadInitialItem(BPManager.Instance.PropertyViewer);
        }

        protected virtual void LoadInitialItem(IPropertyViewer viewer)
        {
            viewer.Item = StartupItem;
        }

        public virtual void LoadRecoveredDocuments()
        {
        }

        #region Scanning
        /// <summary>
        /// Starts scanning new documents.
        /// </summary>
        public virtual void StartProcessing()
        {
            // Clearing the document makes the first page start a new document instead of
            // continuing the last one.
            CurrentScanDocument = null;
            IsResumeScanning = false;
            Start();
        }

        /// <summary>
        /// Goes on scanning into the current document.
        /// </summary>
        public void ResumeScanning()
        {
            // Keeps CurrentScanDocument, so the next page goes into it unless it already has the
            // class's DocumentLength.
            IsResumeScanning = true;
            Start();
        }

        private void Start()
        {
            // Without an engine nothing is set up: IsProcessing stays false and the timer is not
            // started.
            if (Engines.CurrentEngine == null)
            {
                BPManager.ShowMessageBox(Properties.Resources.NoScanEngine);
                return;
            }
            // The resolver is built once per run and kept, so document names resolve tokens
            // (username by default) as they were at start.
            BPTokenResolver resolver = new BPTokenResolver();
            OnBeforeResolveTokens(resolver);
            this.tokenResolver = resolver;
            int count;
            DocumentClass documentClass = BPManager.Instance.FindDocumentClass();
            // Processes are read once per run; ScanNextPage reuses this string for every page.
            this.processesXml = ProcessesXml(documentClass);
            // The class Count limits documents per run; a missing class, or a Count that does not
            // parse or is not positive, gives int.MaxValue. Example: Count "3" gives 3, while "0"
            // or "abc" gives int.MaxValue.
            this.documentsLeft = documentClass != null && int.TryParse(documentClass.Count, out count) && count > 0 ? count : int.MaxValue;
            ScanningStats = new ProcessingStats();
            // A storing pass that is still active keeps its counters, so stores made during the
            // scan add to the same stats; scanning stats always start fresh.
            if (StoringStats == null || !StoringStats.IsActive)
                StoringStats = new ProcessingStats();
            // Flags are set before OnProcessingStarted and before the timer starts, so the first
            // tick sees IsProcessing true.
            IsProcessing = true;
            Engines.IsEngineRunning = true;
            OnProcessingStarted();
            this.scanTimer.Start();
        }

        private BPTokenResolver tokenResolver;
        private string processesXml;

        /// <summary>
        /// The image processes the document class publishes for the engine to run on each page.
        /// </summary>
        private static string ProcessesXml(DocumentClass documentClass)
        {
            if (documentClass == null)
                return null;
            XmlDocument published = new XmlDocument();
            published.LoadXml(Xml(writer => ((IBPPublisher)documentClass).Publish(writer, BPManager.Instance)));
            // Only the ImageProcesses element of the class's published XML is kept; null is
            // returned when the class publishes none.
            XmlNode processes = published.SelectSingleNode("DocumentClass/ImageProcesses");
            return processes == null ? null : processes.OuterXml;
        }

        private void ScanNextPage()
        {
            try
            {
                // A tick after the run stopped, and an engine returning no image, both end here:
                // the open document is finished and the run cancelled.
                string image = IsProcessing ? Engines.CurrentEngine.AcquirePage() : null;
                if (image == null)
                {
                    FinishDocument();
                    CancelProcessing();
                    return;
                }
                DocumentClass documentClass = BPManager.Instance.FindDocumentClass();
                // A new document starts when none is open or the open one is full, and the page
                // number follows from that. Example: an open document with 3 pages and
                // DocumentLength 0 gives page 4; with DocumentLength 3 it is full, so the page is
                // number 1 of a new document.
                bool newDocument = this.currentScanDocument == null || IsDocumentFull(documentClass);
                string pageXml = ProcessedPage.Run(this.processesXml, image, newDocument ? 1 : this.currentScanDocument.Count + 1);
                // A null result drops this page: no document is started, nothing is counted, and
                // the next tick goes on.
                if (pageXml == null)
                    return;
                if (newDocument)
                {
                    FinishDocument();
                    // The post-decrement tests the value before it drops. With Count 2 the first
                    // document sees 2, the second sees 1 and the third sees 0 and cancels, so
                    // exactly two documents are made and the page that would open a third is not
                    // added.
                    if (this.documentsLeft-- <= 0)
                    {
                        CancelProcessing();
                        return;
                    }
                    // The base CreateDocument only registers the document with the storage
                    // manager; CurrentScanDocument, which IsDocumentFull and the page number read,
                    // changes only through its property.
                    CreateDocument(DocumentXml(documentClass));
                }
                // The page is counted before ProcessScannedPage runs, so a page whose hook throws
                // still shows in the total.
                ScanningStats.TotalPages++;
                ProcessScannedPage(pageXml);
            }
            catch (Exception ex)
            {
                // Any exception ends the run first, stopping the timer before the error is shown.
                CancelProcessing();
                BaseProject.ShowErrorMessage(ex);
            }
        }

        private bool IsDocumentFull(DocumentClass documentClass)
        {
            // DocumentLength 0 or less means no limit. Example: DocumentLength 2 with a 2-page
            // document is full, and with 1 page it is not. The caller must have checked
            // currentScanDocument for null, as ScanNextPage does.
            return documentClass != null && documentClass.DocumentLength > 0 && this.currentScanDocument.Count >= documentClass.DocumentLength;
        }

        private void FinishDocument()
        {
            // A document with no pages is not completed, so CompleteDocument only sees documents
            // holding at least one page.
            if (this.currentScanDocument != null && this.currentScanDocument.Count > 0)
            {
                Document document = this.currentScanDocument;
                CompleteDocument(DocumentXml(document));
            }
        }

        private string DocumentXml(DocumentClass documentClass)
        {
            BPDocumentProperties properties = documentClass == null ? null : documentClass.DocumentProperties;
            string name = properties == null ? null : properties.DocumentName;
            string folder = properties == null ? null : properties.FolderPath;
            return Xml(writer =>
            {
                writer.WriteStartElement("Document");
                // The name is resolved through the run's tokens; before any Start there is no
                // resolver and the raw name is written, and a missing name becomes an empty
                // attribute.
                writer.WriteAttributeString("Name", this.tokenResolver == null ? name ?? string.Empty : this.tokenResolver.Resolve(name ?? string.Empty));
                writer.WriteStartElement("DocumentProperties");
                writer.WriteStartElement("Folder");
                writer.WriteElementString("Path", folder ?? string.Empty);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            });
        }

        private static string DocumentXml(Document document)
        {
            IBPPublisher publisher = document as IBPPublisher;
            if (publisher == null)
                return Xml(writer => { writer.WriteStartElement("Document"); writer.WriteAttributeString("Name", document.Name ?? string.Empty); writer.WriteEndElement(); });
            return Xml(writer => publisher.Publish(writer, BPManager.Instance));
        }

        private static string Xml(Action<XmlWriter> write)
        {
            using (StringWriter text = new StringWriter())
            {
                // The inner using disposes the writer, which flushes it into the StringWriter
                // before ToString reads the text.
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    write(writer);
                return text.ToString();
            }
        }

        /// <summary>
        /// Stops the scan at once.
        /// </summary>
        protected void CancelProcessing()
        {
            // The timer stops before the flag check, so a repeated call, or one made with no run
            // active, still stops stray ticks; the rest runs once per run, so OnProcessingStopped
            // fires once.
            this.scanTimer.Stop();
            if (!IsProcessing)
                return;
            IsProcessing = false;
            Engines.IsEngineRunning = false;
            if (ScanningStats != null)
                ScanningStats.Stop();
            OnProcessingStopped();
        }

        public virtual void StopProcessing()
        {
            CancelProcessing();
        }

        public virtual void OnProcessingStarted()
        {
            if (BPManager.Instance.StatusBar != null)
                BPManager.Instance.StatusBar.State = Properties.Resources.Scanning;
        }

        public virtual void OnProcessingStopped()
        {
            if (BPManager.Instance.StatusBar != null)
                BPManager.Instance.StatusBar.StopStatusEvent();
        }

        protected virtual void OnBeforeResolveTokens(BPTokenResolver tokenResolver)
        {
            // Default token; overrides can add more and call base to keep this one.
            tokenResolver.AddToken("username", Environment.UserName);
        }

        protected virtual DocumentClass ParseDocumentClass(string documentXml)
        {
            // Ignores the XML and returns the current document class.
            return BPManager.Instance.FindDocumentClass();
        }

        /// <summary>
        /// Makes a document of the XML's document class, kept by the storage manager.
        /// </summary>
        public virtual Document CreateDocument(string documentXml)
        {
            // The XML only picks the class here; none of the document's properties are read from
            // it.
            DocumentClass documentClass = ParseDocumentClass(documentXml);
            Document document = documentClass.CreateDocument();
            this.storageManager.AddDocument(document);
            if (ScanningStats != null)
                ScanningStats.TotalDocs++;
            return document;
        }

        /// <summary>
        /// Reads the document's name, destination folder, template and field values from its XML,
        /// and its pages when readPages is set.
        /// </summary>
        protected virtual void SetDocumentProperties(DocumentClass documentClass, Document document, TextReader documentXml, bool readPages, out string folderPath)
        {
            folderPath = null;
            // Walks every element in document order and picks out the few it knows; all others are
            // passed over.
            using (XmlReader reader = XmlReader.Create(documentXml))
            {
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    // Name is taken only when the attribute exists, otherwise the document keeps
                    // its name; only the first Path element sets folderPath.
                    if (reader.Name == "Document" && reader.GetAttribute("Name") != null)
                        document.Name = reader.GetAttribute("Name");
                    else if (reader.Name == "Path" && folderPath == null)
                        folderPath = reader.ReadElementContentAsString();
                    else if (reader.Name == "Fields" && !string.IsNullOrEmpty(reader.GetAttribute("Template")))
                    {
                        // Fields are read only when they name a template, and the document's
                        // template is then rebuilt from the template properties just read.
                        document.Fields.FieldValueStore.ReadXml(reader, null, null);
                        document.Template = TemplateDesignHelper.GetFullTemplate(document.Fields.FieldValueStore.TemplateProperties);
                    }
                    else if (reader.Name == "Page" && readPages)
                    {
                        // Page elements are read only when readPages is set; otherwise they are
                        // passed over.
                        Page page = new Page();
                        page.ReadXml(reader);
                        document.Add(page);
                    }
                }
            }
        }

        /// <summary>
        /// Makes a page from its XML and adds it to the document, when there is one.
        /// </summary>
        protected Page CreatePage(Document document, string pageXml)
        {
            Page page = new Page();
            using (XmlReader reader = XmlReader.Create(new StringReader(pageXml)))
            {
                // MoveToContent puts the reader on the root element so Page.ReadXml starts on the
                // page itself.
                reader.MoveToContent();
                page.ReadXml(reader);
            }
            // Named by its next position. Example: a document with 4 pages names this page 5; with
            // no document the number is 1.
            page.Name = string.Format(Properties.Resources.PageName, document == null ? 1 : document.Count + 1);
            if (document != null)
                document.Add(page);
            return page;
        }

        public virtual void CompleteDocument(string documentXml)
        {
        }

        public virtual void ProcessScannedPage(string pageXml)
        {
        }

        public virtual void ProcessUnidentifiedPage(string pageXml)
        {
        }

        protected virtual void OnScanDocumentChanged(Document oldDocument)
        {
        }

        /// <summary>
        /// Writes the double-sided pass's pages into documents.
        /// </summary>
        protected void FlushDoubleSidedDocuments(bool deleteBlankPages)
        {
            IsDoubleSidedScanning = false;
        }

        protected virtual string GenerateRescanPageXml(int pageNumber)
        {
            return string.Empty;
        }

        /// <summary>
        /// Scans one page and returns it, not added to any document; null when none came (an
        /// engine error is reported).
        /// </summary>
        public Page ScanSinglePage()
        {
            return ScanSinglePage(null, 1);
        }

        private Page ScanSinglePage(string processes, int pageNumber)
        {
            // Engine errors are caught and shown here, but errors from running the processes reach
            // the caller.
            EngineProxy engine = Engines.CurrentEngine;
            string image;
            try
            {
                image = engine == null ? null : engine.AcquirePage();
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex);
                return null;
            }
            // No image, or a page the processes removed, gives null; the page is made without a
            // document, so its name uses number 1.
            string pageXml = image == null ? null : ProcessedPage.Run(processes, image, pageNumber);
            return pageXml == null ? null : CreatePage(null, pageXml);
        }

        /// <summary>
        /// Scans the page to go in at the page number (from 1), through the rescan processes.
        /// </summary>
        public Page ScanInsertPage(int pageNumber)
        {
            // The rescan process XML comes from GenerateRescanPageXml, which is an empty string in
            // the base class.
            return ScanSinglePage(GenerateRescanPageXml(pageNumber), pageNumber);
        }

        /// <summary>
        /// Scans the page again, in its place: the page takes the new scan's files.
        /// </summary>
        public void RescanPage(Document document, Page page)
        {
            // The page number is the page's position from 1. Example: the third page (index 2) is
            // rescanned as page 3.
            Page scanned = ScanInsertPage(document.IndexOf(page) + 1);
            if (scanned == null)
                return;
            // Old files are deleted only after the new scan returned a page, so a failed scan
            // leaves the page as it was.
            page.DeleteFiles();
            page.ImageFile = scanned.ImageFile;
            page.TextFile = scanned.TextFile;
            page.LocationFile = scanned.LocationFile;
            page.AnnotationFile = scanned.AnnotationFile;
            ((IStorageItem)document).Save();
            // After the document is saved, the item view and the thumbnail viewer, when present,
            // are updated.
            BPManager.Instance.ItemProcessor.UpdateItem(document);
            if (BPManager.Instance.ThumbnailViewer != null)
                BPManager.Instance.ThumbnailViewer.UpdatePage(page);
            // Reassigned only when this page is the current one.
            if (BPManager.Instance.CurrentPage == page)
                BPManager.Instance.CurrentPage = page;
        }

        /// <summary>
        /// Runs the processes on a copy of the image and returns the page made of it; null when
        /// they removed it.
        /// </summary>
        public Page TestProcesses(string processXml, string imageFile)
        {
            // The processes work on a copy named by a new GUID beside the image, so the original
            // file is not changed; File.Copy overwrites an existing file of that name.
            string copy = Path.Combine(Path.GetDirectoryName(imageFile), Guid.NewGuid().ToString("N") + Path.GetExtension(imageFile));
            File.Copy(imageFile, copy, true);
            string pageXml = ProcessedPage.Run(processXml, copy, 1);
            return pageXml == null ? null : CreatePage(null, pageXml);
        }

        /// <summary>
        /// Deletes the files of an item that is no longer needed.
        /// </summary>
        public void CleanupItem(ISessionItem item)
        {
            // Only pages have files deleted; any other item is left as is.
            Page page = item as Page;
            if (page != null)
                page.DeleteFiles();
        }

        /// <summary>
        /// Makes the engine of the type the current one.
        /// </summary>
        public void ChangeEngine(Type engineType)
        {
            // The engine is selected first so the toolbar loads for the new engine, and subclasses
            // are told last.
            Engines.SelectEngine(engineType);
            LoadScannerToolbar();
            OnAfterEngineChanged();
        }

        protected virtual void LoadScannerToolbar()
        {
        }

        protected virtual void OnAfterEngineChanged()
        {
        }
        #endregion

        #region Storing
        /// <summary>
        /// Stores the documents of the item (a revision, repository, folder or document).
        /// </summary>
        public bool StoreItem(IRevisionItem item)
        {
            return OnStoreItem(item);
        }

        protected virtual bool OnStoreItem(IRevisionItem item)
        {
            // Documents are gathered by item type: a document alone, a folder's documents, every
            // folder of a repository, or a revision's documents; any other item gives an empty
            // list and the call returns true.
            List<Document> documents = new List<Document>();
            if (item is Document)
                documents.Add((Document)item);
            else if (item is Folder)
                documents.AddRange((Folder)item);
            else if (item is Repository)
                foreach (Folder folder in (Repository)item)
                    documents.AddRange(folder);
            else if (item is DocumentRevision)
                documents.AddRange(((DocumentRevision)item).GetDocuments());
            // Each call starts fresh storing counters.
            StoringStats = new ProcessingStats();
            bool success = true;
            foreach (Document document in documents)
            {
                // Stored documents are removed at once; a failed one is kept, makes the result
                // false, and the loop goes on with the rest.
                if (StoreDocument(document))
                    RemoveStoredDocument(document);
                else
                    success = false;
            }
            StoringStats.Stop();
            return success;
        }

        /// <summary>
        /// Stores one document at once.
        /// </summary>
        protected virtual bool OnStoreImmediately(Document document)
        {
            // Unlike OnStoreItem, an active pass's counters are kept.
            if (StoringStats == null || !StoringStats.IsActive)
                StoringStats = new ProcessingStats();
            return StoreDocument(document);
        }

        /// <summary>
        /// Hands the document to its class's output process: the class prepares the process's
        /// properties, the document is written to its XML file, and the process stores that file.
        /// </summary>
        private bool StoreDocument(Document document)
        {
            // The current class is used; a null class throws on the next call, which the catch
            // counts as a failed store.
            DocumentClass documentClass = BPManager.Instance.FindDocumentClass();
            IsStoring = true;
            try
            {
                // Must run before the output process is made, since its PreparedProperties are
                // copied into it below.
                documentClass.PrepareDocumentForStore(document, new Dictionary<string, object>());
                IBPOutputProcessEx output = (IBPOutputProcessEx)Activator.CreateInstance(documentClass.OutputProcessType);
                if (documentClass.PreparedProperties != null)
                {
                    foreach (KeyValuePair<string, object> property in documentClass.PreparedProperties)
                    {
                        // Properties whose value is null are not passed on.
                        if (property.Value != null)
                            output.set_Properties(property.Key, property.Value);
                    }
                }
                // Only output processes derived from ScanningOutputEvents report progress; for
                // others, failure shows only as an exception.
                ScanningOutputEvents events = output as ScanningOutputEvents;
                bool failed = false;
                if (events != null)
                {
                    events.OnDocumentStarted += StartedStoringDocument;
                    events.OnPageStored += (name, page) => { StoringStats.TotalPages++; StoredPage(name, page); };
                    events.OnDocumentStored += name => StoringStats.TotalDocumentsStored++;
                    // An error event marks this store failed while letting Store run on, and its
                    // message goes to the output viewer.
                    events.OnError += (name, message, code) => { failed = true; StoringStats.RecordError(); WriteOutput(message); };
                }
                IStorageItem storage = document;
                // A document with no XML file is registered with the storage manager before it is
                // saved.
                if (string.IsNullOrEmpty(storage.XmlFile))
                    this.storageManager.AddDocument(storage);
                storage.Save();
                // Store is given the path of the XML file just saved; the events above fire while
                // it runs.
                output.Store(storage.XmlFile);
                output.ClearCache();
                if (failed)
                    StoringStats.TotalFailedDocuments++;
                return !failed;
            }
            catch (Exception ex)
            {
                StoringStats.TotalFailedDocuments++;
                BaseProject.ShowErrorMessage(ex);
                return false;
            }
            finally
            {
                // The flag is cleared on every exit, failures included.
                IsStoring = false;
            }
        }

        private void RemoveStoredDocument(Document document)
        {
            ((IStorageItem)document).Delete();
            Folder folder = document.Parent as Folder;
            BPManager.Instance.ItemProcessor.DeleteItem(document);
            // Removing a folder's last document drops the folder from its repository and the view,
            // and an emptied repository is removed from the view only.
            if (folder != null)
            {
                folder.Remove(document);
                Repository repository = folder.Parent as Repository;
                if (folder.Count == 0 && repository != null)
                {
                    BPManager.Instance.ItemProcessor.DeleteItem(folder);
                    repository.Remove(folder);
                    if (repository.Count == 0)
                        BPManager.Instance.ItemProcessor.DeleteItem(repository);
                }
            }
            // Clearing it turns CanResume off, so no scan goes on into a stored document.
            if (this.currentScanDocument == document)
                CurrentScanDocument = null;
        }

        public virtual void StartedStoringDocument(string documentName, int totalPageCount)
        {
            WriteOutput(string.Format(Properties.Resources.StoringDocument, documentName, totalPageCount));
        }

        public virtual void StoredPage(string documentName, int pageNumber)
        {
        }

        private static void WriteOutput(string text)
        {
            // Text is dropped when there is no output viewer.
            if (BPManager.Instance.OutputViewer != null)
                BPManager.Instance.OutputViewer.Write(text);
        }
        #endregion
    }
}
