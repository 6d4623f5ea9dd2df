using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.Scanning.Logging;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Obnevio.RepositoryAccess;
using Resources = Obnevio.BatchProcessor.Resources;

namespace Obnevio.BatchProcessor.Runtime
{
    /// <summary>
    /// Implementation of a scanning session processor.
    /// </summary>
    internal class ScanSessionProcessor : SessionProcessor
    {
        /// <summary>
        /// A shared item addition options object to reduce allocations.
        /// </summary>
        private static AddItemOptions options = new AddItemOptions();

        /// <summary>
        /// Holds documents to sent immediately if enabled.
        /// </summary>
        private Queue<CompleteDocumentData> immediateDocuments = new Queue<CompleteDocumentData>();

        /// <summary>
        /// The storing dialog.
        /// </summary>
        private IUpdateStorageDialog storingDialog;
        /// <summary>
        /// Count of number of front side pages scanned.
        /// </summary>
        private int frontSidePageCount;
        /// <summary>
        /// Count of number of back side pages scanned.
        /// </summary>
        private int backSidePageCount;
        /// <summary>
        /// The number of documents scanned.
        /// </summary>
        private int currentDocumentCount;
        /// <summary>
        /// True if a thread pool to send documents is running.
        /// </summary>
        private bool sendDocsImmediatelyThread;

        /// <summary>
        /// Initializes the ScanSessionProcessor. 
        /// </summary>
        internal ScanSessionProcessor()
        {
            // The storage and sample image directories both point at the scan engine directory
            // from the settings.
            StorageManager.StorageDirectory = ScanSettings.Current.ScanEngineDirectory;
            Obnevio.BatchProcessor.ComponentModel.SampleImages.SampleImageDirectory = ScanSettings.Current.ScanEngineDirectory;
        }

        #region Protected and Internal Methods and Props

        protected internal virtual bool SingleDocumentMode
        {
            get
            {
                return ((ScanningApplication)BPApplication.Instance).ApplicationType == ScanningApplicationType.Basic ||
                    ScanSettings.Current.ScanningIntoDocument;
            }
        }

        #endregion

        #region Overridden methods

        protected override ISessionItem StartupItem => BPManager.Instance.FindDocumentClass().DocumentProperties;

        /// <summary>
        /// This method is used for document recognition and not implemented 
        /// in Batch Scanning.
        /// </summary>
        /// <param name="pageXml"></param>
        public override void ProcessUnidentifiedPage(string pageXml)
        {
        }	

        /// <summary>
        /// Store docs and pages in the Obnevio Repository.
        /// </summary>
        /// <param name="item">The item to commit to the Obnevio Repository.</param>
        /// <returns>True if items were stored.</returns>
        protected override bool OnStoreItem(IRevisionItem item)
        {
            BPManager.Instance.StatusBar.StopStatusEvent();

            int totalItemCount = 0;
            switch (item.ItemType)
            {
                case SessionItemType.DocumentRevision:
                    totalItemCount = ((DocumentRevision)item).GetTotalCount(SessionItemType.Document);
                    break;
                case SessionItemType.Repository:
                    totalItemCount = ((Repository)item).GetTotalCount(SessionItemType.Document);
                    break;
                case SessionItemType.Folder:
                    totalItemCount = ((Folder)item).GetTotalCount(SessionItemType.Document);
                    break;
                case SessionItemType.Document:
                    totalItemCount = 1;
                    break;
            }

            // One document gets the single-document progress dialog; any other count, including
            // zero from an unhandled item type, gets the multiple-document dialog sized by that
            // count.
            if (totalItemCount == 1)
            {
                DocumentProgressDialog documentDialog = new DocumentProgressDialog();
                documentDialog.RightToLeftLayout = true;
                documentDialog.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
                this.storingDialog = documentDialog;
            }
            else
            {
                MultipleDocumentProgressDialog multipleDialog = new MultipleDocumentProgressDialog(totalItemCount);
                multipleDialog.RightToLeftLayout = true;
                multipleDialog.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
                this.storingDialog = multipleDialog;
            }
            // The dialog can be closed by the user; the handler clears the field so the progress
            // callbacks and the finally block skip a closed dialog.
            this.storingDialog.ClosingStorageDialog += new EventHandler(storingDialog_ClosingStorageDialog);

            // The main form is disabled while storing so it cannot take focus from the progress
            // dialog.
            this.DisableMainForm();

            bool success;

            // The finally block always restores the main form and writes the summary, even when
            // storing throws.
            try
            {
                success = base.OnStoreItem(item);
            }
            finally
            {
                if (this.storingDialog != null)
                {
                    this.storingDialog.CloseStorageDialog();
                    this.storingDialog = null;
                }

                this.EnableMainForm();

                this.ReportStorageSummary();
            }

            // Close the application after items have been stored if requested on the command line
            if (success && ScanSettings.Current.CommandLine.CloseOnStore && BPManager.Instance.CurrentSession.DocumentManager.Count == 0)
            {
                BaseProject.CommandManager["File.Exit"].Click(null);
            }

            return success;
        }

