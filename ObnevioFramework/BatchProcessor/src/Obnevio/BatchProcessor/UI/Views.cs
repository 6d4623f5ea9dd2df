/*
 * Defines the panes the main window docks, on a base that raises change events for Name and
 * Description, keys each pane by its class name, and can ask the main form to bring a pane
 * forward. The session tree keeps a two-way map between items and generated string keys, because
 * the tree control addresses items only by key. It passes user selections on to BPManager's
 * ItemProcessor and uses flags to ignore events its own calls cause. The output and error panes
 * accept calls from any thread by reposting them with BeginInvoke. The error log and thumbnail
 * panes subscribe to shared events when constructed and unsubscribe in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.ComponentModel;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// A view control the main window docks: its name is its title, and its key (its type name)
    /// names it in the layout.
    /// </summary>
    public class BackendItemControl : UserControl, IBackendItemWithKey
    {
        private string description;

        public event NameChangedEventHandler NameChanged;
        public event DescriptionChangedEventHandler DescriptionChanged;

        /// <summary>
        /// The new modifier hides Control.Name, so NameChanged is raised only when Name is set
        /// through a reference of this type or a subclass, not through a plain Control reference.
        /// </summary>
        public new string Name
        {
            get { return base.Name; }
            set
            {
                string old = base.Name;
                base.Name = value;
                if (NameChanged != null)
                    NameChanged(this, new NameChangedEventArgs(old, value));
            }
        }

        public string Description
        {
            get { return this.description; }
            set
            {
                string old = this.description;
                // DescriptionChanged is raised on every set, even when the value is unchanged.
                this.description = value;
                if (DescriptionChanged != null)
                    DescriptionChanged(this, new DescriptionChangedEventArgs(old, value));
            }
        }

        public virtual Image Image
        {
            get { return null; }
        }

        public virtual bool IsTabbedDocument
        {
            get { return false; }
        }

        public Control Control
        {
            get { return this; }
        }

        public string Key
        {
            // The key is the class name, so two instances of the same class share one key.
            get { return GetType().Name; }
        }

        /// <summary>
        /// Shows this view's pane, as View > Panes does, when the option asks for it; on the
        /// window's thread, as a view never shown has no handle and does not ask other threads to invoke.
        /// </summary>
        protected void ShowPaneIf(bool option)
        {
            MainForm form = BPManager.Instance.MainForm;
            // BeginInvoke needs the form's handle, so the request is skipped until the handle
            // exists. When it runs, the activation is queued on the form's thread and this call
            // returns at once.
            if (option && form != null && form.IsHandleCreated)
                form.BeginInvoke(new Action<object>(form.Activate), this);
        }
    }

    /// <summary>
    /// The session tree: the session, its document class with processes, and the documents
    /// scanned, by repository and folder, in the session tree control (SessionTreeLib), whose items
    /// are addressed by key. Selecting an item there selects it in the program.
    /// </summary>
    public class SessionTreeViewer : BackendItemControl, ISessionTreeViewer, ICustomSelectionFocus
    {
        // The control's item actions.
        private const int ActionCollapse = 1, ActionExpand = 2;

        private readonly SessionTreeLib.SessionTree tree;
        /// <summary>
        /// The keys and items maps are inverses of each other, filled by AddItem and emptied by
        /// RemoveItem and Clear.
        /// </summary>
        private readonly Dictionary<object, string> keys = new Dictionary<object, string>();
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();
        /// <summary>
        /// This holds only the top-level keys, which are the ones Clear deletes from the control.
        /// </summary>
        private readonly List<string> roots = new List<string>();
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        /// <summary>
        /// The counter behind generated keys ("item1", "item2", and so on) is never reset, so Clear
        /// does not make keys repeat.
        /// </summary>
        private int lastKey;
        private string selectedKey;
        private TreeToggleState toggleState = TreeToggleState.Expand;
        /// <summary>
        /// Set while SelectedItem drives the control, so the resulting SelectionChanged is not sent
        /// back to the ItemProcessor.
        /// </summary>
        private bool selecting;
        /// <summary>
        /// Set while SetSelectionFocus focuses the control, so the resulting Enter does not raise
        /// StoleFocus.
        /// </summary>
        private bool focusing;

        /// <summary>
        /// Raised when the tree takes the focus by itself (not through SetSelectionFocus).
        /// </summary>
        public event EventHandler<Obnevio.EventArgs<Control>> StoleFocus;

        public SessionTreeViewer()
        {
            Name = Properties.Resources.SessionTree;
            // The ActiveX control needs a Windows host; under Mono its managed stand-in is the tree.
            SessionTreeLib.SessionTreeStandIn control = new SessionTreeLib.SessionTreeStandIn();
            this.tree = control;
            control.Dock = DockStyle.Fill;
            this.tree.SelectionChanged += (itemKey, action) =>
            {
                object item;
                // The key is recorded for every selection, including ones made in code, so the
                // SelectedItem getter reflects the control. Only user selections of session items
                // are forwarded.
                this.selectedKey = itemKey;
                if (!this.selecting && itemKey != null && this.items.TryGetValue(itemKey, out item)
                    && item is ISessionItem && BPManager.Instance.ItemProcessor != null)
                    BPManager.Instance.ItemProcessor.SelectItem((ISessionItem)item);
            };
            // An item's context menu: the commands whose metadata names the item's type, on the
            // item, which is selected first.
            this.tree.ShowContextMenu += (itemKey, left, top, width, height) =>
            {
                object item;
                // The menu lists commands whose metadata includes the item type's string form. It
                // opens at the screen point below the item's bounds and is not shown when no
                // command matches.
                if (itemKey == null || !this.items.TryGetValue(itemKey, out item) || !(item is ISessionItem) || BPManager.Instance.ItemProcessor == null)
                    return;
                BPManager.Instance.ItemProcessor.SelectItem((ISessionItem)item);
                BaseProject.CommandManager.UpdateCommands(this);
                this.contextMenu.Items.Clear();
                foreach (Command command in BaseProject.CommandManager.Commands)
                {
                    if (command.HasMetadata(((ISessionItem)item).ItemType.ToString()))
                        this.contextMenu.Items.Add(new CommandMenuItem(command));
                }
                if (this.contextMenu.Items.Count > 0)
                    this.contextMenu.Show(new Point(left, top + height));
            };
            control.Enter += (sender, e) =>
            {
                // Enter fires for every focus change, so the flag separates focus taken by the
                // user from focus set by SetSelectionFocus.
                if (StoleFocus != null && !this.focusing)
                    StoleFocus(this, new Obnevio.EventArgs<Control>(control));
            };
            Controls.Add(control);
        }

        /// <summary>
        /// The width the tree is shown at, or -1 to keep the layout's.
        /// </summary>
        public int TreeSplitterDistance
        {
            get { return Width; }
            set
            {
                // Any value of zero or below is ignored, not just -1.
                if (value > 0)
                    Width = value;
            }
        }

        public TreeToggleState ToggleState
        {
            get { return this.toggleState; }
            set
            {
                // Every state is stored, but only Expand and Collapse are applied to all current
                // items now. Any other state only affects later AddItem calls, which expand an
                // item only under Expand.
                this.toggleState = value;
                if (value == TreeToggleState.Expand || value == TreeToggleState.Collapse)
                    foreach (string key in this.keys.Values)
                        this.tree.ItemAction(key, value == TreeToggleState.Expand ? ActionExpand : ActionCollapse);
            }
        }

        public object SelectedItem
        {
            get
            {
                object item;
                // Returns null when nothing is selected or when the selected key is no longer
                // mapped.
                return this.selectedKey != null && this.items.TryGetValue(this.selectedKey, out item) ? item : null;
            }
            set
            {
                string key;
                // An item that is not in the tree is ignored.
                if (value != null && this.keys.TryGetValue(value, out key))
                {
                    this.selecting = true;
                    this.tree.SelectItem(key, false);
                    this.selecting = false;
                }
            }
        }

        /// <summary>
        /// Adds the item under its parent's item (at the top when parent is null), with the
        /// children a session, class manager, document class, process list or collection has.
        /// </summary>
        public void AddItem(object parent, object item)
        {
            // A null item or one already in the tree is ignored, and then its children are not
            // visited.
            if (item == null || this.keys.ContainsKey(item))
                return;
            // On the first call this gives "item1".
            string key = "item" + (++this.lastKey);
            string parentKey;
            // A null or unknown parent makes the item a root, with an empty parent key.
            if (parent == null || !this.keys.TryGetValue(parent, out parentKey))
            {
                parentKey = string.Empty;
                this.roots.Add(key);
            }
            this.tree.AddItem(Text(item), key, parentKey, -1);
            this.keys[item] = key;
            this.items[key] = item;
            // Children are added depth-first, each after its parent is in the control.
            foreach (object child in Children(item))
                AddItem(item, child);
            // Expansion happens after the children exist, so the item opens onto them.
            if (this.toggleState == TreeToggleState.Expand)
                this.tree.ItemAction(key, ActionExpand);
        }

        public void RemoveItem(object item)
        {
            string key;
            if (item != null && this.keys.TryGetValue(item, out key))
            {
                // The item is removed from the control and from all three collections, so it can
                // be added again with a new key.
                this.tree.DeleteItem(key);
                this.keys.Remove(item);
                this.items.Remove(key);
                this.roots.Remove(key);
            }
        }

        public void UpdateItem(object item)
        {
            string key;
            if (item != null && this.keys.TryGetValue(item, out key))
                this.tree.UpdateItem(key, Text(item), null, null, null);
        }

        public void Clear()
        {
            // Only top-level items are deleted from the control, while the maps and the selection
            // are cleared entirely.
            foreach (string key in this.roots)
                this.tree.DeleteItem(key);
            this.roots.Clear();
            this.selectedKey = null;
            this.keys.Clear();
            this.items.Clear();
        }

        public void SetSelectionFocus(bool selectAll)
        {
            this.focusing = true;
            ((Control)this.tree).Focus();
            this.focusing = false;
        }

        private static string Text(object item)
        {
            string text = item.ToString();
            // An empty ToString falls back to the display name of ItemType, which requires the
            // item to be an ISessionItem.
            return string.IsNullOrEmpty(text) ? Obnevio.ComponentModel.EnumAttribute.GetDisplayName(((ISessionItem)item).ItemType) : text;
        }

        private static IEnumerable<object> Children(object item)
        {
            // A session yields each document class and then its document manager. A document class
            // yields its DocumentProperties when that is not null, and then its ImageProcesses.
            // Any other item is enumerated only if it is both enumerable and an ISessionItem.
            Session session = item as Session;
            if (session != null)
            {
                foreach (DocumentClass documentClass in session.ClassManager)
                    yield return documentClass;
                yield return session.DocumentManager;
                yield break;
            }
            DocumentClass classItem = item as DocumentClass;
            if (classItem != null)
            {
                if (classItem.DocumentProperties != null)
                    yield return classItem.DocumentProperties;
                yield return classItem.ImageProcesses;
                yield break;
            }
            // A document is enumerable over its pages, but it stops here, so pages never appear in
            // the tree.
            if (item is Document)
                yield break;
            System.Collections.IEnumerable children = item as System.Collections.IEnumerable;
            if (children != null && item is ISessionItem)
            {
                foreach (object child in children)
                    yield return child;
            }
        }
    }

    /// <summary>
    /// The output pane: text written by the processing, and the messages about items.
    /// </summary>
    public class OutputView : BackendItemControl, IOutputView, IOutputMessageView
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private readonly ListBox messages = new ListBox { Dock = DockStyle.Bottom };

        public OutputView()
        {
            Name = Properties.Resources.OutputView;
            Controls.Add(this.text);
            // The message list is added last so it docks first along the bottom, and the text box
            // fills what remains.
            Controls.Add(this.messages);
        }

        /// <summary>
        /// The message list takes half the pane's depth, so that the text above it can be read at any depth.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // For example, a 300-pixel pane gives the list 150 pixels.
            this.messages.Height = Height / 2;
            base.OnResize(e);
        }

        public void Write(string line)
        {
            // Calls from another thread are reposted to the UI thread and return without waiting.
            // The queue keeps them in order.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(Write), line);
                return;
            }
            this.text.AppendText(line + Environment.NewLine);
        }

        public void AddMessages(IEnumerable<OutputMessage> items)
        {
            if (InvokeRequired)
            {
                // The items are copied on the calling thread, so the posted call enumerates a
                // fixed snapshot instead of a sequence the caller may change or that may be lazy.
                BeginInvoke(new Action<IEnumerable<OutputMessage>>(AddMessages), new List<OutputMessage>(items));
                return;
            }
            IBPOptions options = BPManager.Instance.Options;
            foreach (OutputMessage message in items)
            {
                this.messages.Items.Add(message);
                // Errors bring the pane forward when ShowOutputPaneOnError is set. Warnings do so
                // only when the options also implement IBPOptionsEx with ShowOutputPaneOnWarning
                // set, and other types never do. This is checked once per message.
                ShowPaneIf(options != null && (message.Type == OutputMessageType.Error ? options.ShowOutputPaneOnError
                    : message.Type == OutputMessageType.Warning && options is IBPOptionsEx && ((IBPOptionsEx)options).ShowOutputPaneOnWarning));
            }
        }
    }

    /// <summary>
    /// The error log pane: every error reported through BaseProject's error channel.
    /// </summary>
    public class ErrorLogView : BackendItemControl
    {
        private readonly ListBox errors = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };

        public ErrorLogView()
        {
            Name = Properties.Resources.ErrorLogView;
            Controls.Add(this.errors);
            // The event is static, so Dispose must unsubscribe or the publisher keeps calling into
            // this view.
            BaseProject.ShowError += OnShowError;
        }

        private void OnShowError(object sender, Obnevio.ErrorEventArgs e)
        {
            // BeginInvoke on a disposed control fails, so errors arriving after disposal are
            // dropped.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<Obnevio.ErrorEventArgs>(OnShowError), sender, e);
                return;
            }
            // The T format gives the time of day only, in the current culture's long time pattern.
            this.errors.Items.Add(string.Format("{0:T}  {1}", DateTime.Now, e.Message));
            // Selecting the newest entry scrolls the list to it.
            this.errors.SelectedIndex = this.errors.Items.Count - 1;
            ShowPaneIf(BPManager.Instance.Options != null && BPManager.Instance.Options.ShowOutputPaneOnError);
        }

        protected override void Dispose(bool disposing)
        {
            BaseProject.ShowError -= OnShowError;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The thumbnails of the current document's pages; clicking one makes it the current page.
    /// </summary>
    public class ThumbnailsDisplay : BackendItemControl
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, MultiSelect = true };
        private readonly ImageList images = new ImageList { ImageSize = new Size(64, 64), ColorDepth = ColorDepth.Depth24Bit };

        public ThumbnailsDisplay()
        {
            Name = Properties.Resources.ThumbnailView;
            this.list.LargeImageList = this.images;
            this.list.SelectedIndexChanged += (sender, e) =>
            {
                // Tag holds each item's Page. All selected pages go to BPManager, but the current
                // page is set only when exactly one is selected. An empty selection sends an empty
                // list.
                List<Page> pages = new List<Page>();
                foreach (ListViewItem item in this.list.SelectedItems)
                    pages.Add((Page)item.Tag);
                BPManager.Instance.SetSelectedPages(pages);
                if (pages.Count == 1)
                    BPManager.Instance.CurrentPage = pages[0];
            };
            Controls.Add(this.list);
            // The event belongs to the shared BPManager instance, so Dispose unsubscribes.
            BPManager.Instance.CurrentItemChanged += OnCurrentItemChanged;
        }

        private void OnCurrentItemChanged(object sender, EventArgs e)
        {
            UpdateItem();
        }

        protected override void Dispose(bool disposing)
        {
            BPManager.Instance.CurrentItemChanged -= OnCurrentItemChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Moves between pages without loading each image fully.
        /// </summary>
        public bool FastNavigation { get; set; }

        public void AddPage(Page page)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Page>(AddPage), page);
                return;
            }
            // A page already shown, compared by reference, is not added twice.
            foreach (ListViewItem item in this.list.Items)
            {
                if (item.Tag == page)
                    return;
            }
            this.images.Images.Add(Thumbnail(page.ImageFile));
            // The caption is the 1-based position, so the third page reads "3". The image index is
            // the image just added, which keeps items and images aligned.
            this.list.Items.Add(new ListViewItem((this.list.Items.Count + 1).ToString(), this.images.Images.Count - 1) { Tag = page });
        }

        public void UpdatePage(Page page)
        {
            foreach (ListViewItem item in this.list.Items)
            {
                if (item.Tag == page)
                {
                    // The image is replaced in the item's slot, and Invalidate redraws the list.
                    this.images.Images[item.ImageIndex] = Thumbnail(page.ImageFile);
                    this.list.Invalidate();
                }
            }
        }

        /// <summary>
        /// Shows the pages of the current document.
        /// </summary>
        public void UpdateItem()
        {
            // Both lists are cleared together so item image indexes stay valid. A current
            // Document, or a Page whose Parent is a Document, fills the pane, and anything else
            // leaves it empty.
            this.list.Items.Clear();
            this.images.Images.Clear();
            Document document = BPManager.Instance.CurrentItem as Document;
            if (document == null && BPManager.Instance.CurrentItem is Page)
                document = ((Page)BPManager.Instance.CurrentItem).Parent as Document;
            if (document != null)
            {
                foreach (Page page in document)
                    AddPage(page);
            }
        }

        private Image Thumbnail(string file)
        {
            // A 64×64 bitmap is always returned. It stays blank when the file is missing or fails
            // to load, and load errors are reported rather than rethrown.
            Bitmap thumbnail = new Bitmap(64, 64);
            try
            {
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                {
                    using (Image image = Image.FromFile(file))
                    using (Graphics graphics = Graphics.FromImage(thumbnail))
                    {
                        // For example, 640×480 gives scale min(0.1, 0.133) = 0.1 and draws 64×48
                        // at the top-left. A 32×16 image gives scale 2 and is enlarged to 64×32.
                        float scale = Math.Min(64f / image.Width, 64f / image.Height);
                        graphics.DrawImage(image, 0, 0, image.Width * scale, image.Height * scale);
                    }
                }
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex, true);
            }
            return thumbnail;
        }
    }
}
