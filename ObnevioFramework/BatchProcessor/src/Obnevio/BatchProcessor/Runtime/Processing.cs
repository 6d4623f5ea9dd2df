using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BPIClientLib;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.Runtime
{
    /// <summary>
    /// How an item is added to the session tree.
    /// </summary>
    public class AddItemOptions
    {
        public AddItemOptions()
        {
            SuggestedIndex = -1;
        }

        public int SuggestedIndex { get; set; }
        public bool SelectAfterAdd { get; set; }
    }

    /// <summary>
    /// Counts of a scan or store run.
    /// </summary>
    public class ProcessingStats
    {
        public ProcessingStats()
        {
            IsActive = true;
        }

        public bool IsActive { get; private set; }
        public int TotalDocs { get; set; }
        public int TotalPages { get; set; }
        public int TotalDocumentsStored { get; set; }
        public int TotalFailedDocuments { get; set; }
        public int ErrorCount { get; private set; }

        public void RecordError()
        {
            ErrorCount++;
        }

        public void Stop()
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Resolves the %(name) tokens of names from the values added to it.
    /// </summary>
    public class BPTokenResolver
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void AddToken(string name, string value)
        {
            this.values[name] = value;
        }

        public string Resolve(string text)
        {
            return TokenParser.Replace(text, name =>
            {
                string value;
                return this.values.TryGetValue(name, out value) ? value : null;
            });
        }
    }

    /// <summary>
    /// Keeps each scanned document in an XML file under the storage directory until it is stored,
    /// so documents left when a run ends are recovered by the next.
    /// </summary>
    public class StorageManager
    {
        private const string Extension = ".bpdoc.xml";

        public string StorageDirectory { get; set; }

        private string Directory
        {
            get
            {
                string directory = Path.Combine(StorageDirectory ?? Path.GetTempPath(), "Documents");
                System.IO.Directory.CreateDirectory(directory);
                return directory;
            }
        }

        /// <summary>
        /// Gives the document an id and the file it is kept in.
        /// </summary>
        public void AddDocument(IStorageItem document)
        {
            document.Id = Guid.NewGuid().ToString("N");
            document.XmlFile = Path.Combine(Directory, document.Id + Extension);
        }

        public string[] GetRecoverableDocumentFiles()
        {
            return System.IO.Directory.GetFiles(Directory, "*" + Extension);
        }

        public string GetDocumentIdFromFilename(string filename)
        {
            string name = Path.GetFileName(filename);
            return name.Substring(0, name.Length - Extension.Length);
        }

        /// <summary>
        /// Writes the completed document's XML to its file when it is to be kept for storing
        /// later.
        /// </summary>
        public void CompleteDocument(string id, string documentXml, bool keep)
        {
            if (keep && !string.IsNullOrEmpty(documentXml))
                File.WriteAllText(Path.Combine(Directory, id + Extension), documentXml);
        }
    }

    /// <summary>
    /// Writes what happens to documents to the output pane.
    /// </summary>
    public static class ProcessingResults
    {
        public static void LogDocumentCreation(Document document)
        {
            if (BPManager.Instance.OutputViewer != null)
                BPManager.Instance.OutputViewer.Write(string.Format(CultureInfo.CurrentCulture, Properties.Resources.DocumentCreated, document.Name));
        }
    }

    /// <summary>
    /// Selects, adds, updates and removes items, keeping the tree, the property pane and the
    /// viewers in step.
    /// </summary>
    public class ItemProcessor
    {
        public virtual bool CanDeleteItem(ISessionItem item)
        {
            return item != null;
        }

        public virtual void SelectItem(ISessionItem item)
        {
            BPManager manager = BPManager.Instance;
            // A page is selected within its document, which stays the current item.
            Page page = item as Page;
            if (page != null && page.Parent is Document)
                item = page.Parent;
            manager.CurrentItem = item;
            if (manager.SessionTreeViewer != null)
                manager.SessionTreeViewer.SelectedItem = item;
            if (manager.PropertyViewer != null)
                manager.PropertyViewer.Item = item;
            if (page != null || item is Document)
                manager.CurrentPage = page ?? manager.CurrentPage;
        }

        public void UpdateItem(ISessionItem item)
        {
            UpdateItem(item, null);
        }

        /// <summary>
        /// Shows the item's changed state (propertyName names what changed, or null).
        /// </summary>
        public virtual void UpdateItem(ISessionItem item, string propertyName)
        {
            BPManager manager = BPManager.Instance;
            if (manager.SessionTreeViewer != null)
                manager.SessionTreeViewer.UpdateItem(item);
            if (manager.PropertyViewer != null && manager.PropertyViewer.Item == item)
                manager.PropertyViewer.Item = item;
        }

        public void AddItem(ISessionItem parent, ISessionItem item)
        {
            AddItem(parent, item, new AddItemOptions());
        }

        /// <summary>
        /// Adds the item to its parent (at the suggested index, when there is one) and to the tree.
        /// </summary>
        public virtual void AddItem(ISessionItem parent, ISessionItem item, AddItemOptions options)
        {
            System.Collections.IList list = parent as System.Collections.IList;
            if (list != null && !list.Contains(item))
            {
                if (options != null && options.SuggestedIndex >= 0 && options.SuggestedIndex <= list.Count)
                    list.Insert(options.SuggestedIndex, item);
                else
                    list.Add(item);
            }
            item.Parent = parent;
            if (BPManager.Instance.SessionTreeViewer != null)
                BPManager.Instance.SessionTreeViewer.AddItem(parent, item);
            if (options != null && options.SelectAfterAdd)
                SelectItem(item);
        }

        /// <summary>
        /// Removes the item from its parent and the tree, and deletes the files a stored item
        /// keeps; false when the item may not be deleted.
        /// </summary>
        public virtual bool DeleteItem(ISessionItem item)
        {
            if (!CanDeleteItem(item))
                return false;
            System.Collections.IList parent = item.Parent as System.Collections.IList;
            if (parent != null)
                parent.Remove(item);
            IStorageItem storage = item as IStorageItem;
            if (storage != null)
                storage.Delete();
            if (BPManager.Instance.SessionTreeViewer != null)
                BPManager.Instance.SessionTreeViewer.RemoveItem(item);
            if (BPManager.Instance.CurrentPage != null && BPManager.Instance.CurrentPage.Parent == item)
            {
                BPManager.Instance.CurrentPage = null;
                if (BPManager.Instance.ImageViewer != null)
                    BPManager.Instance.ImageViewer.CurrentImageFile = string.Empty;
            }
            if (BPManager.Instance.CurrentItem == item)
                SelectItem(item.Parent);
            return true;
        }
    }

    /// <summary>
    /// A storing progress dialog.
    /// </summary>
    public interface IUpdateStorageDialog
    {
        event EventHandler ClosingStorageDialog;
        void IncrementDocumentProgress(string documentName, int totalPageCount);
        void IncrementPageProgress();
        void CloseStorageDialog();
    }
}