        /// <summary>
        /// Puts storage statistics summary in the output view.
        /// </summary>
        private void ReportStorageSummary()
        {
            if (this.StoringStats != null && this.StoringStats.IsActive)
            {
                this.StoringStats.Stop();
            }

            IOutputView outputView = BPManager.Instance.OutputViewer;
            if (outputView != null && this.StoringStats != null)
            {
                outputView.Write(Environment.NewLine);
                outputView.Write(Resources.StorageSummary);
                outputView.Write(string.Format(CultureInfo.CurrentCulture, Resources.PagesStoredSummary, this.StoringStats.TotalPages));
                outputView.Write(string.Format(CultureInfo.CurrentCulture, Resources.DocumentsStoredSummary, this.StoringStats.TotalDocumentsStored));
                outputView.Write(string.Format(CultureInfo.CurrentCulture, Resources.DocumentsNotStoredSummary, this.StoringStats.TotalFailedDocuments));
                outputView.Write(string.Format(CultureInfo.CurrentCulture, Resources.StorageErrorsSummary, this.StoringStats.ErrorCount));
            }
        }

        /// <summary>
        /// If the storing dialog needs to be closed (f.e. user closed it with X),
        /// then we need to catch the close event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void storingDialog_ClosingStorageDialog(object sender, EventArgs e)
        {
            if (storingDialog != null)
            {
                storingDialog.ClosingStorageDialog -= new EventHandler(storingDialog_ClosingStorageDialog);
                storingDialog = null;
            }
        }

        /// <summary>
        /// Starts the storing displays for document.
        /// </summary>
        /// <param name="documentName">The document name.</param>
        /// <param name="totalPageCount">The total page count.</param>
        public override void StartedStoringDocument(string documentName, int totalPageCount)
        {
            base.StartedStoringDocument(documentName, totalPageCount);
            if (this.storingDialog != null)
            {
                this.storingDialog.IncrementDocumentProgress(documentName, totalPageCount);
            }
        }

        /// <summary>
        /// Updates the storing progress for page.
        /// </summary>
        /// <param name="documentName">The document name.</param>
        /// <param name="pageNumber">The page number.</param>
        public override void StoredPage(string documentName, int pageNumber)
        {
            base.StoredPage(documentName, pageNumber);
            if (this.storingDialog != null)
            {
                this.storingDialog.IncrementPageProgress();
            }
        }

        /// <summary>
        /// Sets up the application for scanning by checking culture and 
        /// processing any custom commands.
        /// </summary>
        public override void OnProcessingStarted()
        {
            CheckCulture();
            base.OnProcessingStarted();
        }

        /// <summary>
        /// Called when processing stops, notifies the appropriate components 
        /// that processing has finished and does clean up on the callback writer.
        /// </summary>
        public override void OnProcessingStopped()
        {
            CheckCulture();

            if (IsDoubleSidedScanning)
            {
                // Equal front and back counts mean every sheet has both sides, so the double-sided
                // pass is finished and the counters are reset. A mismatch asks the operator
                // whether to continue, finish, or start the back-side pass.
                if (backSidePageCount == frontSidePageCount)
                {
                    ResetDoubleSidedScanning();
                    FlushDoubleSidedDocuments(false);
                    base.OnProcessingStopped();
                }
                else
                {
                    // Front and back page count are different, show the double sided scanning dialog.
                    DoubleSidedDialog dialog = new DoubleSidedDialog();
                    if (!IsScanningReverse)
                    {
                        dialog.Complete = true;
                        dialog.SetMode(DoubleSidedDialog.Mode.Front, frontSidePageCount);
                    }
                    else
                    {
                        dialog.Complete = true;
                        // In the back-side pass the dialog is given the number of back pages still
                        // missing, for example 10 front and 6 back pages gives 4.
                        dialog.SetMode(DoubleSidedDialog.Mode.Back, frontSidePageCount - backSidePageCount);
                    }

                    dialog.RightToLeftLayout = true;
                    dialog.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        if (dialog.Continue)
                        {
                            ResumeScanning();
                        }
                        else if (dialog.Complete && IsScanningReverse)
                        {
                            ResetDoubleSidedScanning();
                            FlushDoubleSidedDocuments(dialog.DeleteBlankPages);
                            base.OnProcessingStopped();
                        }
                        else
                        {
                            // Choosing neither continue nor complete while scanning fronts starts
                            // the reverse pass; ScanReverseAtEnd records whether the back pages
                            // arrive in reverse order.
                            IsScanningReverse = true;
                            ScanReverseAtEnd = dialog.ReversePages;
                            base.StartProcessing();
                        }
                    }
                }
            }
            else
            {
                base.OnProcessingStopped();
            }
        }

        /// <summary>
        /// Disable the main form because otherwise it will get reactivated and
        /// take focus away from the storing dialog
        /// </summary>
        private void DisableMainForm()
        {
            BPManager.Instance.MainForm.Cursor = Cursors.WaitCursor;
            BPManager.Instance.MainForm.ToolStripContainer.ContentPanel.Enabled = false;
        }

        /// <summary>
        /// Enable the main form
        /// </summary>
        private void EnableMainForm()
        {
            BPManager.Instance.MainForm.Cursor = Cursors.Default;
            BPManager.Instance.MainForm.ToolStripContainer.ContentPanel.Enabled = true;
            // make sure we have the focus back
            BPManager.Instance.MainForm.Activate();
            // Without a window manager, Activate gives it to no control once the progress dialog that had it has closed.
            BPManager.Instance.MainForm.Focus();
        }

        /// <summary>
        /// Stop scanning.
        /// </summary>
        public override void StopProcessing()
        {
            base.CancelProcessing();
        }

        private void ResetDoubleSidedScanning()
        {
            IsScanningReverse = false;
            frontSidePageCount = 0;
            backSidePageCount = 0;
        }

