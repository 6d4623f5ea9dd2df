/*
 * Item processing and setup for scanning sessions. ScanningItemProcessor refuses to delete items
 * while the engine runs and offers to stop processing instead. When an item is selected, it saves
 * pending property edits, shows the sample image or page image, and queues a garbage collection on
 * a thread-pool thread. Those collections run on each qualifying selection while the engine is
 * idle, but are rationed while it runs. BasicModeItemProcessor sends every non-Source selection to
 * the session's first document, or to the document properties. ScanProcessFactory makes sure the
 * shared process definition XML exists in common application data before the base factory reads
 * one section of it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Obnevio.Base;
using Obnevio.Base.Menu;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.UI;
using Obnevio.BatchProcessor.Processes;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.RepositoryAccess;

namespace Obnevio.BatchProcessor.Runtime
{
    public class ScanningItemProcessor : ItemProcessor
    {
        /// <summary>
        /// Counts selections made while the engine is running since a collection was last queued;
        /// it is reset to 0 each time one is queued.
        /// </summary>
        int runningGCCollect = 0;

        /// <summary>
        /// While the engine runs, deletion is refused outright. The user can only choose to stop
        /// processing and must then delete again.
        /// </summary>
        public override bool CanDeleteItem(ISessionItem item)
        {
            if (BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning)
            {
                DialogResult result = DialogResult.Yes;

                // When the PromptStopScan setting is off, the question is skipped and the answer is
                // taken as Yes.
                if (ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.PromptStopScan))
                    result = BPManager.ShowMessageBox(Resources.StopRunningEngineForDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    BPManager.Instance.SessionProcessor.StopProcessing();
                }

                // Returns false even when the user answered Yes: stopping is requested here, but
                // the item is not deleted in this call.
                return false;
            }

            return base.CanDeleteItem(item);
        }

        public override void SelectItem(ISessionItem item)
        {
            // Pending edits in the property viewer are saved before base.SelectItem changes the
            // item it shows.
            if (BPManager.Instance.PropertyViewer != null)
            {
                BPManager.Instance.PropertyViewer.Save();
            }

            Cursor.Current = Cursors.WaitCursor;
            base.SelectItem(item);

            // When the document class has sample images, document and profile items show the first
            // one. Other item types leave the viewer unchanged.
            if (item != null && ScanSession.CurrentDocumentClass.SampleImages.Count > 0)
            {
                switch (item.ItemType)
                {
                    case SessionItemType.Document:
                    case SessionItemType.Profile:
                        if (BPManager.Instance.ImageViewer != null)
                            BPManager.Instance.ImageViewer.CurrentImageFile = ScanSession.CurrentDocumentClass.SampleImages[0].ImageFile;
                        break;
                    default:
                        break;
                }
            }

            CheckForGarbageCleanup(item);
            Cursor.Current = Cursors.Default;

            // If the selection became the current page and is an image item, its own file replaces
            // any sample image set above.
            if (BPManager.Instance.CurrentPage == item && BPManager.Instance.ImageViewer != null)
            {
                IImageItem image = item as IImageItem;
                if (image != null)
                {
                    BPManager.Instance.ImageViewer.CurrentImageFile = image.FileName;
                }
            }
        }

        /// <summary>
        /// For non-Source items, a collection is queued whenever the engine is idle, and while it
        /// runs only once the counter exceeds 100. Example: with the engine running and the counter
        /// at 0, 101 selections raise it to 101; the next non-Source selection sees 101 &gt; 100,
        /// resets it to 0 and queues. Source selections still increment the counter while the
        /// engine runs but never trigger a collection.
        /// </summary>
        private void CheckForGarbageCleanup(ISessionItem item)
        {
            if (item != null && item.ItemType != SessionItemType.Source)
            {
                if (!BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning || runningGCCollect > 100)
                {
                    runningGCCollect = 0;
                    // Do this on an different thread because it may take awhile.
                    System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(CleanupGC));
                    return;
                }
            }

            if (BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning)
                runningGCCollect++;
        }

        /// <summary>
        /// Has the WaitCallback signature so it can be queued on the thread pool; the state
        /// argument is not used.
        /// </summary>
        private static void CleanupGC(object state)
        {
            System.GC.Collect();
        }
    }

    public class BasicModeItemProcessor : ScanningItemProcessor
    {
        public override void SelectItem(ISessionItem item)
        {
            // Null and Source selections pass through unchanged; every other item type is
            // redirected below.
            if (item == null || item.ItemType == SessionItemType.Source)
            {
                base.SelectItem(item);
                return;
            }

            // The cast throws InvalidCastException unless the current document class is a
            // BasicDocumentClass.
            BasicDocumentClass docClass = (BasicDocumentClass)ScanSession.CurrentDocumentClass;
            DocumentRevision repos = BPManager.Instance.CurrentSession.DocumentManager;

            // Walks the first repository, then its first folder, then that folder's first
            // document; an empty level at any step leaves doc null.
            Document doc = null;
            if (repos.Count > 0)
            {
                Repository repository = (Repository)repos[0];
                if (repository.Count > 0)
                {
                    Folder folder = repository[0];
                    if(folder.Count > 0)
                    {
                        doc = folder[0];
                    }
                }
            }

            if (doc != null)
            {
                item = doc;
            }
            else
            {
                // Set the scanning property to the document property of Document Manager.
                item = docClass.DocumentProperties;
            }

            // Select the item.
            base.SelectItem(item);

            // Bring the property tree to front.
            if (BPManager.Instance.PropertyViewer != null)
            {
                // BeginInvoke posts Select to the control's message queue, so focus moves to the
                // property tree after the current selection work returns rather than during it.
                BPManager.Instance.PropertyViewer.Control.BeginInvoke(new VoidDelegate(BPManager.Instance.PropertyViewer.Control.Select));
            }
        }
    }

    public class ScanProcessFactory : BPProcessFactoryBase
    {
        /// <summary>
        /// Each access checks the file system. It creates the directory when missing and writes the
        /// embedded default content only when the file does not exist, so an existing file is never
        /// overwritten.
        /// </summary>
        internal static string ProcessFile
        {
            get
            {
                string filePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                filePath += "\\Obnevio\\Obnevio Scanning\\ZalriRaProcesses.xml";
                string dirPath = Path.GetDirectoryName(filePath);

                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);

                if (!File.Exists(filePath))
                {
                    File.WriteAllText(filePath, Resources.ZalriRaProcesses, Encoding.UTF8);
                }

                return filePath;
            }
        }

        /// <summary>
        /// processingSection picks which section of the shared process file this factory reads.
        /// </summary>
        public ScanProcessFactory(string processingSection)
            : base(ProcessFile, processingSection)
        { }
    }
}