        /// <summary>
        /// Loads the scanner toolbar by reloading the settings and then render the 
        /// toolbar buttons.
        /// </summary>
        protected override void LoadScannerToolbar()
        {
            base.LoadScannerToolbar();

            if (this.EngineToolbar == null)
            {
                return;
            }

            // Load the toolbar settings
            string toolbarId = this.EngineToolbar.Id;
            string toolbarSettings = ScanSettings.Current.GetToolbarSettings(toolbarId);
            LfToolbar toolbar = BPManager.Instance.Toolbars[toolbarId];
            if (!string.IsNullOrEmpty(toolbarSettings))
            {
                using (StringReader reader = new StringReader(toolbarSettings))
                {
                    using (XmlTextReader xmlReader = new XmlTextReader(reader))
                    {
                        xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                        // Skips the XML declaration and other nodes so the reader sits on the root
                        // element before its attributes are read.
                        while (xmlReader.NodeType != XmlNodeType.Element)
                        {
                            xmlReader.Read();
                        }

                        // should be visible?
                        bool visible;
                        if (bool.TryParse(xmlReader.GetAttribute("Visible"), out visible))
                        {
                            toolbar.Visible = visible;
                        }

                        // add buttons
                        try
                        {
                            // Toolbar button settings are read only when the root is a Toolbar
                            // element; any read error is shown as a message and the remaining
                            // settings are kept.
                            if (xmlReader.Name == "Toolbar")
                            {
                                xmlReader.Read();
                                toolbar.LoadSettings(xmlReader);
                                xmlReader.ReadEndElement();
                            }
                        }
                        catch (Exception ex)
                        {
                            BaseProject.ShowErrorMessage(ex, true);
                        }
                    }
                }
            }
            // Sync the look settings
            else if (!(toolbar is BPToolbar) || ((BPToolbar)toolbar).FollowAppToolbarSettings)
            {
                toolbar.LargeIcon = ScanSettings.Current.LargeIcons;
                toolbar.ShowText = ScanSettings.Current.ShowText;
            }
            ScanSettings.Current.SetToolbarsToLocations();

            // Update the toolbar View menu
            LfMenu toolbarMenu = BaseProject.MenuSystem.GetMainMenu("MainMenu").Menus[2].Items[0].Menu;
            if (toolbarMenu != null)
            {
                toolbarMenu.Items.Clear();
                foreach (string frameToolbarId in BaseProject.ToolbarSystem.GetFrameToolbarIDs())
                {
                    toolbarMenu.Items.Add("View.Toolbar." + frameToolbarId);
                }
            }
        }

        protected override void OnAfterEngineChanged()
        {
            base.OnAfterEngineChanged();

            string titleText = LfApiProvider.InfoProvider.RepositoryName;
            if (BPManager.Instance.CurrentSession.EngineManager.CurrentEngine != null)
            {
                BPManager.Instance.CurrentSession.EngineManager.CurrentEngine.ScanDirectory = ScanSettings.Current.ScanEngineDirectory;
                // The title is formatted twice: repository name plus engine name when an engine
                // exists, then that text plus the application name.
                titleText = string.Format(Resources.MainFormTitleText, titleText, BPManager.Instance.CurrentSession.EngineManager.CurrentEngine.Name);
            }

            titleText = string.Format(Resources.MainFormTitleText, titleText, BPManager.Application.AppInfo.ApplicationName);

            BPManager.Instance.MainForm.Text = titleText;
        }

        protected override DocumentClass ParseDocumentClass(string documentXml)
        {
            return ScanSession.CurrentDocumentClass;
        }

        /// <summary>
        /// Resumes processing.
        /// </summary>
        public override void StartProcessing()
        {
            currentDocumentCount = 0;

            // With send immediately the form stays disabled until the background sender finishes
            // and re-enables it.
            if (ScanSession.CurrentSession.SendImmediately)
            {
                // Disable the UI so the user can't manipulate anything while
                // scanning.
                DisableMainForm();
            }

            // set whether or not we are using jpeg compression
            EngineProxy engineProxy = BPManager.Instance.CurrentSession.EngineManager.CurrentEngine;
            if (engineProxy != null)
            {
                try
                {
                    // Failures to set JPEG compression on the engine are ignored so scanning still
                    // starts.
                    engineProxy.UseJPEGCompression = ScanSettings.Current.UseJPEGCompression;
                }
                catch (System.Exception) { }
            }

            // In single document mode with an open document, scanning resumes into it instead of
            // starting a new one.
            if (SingleDocumentMode && CurrentScanDocument != null)
            {
                ResumeScanning();
            }
            else
            {
                base.StartProcessing();
            }
        }

        /// <summary>
        /// Create a document.
        /// </summary>
        public override Document CreateDocument(string documentXml)
        {
            CheckCulture();
            currentDocumentCount++;

            // Create a Obnevio document.  
            Document document = null;

            // The new document is selected when none is current or the session holds no documents;
            // on the first document of a run the SelectOnFirstScan setting can also turn selection
            // on.
            bool select = CurrentScanDocument == null ||
                BPManager.Instance.CurrentSession.DocumentManager.Count == 0;
            if (currentDocumentCount == 1)
            {
                select |= ScanSettings.Current.GetUISetting(ScanningUISettings.SelectOnFirstScan);
            }

            // Use the current scan document if we are scanning single document mode.
            if (SingleDocumentMode)
            {
                document = CurrentScanDocument;
            }

            string folderPath;

            // Create a new document if we are not doing the single document mode or the
            // current scan document is null (can happen during spawn).
            if (document == null)
            {
                document = base.CreateDocument(documentXml);

                using (StringReader reader = new StringReader(documentXml))
                {
                    SetDocumentProperties(ScanSession.CurrentDocumentClass, document, reader, false, out folderPath);
                }
            }
            else
            {
                // Return the existing document.
                return document;
            }

            // Documents sent immediately are not shown in the UI; their folder path is kept so
            // they can be added later if sending fails.
            if (!ScanSession.CurrentSession.SendImmediately)
            {
                // Add to the folder in the appropriate location then fixup the UI if this
                // is a new document, otherwise just update the UI.
                AddDocumentToUi(document, folderPath, select);
            }
            else
            {
                document.SendImmediatelyFolderPath = folderPath;
            }

            CurrentScanDocument = document;
            return document;
        }

        #endregion

        #region BPApi public methods

        /// <summary>
        /// Add a document to the UI to the specified folder.
        /// </summary>
        /// <param name="document">The document to add.</param>
        /// <param name="folderPath">The path of the folder in which to add the document.</param>
        /// <param name="select">True to select the created object.</param>
        private static void AddDocumentToUi(Document document, string folderPath, bool select)
        {
            AddDocumentToUi(document, folderPath, select, true);
        }

        /// <summary>
        /// Adds the document to the ui.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="select">if set to <c>true</c> [select].</param>
        /// <param name="checkNameUniqueness">True if this method should check for name duplicates.</param>
        private static void AddDocumentToUi(Document document, string folderPath, bool select, bool checkNameUniqueness)
        {
            ScanSession session = ScanSession.CurrentSession;
            DocumentRevision revision = BPManager.Instance.CurrentSession.DocumentManager;
            // Folder paths are kept rooted with a leading backslash, so "Inbox" and "\Inbox" name
            // the same folder.
            if (folderPath != null && !folderPath.StartsWith(@"\"))
            {
                folderPath = @"\" + folderPath;
            }

            string repositoryName = ScanSession.CurrentDocumentClass.ConnectionInfo.Repository;
            Repository repository = revision.GetRepository(repositoryName);
            // The repository and folder nodes are created on first use, so a document can be filed
            // into a folder that does not exist yet.
            if (null == repository)
            {
                repository = new Repository();
                repository.Name = repositoryName;

                AddItemOptions options = new AddItemOptions();
                options.SuggestedIndex = -1;
                options.SelectAfterAdd = false;
                BPManager.Instance.ItemProcessor.AddItem(revision, repository, options);
                BPManager.Instance.CurrentSession.DocumentManager.Add(repository);
            }

            Folder folder = repository.GetFolder(folderPath);
            if (null == folder)
            {
                folder = new ScanningFolder();
                folder.Name = folderPath;

                AddItemOptions options = new AddItemOptions();
                options.SuggestedIndex = -1;
                options.SelectAfterAdd = false;
                BPManager.Instance.ItemProcessor.AddItem(repository, folder, options);
                repository.Add(folder);
            }

            if (checkNameUniqueness)
            {
                // Generate a unique name if there are duplicates
                string documentName = document.Name;

                // Names containing a token are skipped because they are not final yet. Otherwise a
                // counter is appended until the name is free, for example "Scan", then the format
                // with 1, then with 2.
                if (ScanSettings.Current.GetUISetting(ScanningUISettings.UniqueName)
                    && !DesignUtils.HasToken(documentName))
                {
                    int duplicateCount = 0;
                    IDictionary<string, bool> hash = folder.GenerateDocumentNameMap();
                    bool generatedName = false;
                    while (hash.ContainsKey(documentName))
                    {
                        documentName = string.Format(CultureInfo.CurrentCulture, Resources.DupeDocumentNameFormat,
                            document.Name, ++duplicateCount);
                        generatedName = true;
                    }

                    if (generatedName)
                    {
                        document.Name = documentName;
                        document.MarkModified();
                    }
                }
            }
            // validate document before it is added to the UI
            options.SelectAfterAdd = select;
            options.SuggestedIndex = -1;
            // The document is validated before it is added so the UI shows its validation state.
            document.Validate();
            BPManager.Instance.ItemProcessor.AddItem(folder, document, options);
            folder.Add(document);

            // The revision tree is shown automatically only for the first document scanned.
            if ((ScanSettings.Current.UISettings & ScanningUISettings.AutoShowRevision) == ScanningUISettings.AutoShowRevision
                && BPManager.Instance.SessionProcessor.ScanningStats != null
                && BPManager.Instance.SessionProcessor.ScanningStats.TotalDocs == 1)
            {
                // Note: Must use begininvoke here as the revision window seems to be showing twice! (showing, hiding and showing again after it's fully loaded) - weird stuff
                BPManager.Instance.MainForm.BeginInvoke(new VoidDelegate(ShowRevisionTree));
            }
        }

        /// <summary>
        /// Shows the session tree.
        /// </summary>
        private static void ShowRevisionTree()
        {
            if (BPManager.Instance.SessionTreeViewer == null)
            {
                return;
            }
            if (!BPManager.Instance.MainForm.IsActive(BPManager.Instance.SessionTreeViewer))
            {
                BPManager.Instance.MainForm.Activate(BPManager.Instance.SessionTreeViewer);
                if (BPManager.Instance.SessionTreeViewer.ToggleState == TreeToggleState.AutoHide)
                {
                    BPManager.Instance.SessionTreeViewer.ToggleState = TreeToggleState.Pinned;
                }
            }
        }

        /// <summary>
        /// Called when a document is completed.
        /// </summary>
        public override void CompleteDocument(string documentXml)
        {
            // We need to create an entirely new document and
            // add it to the ones scanned.
            if (IsDoubleSidedScanning)
            {
                string folderPath;
                Document document = base.CreateDocument(documentXml);
                using (StringReader reader = new StringReader(documentXml))
                {
                    SetDocumentProperties(ScanSession.CurrentDocumentClass, document, reader, true, out folderPath);
                }
                if (!ScanSession.CurrentSession.SendImmediately)
                {
                    AddDocumentToUi(document, folderPath, false);
                }
                else
                {
                    document.SendImmediatelyFolderPath = folderPath;
                }
                CurrentScanDocument = document;
                ProcessingResults.LogDocumentCreation(document);
            }
            else
            {
                string documentName = null;

                // documentName is always null here, so the folder-renaming branch below is not
                // entered.
                Document doc = GetCurrentDocument();

                Folder folder = doc.Parent as Folder;
                if (folder != null && !string.IsNullOrEmpty(documentName) &&
                    string.Compare(folder.Name, documentName) != 0)
                {
                    Repository repository = folder.Parent as Repository;
                    if (repository != null)
                    {
                        if (repository.HasFolder(documentName))
                        {
                            repository.GetFolder(documentName).Add(doc);
                            folder.Remove(doc);
                            if (folder.Count == 0)
                            {
                                BPManager.Instance.ItemProcessor.DeleteItem(folder);
                                repository.Remove(folder);
                            }
                        }
                        else
                        {
                            folder.Name = documentName;
                            BPManager.Instance.ItemProcessor.UpdateItem(folder);
                        }
                    }
                }
            }

            bool sendImmediately = ScanSession.CurrentSession.SendImmediately;
            CompleteDocumentData data = new CompleteDocumentData();
            data.document = GetCurrentDocument();
            data.documentXml = documentXml;
            data.isResuming = this.IsResumeScanning;
            if (sendImmediately)
            {
                SendDocumentImmediately(data);
            }
            else
            {
                InternalCompleteDocument(data);
            }
        }

        /// <summary>
        /// Send the document immediately to Obnevio.
        /// </summary>
        /// <param name="data">The necessary information to send the document to the repository.</param>
        private void SendDocumentImmediately(CompleteDocumentData data)
        {
            // The queue is shared with the background sender, so every access to it takes this
            // lock.
            lock (immediateDocuments)
            {
                immediateDocuments.Enqueue(data);
            }
            if (!sendDocsImmediatelyThread)
            {
                // QueueUserWorkItem returns true once the work item is queued, so this flag holds
                // until the worker clears it at its end; documents enqueued meanwhile are drained
                // by the running worker instead of starting a second one.
                sendDocsImmediatelyThread = ThreadPool.QueueUserWorkItem(new WaitCallback(SendDocumentsThread));
            }
        }

        #endregion

        #region Servicing Methods

        #region Send immediately

        /// <summary>
        /// Done sending docs.
        /// </summary>
        /// <param name="ar">The async result.</param>
        private void DoneSendingDocument(IAsyncResult ar)
        {
            SendDocumentDelegate command = (SendDocumentDelegate)((AsyncResult)ar).AsyncDelegate;
            command.EndInvoke(ar);
        }

        /// <summary>
        /// Send the document in a background queue in order to send the document immediately.
        /// We create a thread for each document and reuse them if available.
        /// </summary>
        private void SendDocumentsThread(object state)
        {
            int count = 0;
            SendThreadManager threadManager = new SendThreadManager();

            SendDocumentDelegate completeDocumentDelegate = new SendDocumentDelegate(this.InternalCompleteDocument);
            CheckCulture();

            // Can't reentrantly access the web connection so use only one thread if using web connection mode
            if (ScanSettings.Current.CommandLine.ConnectionMode == ConnectionMode.Web)
            {
                // With a web connection only one document may be sent at a time, because that
                // connection cannot be used reentrantly.
                threadManager.MaxThreadCount = 1;
            }

            // The loop runs while documents are queued, while scanning is still producing
            // documents, or while a send thread is busy, so late documents from an ongoing scan
            // are still picked up. When nothing can be dispatched it pumps events and polls again.
            while ((count = GetQueuedDocumentCount()) > 0 || this.IsProcessing || threadManager.IsBusy)
            {
                if (count > 0 && threadManager.HasThreadsAvailable)
                {
                    CompleteDocumentData data = null;
                    lock (this.immediateDocuments)
                    {
                        // Dequeue happens under the same lock as Enqueue; count was read earlier,
                        // but only this loop removes items, so the queue is not empty here.
                        data = this.immediateDocuments.Dequeue();
                    }
                    if (null != data)
                    {
                        threadManager.SendDocument(data, completeDocumentDelegate);
                    }
                }
                else
                {
                    BaseProject.DoEvents();
                    continue;
                }
            }
            // All documents are sent so reenable the main form and report the storage summary
            // BeginInvoke is used to execute the logic on the main form thread
            BPManager.Instance.MainForm.BeginInvoke(new VoidDelegate(EnableMainForm));
            ReportStorageSummary();
            // Cleared last so a new worker is started by the next queued document only after this
            // one has finished reporting.
            sendDocsImmediatelyThread = false;
        }

        /// <summary>
        /// Returns the number of docs that still need to be sent.
        /// </summary>
        /// <returns>The queued document count.</returns>
        private int GetQueuedDocumentCount()
        {
            int count = 0;
            lock (immediateDocuments)
            {
                count = immediateDocuments.Count;
            }
            return count;
        }

        #endregion

        /// <summary>
        /// Loads and attaches previously saved documents which have not been stored
        /// back into the repository (i.e. not submitted by the operator before the
        /// scanning application was exited.  Processing results from each previously
        /// scanned page of the document are examined for a second time in this method.
        /// </summary>
        public override void LoadRecoveredDocuments()
        {
            if (StorageManager != null)
            {
                string[] recoverableDocuments = StorageManager.GetRecoverableDocumentFiles();
                if (recoverableDocuments != null && recoverableDocuments.Length > 0)
                {
                    //load in each document and iterate over processing results
                    for (int i = 0; i < recoverableDocuments.Length; i++)
                    {
                        Document document = ScanSession.CurrentDocumentClass.CreateDocument();

                        string filename = recoverableDocuments[i];
                        ((IStorageItem)document).XmlFile = filename;
                        ((IStorageItem)document).Id = StorageManager.GetDocumentIdFromFilename(filename);

                        string folderPath;
                        using (StreamReader reader = new StreamReader(filename))
                        {
                            SetDocumentProperties(ScanSession.CurrentDocumentClass, document, reader, true, out folderPath);
                        }
                        // Recovered documents keep their stored names, so the duplicate-name check
                        // is skipped.
                        AddDocumentToUi(document, folderPath, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the document properties.
        /// </summary>
        /// <param name="documentClass">The document class.</param>
        /// <param name="document">The document.</param>
        /// <param name="documentXml">The document metadata.</param>
        /// <param name="readPages">If true, pages are also parsed and loaded in memory.</param>
        /// <param name="folderPath">Where the folder path will be stored.</param>
        protected override void SetDocumentProperties(DocumentClass documentClass, Document document,
            TextReader documentXml, bool readPages, out string folderPath)
        {
            // Set the template key.
            ScanningDocumentProperties scanProps = documentClass.DocumentProperties as ScanningDocumentProperties;

            document.Volume = scanProps.Volume;
            // The template is cloned so edits on one document do not change the document class
            // template.
            document.Fields.Template = scanProps.Template.Clone();
            document.Tags.Definitions = scanProps.Tags.Definitions;

            base.SetDocumentProperties(documentClass, document, documentXml, readPages, out folderPath);
            
            // The folder path from the document XML wins; the template's folder path is used only
            // when the XML gives none.
            if (string.IsNullOrEmpty(folderPath))
            {
                folderPath = scanProps.FolderPath;
            }

            // Set the field values to the new template's field values.
            if (document.Fields.FieldValueStore.FieldCount == 0 && scanProps.Fields.FieldValueStore.FieldCount > 0)
            {
                document.Fields.FieldValueStore.Assign(scanProps.Fields.FieldValueStore);
            }
            // Set the tag values to the new template's tag values.
            if (document.Tags.TagValueStore.TagCount == 0 && scanProps.Tags.TagValueStore.TagCount > 0)
            {
                document.Tags.TagValueStore.Assign(scanProps.Tags.TagValueStore);
            }
        }

        /// <summary>
        /// Called when start processing has just begun and tokens are being resolved. 
        /// Adds tokens that are specific to Scanning.
        /// </summary>
        protected override void OnBeforeResolveTokens(BPTokenResolver tokenResolver)
        {
            try
            {
                // One timestamp feeds the date, date-time and time tokens so they agree; a failure
                // here is logged and token resolution still continues.
                System.DateTime now = System.DateTime.Now;
                tokenResolver.AddToken(Resources.DateToken,
                    LfCalendar.CurrentLfCalendar.GetDateAsString(now));
                tokenResolver.AddToken(Resources.DateTimeToken,
                    LfCalendar.CurrentLfCalendar.GetDateTimeAsString(now));
                tokenResolver.AddToken(Resources.TimeToken,
                    LfCalendar.CurrentLfCalendar.GetTimeAsString(now));
                tokenResolver.AddToken("computername", Environment.MachineName);
            }
            catch (Exception ex)
            {
                ScanningLogger.Current.HandleError(ex);
            }
            base.OnBeforeResolveTokens(tokenResolver);
        }

        /// <summary>
        /// Internal delegate that gets invoked on another thread in order to ensure that the calling ui thread
        /// does not become bogged down with networking or other time-intensive work.
        /// </summary>
        /// <param name="state">The state.</param>
        private void InternalCompleteDocument(object state)
        {
            CheckCulture();
            CompleteDocumentData data = (CompleteDocumentData)state;
            string documentXml = data.documentXml;
            Document document = data.document;

            bool sendImmediately = BPManager.Instance.CurrentSession.SendImmediately;
            // The last argument is true only when documents are not sent immediately, so the
            // storage manager keeps the document for later storing in that case.
            this.StorageManager.CompleteDocument(((IStorageItem)document).Id, documentXml, !sendImmediately);
            if (document == BPManager.Instance.CurrentItem)
            {
                BPManager.Instance.ItemProcessor.UpdateItem(document);
            }

            if (document != null && sendImmediately)
            {
                bool success = false;
                List<string> messages = new List<string>();
                document.Validate(messages);
                // Only a valid document is sent; validation messages of an invalid one go to the
                // output view and count as one storage error.
                if (document.IsValid)
                {
                    success = this.OnStoreImmediately(document);
                }
                else
                {
                    // have to create a new collection because of covariance issues
                    List<OutputMessage> outputMessages = new List<OutputMessage>();
                    foreach (string message in messages)
                    {
                        OutputMessage outputMessage = new OutputMessage(message, OutputMessageType.Error, -1,
                            document);
                        outputMessages.Add(outputMessage);
                    }
                    ((IOutputMessageView)BPManager.Instance.OutputViewer).AddMessages(outputMessages);
                    this.StoringStats.RecordError();
                }

                // A document sent successfully has its local storage item deleted; a failed or
                // invalid one is put back into the UI so it can be stored by hand, unless scanning
                // was resuming into a document that is already shown.
                if (success)
                {
                    // Delete the document if the cab was sent.  
                    ((IStorageItem)document).Delete();
                }
                else if (!data.isResuming)
                {
                    // UI may not exist at this point because it could be invoked
                    // on another thread
                    AddDocumentToUi(document, document.SendImmediatelyFolderPath, false);
                }
            }
        }

        /// <summary>
        /// Scans the pages, called during both normal scan processing and
        /// double sided scanning and single document mode since pages can belong
        /// to different documents.
        /// </summary>
        /// <param name="pageXml">The page metadata.</param>
        public override void ProcessScannedPage(string pageXml)
        {
            CheckCulture();
            bool displayImageWhileProcessing = ScanSettings.Current.GetUISetting(ScanningUISettings.DisplayWhileProcessing);
            if (!IsDoubleSidedScanning)
            {
                Document document = GetCurrentDocument();
                Page page = CreatePage(document, pageXml);
                if (page != null)
                {
                    // Update the view
                    if (document == BPManager.Instance.CurrentItem)
                    {
                        // The new page is selected when the viewer shows no page of this document,
                        // or always when images are displayed while processing.
                        if ((BPManager.Instance.CurrentPage == null
                            || !document.Contains(BPManager.Instance.CurrentPage))
                            || displayImageWhileProcessing)
                        {
                            BPManager.Instance.ItemProcessor.SelectItem(page);
                            if (BPManager.Instance.ImageViewer != null)
                            {
                                BPManager.Instance.ImageViewer.EnsureImageVisible();
                            }
                        }
                        if (BPManager.Instance.ThumbnailViewer != null)
                        {
                            BPManager.Instance.ThumbnailViewer.AddPage(page);
                        }
                    }
                    if (BPManager.Instance.ImageViewer != null)
                    {
                        if (displayImageWhileProcessing)
                        {
                            BPManager.Instance.ImageViewer.CurrentImageFile = page.ImageFile;
                            if (BPManager.Instance.TextViewer != null)
                            {
                                BPManager.Instance.TextViewer.CurrentTextFile = page.TextFile;
                            }
                        }
                    }
                }
            }
            else
            {
                // In double-sided mode pages are created without a document; they are grouped into
                // documents later when the double-sided documents are flushed.
                Page page = CreatePage(null, pageXml);
                if (page != null)
                {
                    // Update the view
                    if (BPManager.Instance.CurrentPage == null || displayImageWhileProcessing)
                    {
                        BPManager.Instance.ItemProcessor.SelectItem(page);
                        if (BPManager.Instance.ImageViewer != null)
                        {
                            BPManager.Instance.ImageViewer.EnsureImageVisible();
                        }
                    }
                    if (BPManager.Instance.ThumbnailViewer != null)
                    {
                        BPManager.Instance.ThumbnailViewer.AddPage(page);
                    }
                    if (displayImageWhileProcessing && BPManager.Instance.ImageViewer != null)
                    {
                        BPManager.Instance.ImageViewer.CurrentImageFile = page.ImageFile;
                        if (BPManager.Instance.TextViewer != null)
                        {
                            BPManager.Instance.TextViewer.CurrentTextFile = page.TextFile;
                        }
                    }
                }

                // These counters are compared when processing stops to decide whether front and
                // back passes match.
                if (IsScanningReverse)
                {
                    backSidePageCount++;
                }
                else
                {
                    frontSidePageCount++;
                }
            }
        }

        /// <summary>
        /// Ensures that the TIF viewer is displaying the image pane.
        /// </summary>
        public static void EnsureImageVisible()
        {
            DisplayControl displayControl = BPManager.Instance.ImageViewer as DisplayControl;
            if (displayControl != null && displayControl.DisplayStyle == ImageTextDisplayStyle.Image)
            {
                // show both image and text
                displayControl.DisplayStyle = ImageTextDisplayStyle.ImageBeforeText;
            }
        }

        /// <summary>
        /// Scans a document page to be inserted in the Batch Scanning UI.  If no document
        /// is provided to insert into the page is returned but not inserted.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <returns>The page specified or null if it doesn't exist.</returns>
        public virtual Page ScanInsertPage(int pageNumber)
        {
            return null;
        }

        /// <summary>
        /// Test processes enabled for an image.
        /// </summary>
        /// <param name="testProcesses">The processes to test.</param>
        /// <param name="imageFile">The image file.</param>
        public virtual void TestProcesses(ProcessList testProcesses, string imageFile)
        {

            // A missing or empty image file ends the test with no processes run.
            if (string.IsNullOrEmpty(imageFile) || !File.Exists(imageFile))
            {
                return;
            }
            FileInfo info = new FileInfo(imageFile);
            if (info.Length == 0)
            {
                return;
            }

            StringWriter stringWriter = new StringWriter();

            using (XmlWriter writer = XmlWriter.Create(stringWriter))
            {
                if (testProcesses.Count > 0)
                {
                    bool hasOcrTextExtraction = false;
                    // we have at least one enabled
                    List<ProcessProxy> tempProcesses = new List<ProcessProxy>();
                    List<ProcessProxy> enabledProcesses = new List<ProcessProxy>();
                    foreach (ProcessProxy process in testProcesses)
                    {
                        if (process.Enabled)
                        {
                            if (process.IsOcrProcess)
                            {
                                hasOcrTextExtraction = true;
                            }
                            else if (process.IsTemporary)
                            {
                                tempProcesses.Add(process);
                            }
                            else
                            {
                                enabledProcesses.Add(process);
                            }
                        }
                    }

                    // With OCR and temporary processes both enabled, the ordinary processes go in
                    // a first group and the temporary ones in a second group, so the temporary
                    // ones run after them.
                    if (hasOcrTextExtraction && tempProcesses.Count > 0)
                    {
                        writer.WriteStartElement("Processes");

                        if (enabledProcesses.Count > 0)
                        {
                            writer.WriteStartElement("ProcessGroup");
                            foreach (ProcessProxy process in enabledProcesses)
                            {
                                process.Publish(writer, null);
                            }
                            writer.WriteEndElement();
                        }

                        writer.WriteStartElement("ProcessGroup");
                        foreach (ProcessProxy process in tempProcesses)
                        {
                            process.Publish(writer, null);
                        }
                        writer.WriteEndElement();

                        writer.WriteEndElement();
                    }
                    else if ((tempProcesses.Count == 0
                        && enabledProcesses.Count == 0) && hasOcrTextExtraction)
                    {
                        writer.WriteStartElement("Processes");

                        writer.WriteStartElement("ProcessGroup");
                        foreach (ProcessProxy process in testProcesses)
                        {
                            if (process.Enabled)
                            {
                                process.Publish(writer, null);
                            }
                        }
                        writer.WriteEndElement();

                        writer.WriteEndElement();
                    }
                    else if (enabledProcesses.Count > 0)
                    {
                        tempProcesses.Clear();

                        writer.WriteStartElement("Processes");
                        writer.WriteStartElement("ProcessGroup");
                        foreach (ProcessProxy process in enabledProcesses)
                        {
                            if (!process.IsOcrProcess)
                            {
                                process.Publish(writer, null);
                            }
                        }
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }

                    writer.Flush();

                    // If no branch wrote anything the XML is empty and the test runs with no
                    // processes.
                    Page page = TestProcesses(stringWriter.ToString(), imageFile);
                    // Basic application type does not update the viewers with the test result.
                    if (page != null && ((ScanningApplication)BPApplication.Instance).ApplicationType != ScanningApplicationType.Basic)
                    {
                        if (BPManager.Instance.ImageViewer != null)
                        {
                            BPManager.Instance.ImageViewer.CurrentImageFile = page.ImageFile;
                        }
                        if (BPManager.Instance.TextViewer != null)
                        {
                            BPManager.Instance.TextViewer.CurrentTextFile = page.TextFile;
                        }
                        ProcessProxy process = BPManager.Instance.CurrentItem as ProcessProxy;

                        if (process != null)
                        {
                            IZoneItem image = process as IZoneItem;
                            if (image != null)
                            {
                                BPManager.Instance.ImageViewer.ZoneItem = image;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the current document.
        /// </summary>
        private Document GetCurrentDocument()
        {
            return this.CurrentScanDocument;
        }

        /// <summary>
        /// Called when [scan document changed].
        /// </summary>
        /// <param name="oldDocument">The old document.</param>
        protected override void OnScanDocumentChanged(Document oldDocument)
        {
            base.OnScanDocumentChanged(oldDocument);

            if (SingleDocumentMode)
            {
                // In single document mode the template is selected when no document is open,
                // otherwise the open document.
                if (this.CurrentScanDocument == null)
                {
                    BPManager.Instance.ItemProcessor.SelectItem(
                        ScanSession.CurrentDocumentClass.DocumentProperties);
                }
                else
                {
                    BPManager.Instance.ItemProcessor.SelectItem(this.CurrentScanDocument);
                }
            }
        }

        protected override string GenerateRescanPageXml(int pageNumber)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlTextWriter writer = new XmlTextWriter(stringWriter))
                {
                    ImageProcesses processes = ScanSession.CurrentDocumentClass.ImageProcesses;
                    // With no image processes the rescan XML is empty.
                    if (processes.Count > 0)
                    {
                        writer.WriteStartElement("Processes");

                        writer.WriteStartElement("ProcessGroup");
                        foreach (ProcessProxy process in processes)
                        {
                            // Only enabled processes are published for a rescan.
                            if (process.Enabled)
                            {
                                process.Publish(writer, null);
                            }
                        }
                        writer.WriteEndElement();

                        writer.WriteEndElement();
                    }
                }
                return stringWriter.ToString();
            }
        }

        protected override void LoadInitialItem(IPropertyViewer viewer)
        {
            // With AutoShowTemplateOnLoad the viewer shows the current item rather than the
            // default initial item.
            if (ScanSettings.Current.GetUISetting(ScanningUISettings.AutoShowTemplateOnLoad))
            {
                viewer.Item = BPManager.Instance.CurrentItem;
            }
            else
            {
                base.LoadInitialItem(viewer);
            }
        }

        /// <summary>
        /// Combatability with java frontend to ensure that the culture is set
        /// before starting processing
        /// </summary>
        private void CheckCulture()
        {
            string culture = ScanSession.CurrentSettings.CommandLine.CultureInfo;
            // The UI culture is changed only when the command line names one that differs,
            // compared case-insensitively; it is checked on each entry point because callbacks can
            // arrive on other threads.
            if (!string.IsNullOrEmpty(culture) &&
                string.Compare(culture, Thread.CurrentThread.CurrentUICulture.Name, true) != 0)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            }
        }

        #endregion
    }
}
