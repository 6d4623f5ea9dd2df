/*
 * Builds the batch processor's command set and runs its commands. Create calls the group creators
 * in a fixed order, and each one goes through Make, which builds a Command (resource name, group
 * metadata, rank, default key, handlers) and registers it with the shared
 * BaseProject.CommandManager through AddCommand. Every Clicked and Update handler reads and
 * changes the shared state of BPManager.Instance: the session, current item, current page,
 * selected pages and panes. Cut and Copy fill a private page clipboard that Paste uses up.
 * Enumerating the set yields only the commands registered here plus those handed to AddCommands.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// The batch processor's commands: file, scan, edit, view, navigation, action and help. Each
    /// group's commands run through its Clicked and Update handlers, which applications override
    /// to add their own behaviour.
    /// </summary>
    public class BPCommands : IEnumerable<Command>
    {
        /// <summary>
        /// Make adds one of these group names to each command as metadata; they are not command IDs
        /// themselves.
        /// </summary>
        public const string FileCommand = "File";
        public const string EditCommand = "Edit";
        public const string ViewCommand = "View";
        public const string ScanCommand = "Scan";
        public const string ActionCommand = "Action";
        public const string NavigateCommand = "Navigate";
        public const string HelpCommand = "Help";

        /// <summary>
        /// The commands of this set, in creation order. It holds only those the command manager
        /// accepted plus those AddCommands brought in, and it is the sequence GetEnumerator
        /// returns.
        /// </summary>
        private readonly List<Command> commands = new List<Command>();
        private readonly bool rightToLeft;
        /// <summary>
        /// Pages taken by Edit.Cut or Edit.Copy, kept until Paste clears them. clipboardCut tells
        /// Paste whether to move these Page objects or to paste copies with duplicated files.
        /// </summary>
        private List<Page> clipboard = new List<Page>();
        private bool clipboardCut;

        public BPCommands(RightToLeft rtl)
        {
            this.rightToLeft = rtl == RightToLeft.Yes;
        }

        /// <summary>
        /// Creates every command.
        /// </summary>
        public virtual void Create()
        {
            // The order counts. CreateViewCommands ranks each view command by the current size of
            // the list. With the base creators, File (1), Scan (8) and Edit (6) make 15 commands
            // first, provided all are accepted.
            CreateFileCommands();
            CreateScanCommands();
            CreateEditCommands();
            CreateViewCommands();
            CreateNavigateCommands();
            CreateActionCommands();
            CreateHelpCommands();
            CreateOtherCommands();
        }

        /// <summary>
        /// Adds commands made elsewhere (such as the image commands) to this set.
        /// </summary>
        public void AddCommands(IEnumerable<Command> others)
        {
            // Contains keeps a command from being listed twice. These commands are only listed
            // here and are not registered with the command manager.
            foreach (Command command in others)
            {
                if (!this.commands.Contains(command))
                    this.commands.Add(command);
            }
        }

        /// <summary>
        /// Registers the command; returns its index, or -1 when OnBeforeAddCommand refuses it or
        /// one with its ID exists.
        /// </summary>
        protected int AddCommand(Command command)
        {
            // A refusal leaves the command neither registered nor listed, but Make still returns
            // it with its handlers attached.
            if (!OnBeforeAddCommand(command))
                return -1;
            // A result of -1 from the manager (an ID already taken) also keeps the command out of
            // this set's list.
            int index = BaseProject.CommandManager.Add(command);
            if (index != -1)
                this.commands.Add(command);
            return index;
        }

        protected virtual bool OnBeforeAddCommand(Command command)
        {
            return true;
        }

        private Command Make(string id, string group, CommandClickHandler clicked, CommandEventHandler update, int rank, Keys key = Keys.None)
        {
            Command command = new Command();
            command.ID = id;
            // The resource key is "Command_" plus the ID with dots turned into underscores, so
            // "Edit.Cut" is looked up as "Command_Edit_Cut". When there is no such resource, the
            // ID itself becomes the name.
            command.Name = Properties.Resources.ResourceManager.GetString("Command_" + id.Replace(".", "_")) ?? id;
            command.Description = command.Name;
            command.AddMetadata(group);
            command.SuggestedRank = rank;
            command.DefaultKey = key;
            // The handlers are attached before registration, so a refused command still carries
            // them.
            command.Clicked += clicked;
            command.Update += update;
            AddCommand(command);
            return command;
        }

        #region Creation
        protected virtual void CreateFileCommands()
        {
            // The +99 offset places Exit last within the File area.
            Make("File.Exit", FileCommand, FileItemClicked, FileItemUpdate, CommandAreaOrder.File + 99, Keys.Alt | Keys.F4);
        }

        protected virtual void CreateScanCommands()
        {
            CreateScanStart();
            // Scan ranks are plain numbers 1 to 7 with no area offset. Rescan and RescanCurrent
            // share rank 4.
            Make("Scan.Stop", ScanCommand, ScanItemClicked, ScanItemUpdate, 2, Keys.Escape);
            Make("Scan.Resume", ScanCommand, ScanItemClicked, ScanItemUpdate, 3);
            CreateScanRescan();
            Make("Scan.ShowSetup", ScanCommand, ScanItemClicked, ScanItemUpdate, 5);
            Make("Scan.ShowOptions", ScanCommand, ScanItemClicked, ScanItemUpdate, 6);
            Make("Scan.ShowSettings", ScanCommand, ScanItemClicked, ScanItemUpdate, 7);
        }

        /// <summary>
        /// Overriding this replaces only Scan.Start. The other scan commands still come from
        /// CreateScanCommands.
        /// </summary>
        protected virtual void CreateScanStart()
        {
            Make("Scan.Start", ScanCommand, ScanItemClicked, ScanItemUpdate, 1, Keys.F5);
        }

        /// <summary>
        /// Both rescan commands are created together, so an override of this method controls the
        /// pair.
        /// </summary>
        protected virtual void CreateScanRescan()
        {
            Make("Scan.Rescan", ScanCommand, ScanItemClicked, ScanItemUpdate, 4);
            Make("Scan.RescanCurrent", ScanCommand, ScanItemClicked, ScanItemUpdate, 4);
        }

        protected virtual void CreateEditCommands()
        {
            // Edit ranks are consecutive offsets 1 to 6 from the Edit area. Only Edit.DeletePage
            // has no default key.
            Make("Edit.Cut", EditCommand, EditItemClicked, EditItemUpdate, CommandAreaOrder.Edit + 1, Keys.Control | Keys.X);
            Make("Edit.Copy", EditCommand, EditItemClicked, EditItemUpdate, CommandAreaOrder.Edit + 2, Keys.Control | Keys.C);
            Make("Edit.Paste", EditCommand, EditItemClicked, EditItemUpdate, CommandAreaOrder.Edit + 3, Keys.Control | Keys.V);
            Make("Edit.Rename", EditCommand, EditItemClicked, EditItemUpdate, CommandAreaOrder.Edit + 4, Keys.F2);
            Make("Edit.Delete", EditCommand, EditItemClicked, EditItemUpdate, CommandAreaOrder.Edit + 5, Keys.Delete);
            Make("Edit.DeletePage", EditCommand, EditItemClicked, EditItemUpdate, CommandAreaOrder.Edit + 6);
        }

        protected virtual void CreateViewCommands()
        {
            // Each rank takes the list count at the moment the command is made, so it grows by one
            // per command. With 15 commands before this loop, View.Session gets View+15,
            // View.Properties View+16, and so on up to View.RestoreDefault at View+21.
            foreach (string id in new[] { "View.Session", "View.Properties", "View.Thumbnails", "View.Output", "View.ErrorLog", "View.StatusBar", "View.RestoreDefault" })
                Make(id, ViewCommand, ViewItemClicked, ViewItemUpdated, CommandAreaOrder.View + this.commands.Count);
        }

        /// <summary>
        /// Makes the command that shows and hides a frame toolbar, once.
        /// </summary>
        public void CreateToolbarCommand(LfToolbar toolbar)
        {
            // The toolbar's Id is built into the command ID, and ViewItemClicked and
            // ViewItemUpdated cut the "View.Toolbar." prefix off to find the toolbar again. If the
            // command manager already knows the ID, the method returns, so repeated calls for one
            // toolbar make one command.
            string id = "View.Toolbar." + toolbar.Id;
            if (BaseProject.CommandManager[id] != null)
                return;
            Command command = Make(id, ViewCommand, ViewItemClicked, ViewItemUpdated, CommandAreaOrder.View + 50);
            // The name is set after Make, replacing the resource lookup (which would usually fall
            // back to the ID) with the toolbar's own name.
            command.Name = toolbar.Name;
        }

        /// <summary>
        /// Makes, once each, the command that adds a process of the factory's type to the
        /// document class (Action.AddProcess.type): it clicks Action.AddProcess with its type, and
        /// the process list's context menu offers it.
        /// </summary>
        public void CreateProcessCommands(DocumentClass documentClass)
        {
            // Nothing is made without a document class or a process factory.
            if (documentClass == null || documentClass.ImageProcesses.Factory == null)
                return;
            foreach (Type type in documentClass.ImageProcesses.Factory.Processes)
            {
                // The ID uses the type's short Name, so two process types with the same Name share
                // one ID and only the first one gets a command.
                string id = "Action.AddProcess." + type.Name;
                if (BaseProject.CommandManager[id] != null)
                    continue;
                // The lambda captures this per-type local, so each command passes its own type.
                Type process = type;
                // A click looks up Action.AddProcess when it happens and clicks it with the
                // process type. ActionItemClicked then reads the type from the parameter and calls
                // OnActionAddProcess.
                Command command = Make(id, ActionCommand, (sender, args) => BaseProject.CommandManager["Action.AddProcess"].Click(sender, process),
                    ActionItemUpdated, CommandAreaOrder.Action + 20);
                command.Name = command.Description = ProcessProxy.NameOf(type);
                // The ProcessList metadata is added on top of the Action group, so the command is
                // tagged for both.
                command.AddMetadata(SessionItemType.ProcessList.ToString());
            }
        }

        protected virtual void CreateNavigateCommands()
        {
            Make("Navigate.PrevDocument", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 1, Keys.Control | Keys.PageUp);
            Make("Navigate.NextDocument", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 2, Keys.Control | Keys.PageDown);
            Make("Navigate.PrevError", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 3);
            Make("Navigate.NextError", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 4);
            Make("Navigate.FirstPage", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 5, Keys.Control | Keys.Home);
            Make("Navigate.PreviousPage", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 6, Keys.PageUp);
            // The program names this command Nagivate.NextPage (its SR constants and menus).
            Make("Nagivate.NextPage", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 7, Keys.PageDown);
            Make("Navigate.LastPage", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 8, Keys.Control | Keys.End);
            Make("Navigate.GotoPage", NavigateCommand, NavigateItemClicked, NavigateItemUpdate, 9, Keys.Control | Keys.G);
        }

        protected virtual void CreateActionCommands()
        {
            // Ranks here are explicit offsets from the Action area (+1 to +11, then +20 and +21),
            // so this order only sets the order of registration. Action.AddProcess shares
            // Action+20 with the per-type commands made by CreateProcessCommands.
            CreateActionCreateDocument();
            CreateActionSplitDocument();
            CreateActionMoveToNewFolder();
            CreateActionClearAllFields();
            Make("Action.StoreItem", ActionCommand, ActionItemClicked, ActionItemUpdated, CommandAreaOrder.Action + 10);
            Make("Action.StoreAll", ActionCommand, ActionItemClicked, ActionItemUpdated, CommandAreaOrder.Action + 11);
            CreateActionScanSampleImage();
            CreateActionImportSampleImage();
            CreateActionSetSampleImageAsDefault();
            CreateActionRunProcess();
            CreateActionAddProcessToProfile();
            Make("Action.AddProcess", ActionCommand, ActionItemClicked, ActionItemUpdated, CommandAreaOrder.Action + 20);
            // Action.TestProcess and Action.RunProcess both click OnTestProcess and differ only in
            // rank.
            Make("Action.TestProcess", ActionCommand, OnTestProcess, ActionItemUpdated, CommandAreaOrder.Action + 21);
        }

        protected virtual void CreateActionCreateDocument()
        {
            Make("Action.CreateDocument", ActionCommand, ActionItemClicked, ActionItemUpdated, CommandAreaOrder.Action + 1);
        }

        protected virtual void CreateActionSplitDocument()
        {
            Make("Action.SplitDocument", ActionCommand, ActionItemClicked, ActionItemUpdated, CommandAreaOrder.Action + 2);
        }

        protected virtual void CreateActionMoveToNewFolder()
        {
            Make("Action.MoveToNewFolder", ActionCommand, ActionItemClicked, ActionItemUpdated, CommandAreaOrder.Action + 3);
        }

        protected virtual void CreateActionClearAllFields()
        {
            Command command = Make("Action.ClearFields", ActionCommand, OnClearFields, ActionItemUpdated, CommandAreaOrder.Action + 4);
            // Clear Fields gets a second update handler after ActionItemUpdated, whose default
            // branch enables it whenever a session is open. OnUpdateActionClearFields is the place
            // where an application can change Enabled further.
            command.Update += (source, e) => OnUpdateActionClearFields(e);
        }

        protected virtual void CreateActionScanSampleImage()
        {
            Make("Action.ScanSampleImage", ActionCommand, OnScanSampleImage, ActionItemUpdated, CommandAreaOrder.Action + 5);
        }

        protected virtual void CreateActionImportSampleImage()
        {
            Make("Action.ImportSampleImage", ActionCommand, OnImportSampleImage, ActionItemUpdated, CommandAreaOrder.Action + 6);
        }

        protected virtual void CreateActionSetSampleImageAsDefault()
        {
            Make("Action.SetSampleImageAsDefault", ActionCommand, ActionItemClicked, ActionItemUpdated, CommandAreaOrder.Action + 7);
        }

        protected virtual void CreateActionRunProcess()
        {
            Make("Action.RunProcess", ActionCommand, OnTestProcess, ActionItemUpdated, CommandAreaOrder.Action + 8);
        }

        protected virtual void CreateActionAddProcessToProfile()
        {
            Make("Action.AddProcessToProfile", ActionCommand, ActionItemClicked, ActionItemUpdated, CommandAreaOrder.Action + 9);
        }

        protected virtual void CreateHelpCommands()
        {
            Make("Help.Contents", HelpCommand, HelpItemClicked, HelpItemUpdate, CommandAreaOrder.Help + 1, Keys.F1);
            Make("Help.About", HelpCommand, HelpItemClicked, HelpItemUpdate, CommandAreaOrder.Help + 2);
        }

        protected virtual void CreateOtherCommands()
        {
        }
        #endregion

        #region File, scan and help
        protected virtual void FileItemClicked(object sender, CommandClickedArgs args)
        {
            // Closing the main window also runs the FormClosed handlers that BPApplication.Run
            // attached, which save the layout and every open document.
            if (args.Command.ID == "File.Exit" && BPManager.Instance.MainForm != null)
                BPManager.Instance.MainForm.Close();
        }

        protected virtual void FileItemUpdate(object source, Command e)
        {
            e.Enabled = true;
        }

        /// <summary>
        /// The base handles no scan click. Applications override this, while ScanItemUpdate enables
        /// the scan commands only when a session with a current engine exists.
        /// </summary>
        protected virtual void ScanItemClicked(object sender, CommandClickedArgs args)
        {
        }

        protected virtual void ScanItemUpdate(object source, Command e)
        {
            e.Enabled = BPManager.Instance.CurrentSession != null && BPManager.Instance.CurrentSession.EngineManager.CurrentEngine != null;
        }

        /// <summary>
        /// Only Help.Contents acts here. Help.About is enabled but does nothing unless an override
        /// handles it.
        /// </summary>
        protected virtual void HelpItemClicked(object sender, CommandClickedArgs args)
        {
            if (args.Command.ID == "Help.Contents")
                LfHelpProvider.ShowHelp(ScanningUserGuide.Standard);
        }

        protected virtual void HelpItemUpdate(object source, Command e)
        {
            e.Enabled = true;
        }
        #endregion

        #region Edit
        protected virtual void EditItemClicked(object sender, CommandClickedArgs args)
        {
            ISessionItem item = BPManager.Instance.CurrentItem;
            switch (args.Command.ID)
            {
                case "Edit.Cut":
                case "Edit.Copy":
                    // A new list is taken, so later changes to the selection don't change the
                    // clipboard. Cut only sets the flag; the pages leave their document at Paste.
                    this.clipboard = new List<Page>(BPManager.Instance.SelectedPages);
                    this.clipboardCut = args.Command.ID == "Edit.Cut";
                    break;
                case "Edit.Paste":
                    // Paste goes into the current document or into the parent document of the
                    // current page. Any other item gives null, and Paste then does nothing.
                    Paste(item as Document ?? (item is Page ? ((Page)item).Parent as Document : null));
                    break;
                case "Edit.Rename":
                    Rename(item);
                    break;
                case "Edit.Delete":
                    // Delete on a page removes every selected page, not only the current one.
                    // Other items go to ItemProcessor.DeleteItem.
                    if (item is Page)
                        DeleteSelectedPage();
                    else if (item != null)
                        BPManager.Instance.ItemProcessor.DeleteItem(item);
                    break;
                case "Edit.DeletePage":
                    DeleteSelectedPage();
                    break;
            }
        }

        protected virtual void EditItemUpdate(object source, Command e)
        {
            ISessionItem item = BPManager.Instance.CurrentItem;
            // While the engine runs, every edit command is disabled.
            bool running = BPManager.Instance.CurrentSession != null && BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning;
            switch (e.ID)
            {
                case "Edit.Cut":
                case "Edit.Copy":
                case "Edit.DeletePage":
                    // These three need a current page, yet they act on SelectedPages.
                    e.Enabled = !running && BPManager.Instance.CurrentPage != null;
                    break;
                case "Edit.Paste":
                    e.Enabled = !running && this.clipboard.Count > 0 && (item is Document || item is Page);
                    break;
                case "Edit.Rename":
                    // Only Document and Folder items whose SessionItem allows it can be renamed.
                    // Pages and processes cannot.
                    e.Enabled = !running && item is SessionItem && ((SessionItem)item).CanRename && (item is Document || item is Folder);
                    break;
                case "Edit.Delete":
                    // Delete is enabled for the four item kinds that EditItemClicked passes on to
                    // DeleteSelectedPage or DeleteItem.
                    e.Enabled = !running && (item is Document || item is Folder || item is Page || item is ProcessProxy);
                    break;
            }
        }

        /// <summary>
        /// Takes the selected pages out of their documents and deletes their files.
        /// </summary>
        protected virtual void DeleteSelectedPage()
        {
            // The loop runs over a copy, so it doesn't depend on SelectedPages staying the same
            // while pages are removed.
            foreach (Page page in new List<Page>(BPManager.Instance.SelectedPages))
            {
                Document document = page.Parent as Document;
                if (document != null)
                {
                    // The owning document is marked modified and saved once for each page taken
                    // out. A page with no Document parent only has its files deleted.
                    document.Remove(page);
                    document.MarkModified();
                    ((IStorageItem)document).Save();
                }
                page.DeleteFiles();
                // A deleted current page hands over to the first page left in its document, or to
                // null when the document is empty or missing. Deleting the only page of a document
                // leaves CurrentPage null.
                if (BPManager.Instance.CurrentPage == page)
                    BPManager.Instance.CurrentPage = document != null && document.Count > 0 ? document[0] : null;
            }
            // The selection is cleared only after every page is gone.
            BPManager.Instance.SetSelectedPages(null);
            if (BPManager.Instance.ThumbnailViewer != null)
                BPManager.Instance.ThumbnailViewer.UpdateItem();
        }

        private void Paste(Document target)
        {
            if (target == null)
                return;
            foreach (Page page in this.clipboard)
            {
                // On Cut, the Page object itself moves: it is taken out of its source document and
                // added to the target.
                Page pasted = page;
                if (this.clipboardCut)
                {
                    Document source = page.Parent as Document;
                    if (source != null)
                        source.Remove(page);
                }
                else
                {
                    // A copy gets a new Page with the same name and duplicates of its four files.
                    // No other property of the original is carried over.
                    pasted = new Page { Name = page.Name, ImageFile = CopyFile(page.ImageFile), TextFile = CopyFile(page.TextFile),
                        LocationFile = CopyFile(page.LocationFile), AnnotationFile = CopyFile(page.AnnotationFile) };
                }
                target.Add(pasted);
            }
            // The clipboard is emptied after one paste, so EditItemUpdate disables Paste until the
            // next Cut or Copy. Only the target is marked modified and updated.
            this.clipboard.Clear();
            target.MarkModified();
            BPManager.Instance.ItemProcessor.UpdateItem(target);
            if (BPManager.Instance.ThumbnailViewer != null)
                BPManager.Instance.ThumbnailViewer.UpdateItem();
        }

        private static string CopyFile(string file)
        {
            // A null, empty or missing path is returned as it is, so the copy refers to the same
            // path. Otherwise the file is copied into its own directory under a fresh 32-hex-digit
            // GUID name with the same extension, for example scan.tif becoming the GUID followed
            // by .tif.
            if (string.IsNullOrEmpty(file) || !System.IO.File.Exists(file))
                return file;
            string copy = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(file));
            System.IO.File.Copy(file, copy);
            return copy;
        }

        private static void Rename(ISessionItem item)
        {
            // A small modal dialog is built in code: a 300 by 60 client area, the name box docked
            // at the top and OK at the bottom, which Enter presses through AcceptButton.
            using (Form form = new Form { Text = Properties.Resources.Command_Edit_Rename, FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(300, 60), StartPosition = FormStartPosition.CenterParent })
            {
                TextBox box = new TextBox { Text = item.Name, Dock = DockStyle.Top };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(box);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                // Cancelling, or confirming an empty name, leaves the item unchanged.
                if (form.ShowDialog(BPManager.Instance.MainForm) == DialogResult.OK && !string.IsNullOrEmpty(box.Text))
                {
                    item.Name = box.Text;
                    // The item processor is told that only the Name property changed.
                    BPManager.Instance.ItemProcessor.UpdateItem(item, "Name");
                }
            }
        }
        #endregion

        #region View
        protected virtual void ViewItemClicked(object sender, CommandClickedArgs args)
        {
            BPManager manager = BPManager.Instance;
            MainForm form = manager.MainForm;
            string id = args.Command.ID;
            // Pane IDs map to a pane object, and the command toggles it: an active pane closes,
            // any other pane is activated. The status bar, toolbar and restore IDs give null and
            // fall through to the branches below.
            object view = View(id);
            if (view != null && form != null)
            {
                if (form.IsActive(view))
                    form.CloseWindow(view);
                else
                    form.Activate(view);
            }
            else if (id == "View.StatusBar" && manager.StatusBar != null)
            {
                manager.StatusBar.Visible = !manager.StatusBar.Visible;
            }
            else if (id.StartsWith("View.Toolbar."))
            {
                LfToolbar toolbar = BaseProject.ToolbarSystem.GetFrameToolbar(id.Substring("View.Toolbar.".Length));
                if (toolbar != null)
                    toolbar.Visible = !toolbar.Visible;
            }
            else if (id == "View.RestoreDefault" && form != null)
            {
                // Restoring clears the saved docking and applies the application's default
                // arrangement again.
                Runtime.BPApplication.Instance.RestoreDefaultLayout();
            }
        }

        protected virtual void ViewItemUpdated(object source, Command e)
        {
            BPManager manager = BPManager.Instance;
            object view = View(e.ID);
            // Pane commands are always enabled and checked while the pane is active. The status
            // bar and toolbar commands only get Checked, and View.RestoreDefault gets neither.
            if (view != null)
            {
                e.Enabled = true;
                e.Checked = manager.MainForm != null && manager.MainForm.IsActive(view);
            }
            else if (e.ID == "View.StatusBar")
            {
                e.Checked = manager.StatusBar != null && manager.StatusBar.Visible;
            }
            else if (e.ID.StartsWith("View.Toolbar."))
            {
                LfToolbar toolbar = BaseProject.ToolbarSystem.GetFrameToolbar(e.ID.Substring("View.Toolbar.".Length));
                e.Checked = toolbar != null && toolbar.Visible;
            }
        }

        /// <summary>
        /// Only the five pane IDs map to a pane, and a null pane behaves like a non-pane ID.
        /// </summary>
        private static object View(string id)
        {
            BPManager manager = BPManager.Instance;
            switch (id)
            {
                case "View.Session": return manager.SessionTreeViewer;
                case "View.Properties": return manager.PropertyViewer;
                case "View.Thumbnails": return manager.ThumbnailViewer;
                case "View.Output": return manager.OutputViewer;
                case "View.ErrorLog": return manager.ErrorLogView;
                default: return null;
            }
        }
        #endregion

        #region Navigate
        protected virtual void NavigateItemClicked(object sender, CommandClickedArgs args)
        {
            BPManager manager = BPManager.Instance;
            // The current document is the current item itself or the parent of the current page
            // item. Without one, both indices are -1.
            List<Document> documents = manager.CurrentSession.DocumentManager.GetDocuments();
            Document current = manager.CurrentItem as Document ?? (manager.CurrentItem is Page ? ((Page)manager.CurrentItem).Parent as Document : null);
            int documentIndex = current == null ? -1 : documents.IndexOf(current);
            int pageIndex = current == null || manager.CurrentPage == null ? -1 : current.IndexOf(manager.CurrentPage);
            switch (args.Command.ID)
            {
                case "Navigate.PrevDocument":
                    // With no current document the index is -1, so NextDocument selects document 0
                    // and PrevDocument asks for -2, which SelectDocument ignores.
                    SelectDocument(documents, documentIndex - 1);
                    break;
                case "Navigate.NextDocument":
                    SelectDocument(documents, documentIndex + 1);
                    break;
                case "Navigate.PrevError":
                case "Navigate.NextError":
                    int step = args.Command.ID == "Navigate.NextError" ? 1 : -1;
                    // The search starts next to the current document and calls Validate on each
                    // document it passes, stopping at the first invalid one. For current index 2
                    // of 5, NextError checks 3 and then 4. With no current document, PrevError
                    // starts at -2 and checks nothing.
                    for (int i = documentIndex + step; i >= 0 && i < documents.Count; i += step)
                    {
                        documents[i].Validate();
                        if (!documents[i].IsValid)
                        {
                            SelectDocument(documents, i);
                            break;
                        }
                    }
                    break;
                case "Navigate.FirstPage":
                    SelectPage(current, 0);
                    break;
                case "Navigate.PreviousPage":
                    SelectPage(current, pageIndex - 1);
                    break;
                // This case matches the Nagivate.NextPage ID that CreateNavigateCommands
                // registers.
                case "Nagivate.NextPage":
                    SelectPage(current, pageIndex + 1);
                    break;
                case "Navigate.LastPage":
                    // Three pages give index 2. With no document, -1 is passed and ignored.
                    SelectPage(current, current == null ? -1 : current.Count - 1);
                    break;
                case "Navigate.GotoPage":
                    if (current != null)
                        SelectPage(current, ShowGotoPageDialog(pageIndex, current.Count));
                    break;
            }
        }

        protected virtual void NavigateItemUpdate(object source, Command e)
        {
            BPManager manager = BPManager.Instance;
            // The ID suffix picks the rule: IDs ending in Document or Error need a session with
            // documents, and the page commands need a current page.
            e.Enabled = manager.CurrentSession != null
                && (e.ID.EndsWith("Document") || e.ID.EndsWith("Error") ? manager.CurrentSession.DocumentManager.Count > 0 : manager.CurrentPage != null);
        }

        private static void SelectDocument(List<Document> documents, int index)
        {
            // An index out of range is ignored, so the first and last documents simply stay
            // selected.
            if (index >= 0 && index < documents.Count)
                BPManager.Instance.ItemProcessor.SelectItem(documents[index]);
        }

        private static void SelectPage(Document document, int index)
        {
            if (document != null && index >= 0 && index < document.Count)
                BPManager.Instance.CurrentPage = document[index];
        }

        /// <summary>
        /// Asks for a page; returns its index, or the current index when the user cancels.
        /// </summary>
        protected virtual int ShowGotoPageDialog(int pageIndex, int totalPages)
        {
            return pageIndex;
        }
        #endregion

        #region Action
        /// <summary>
        /// Action.CreateDocument asks for confirmation unless an override returns false.
        /// Action.SplitDocument never asks.
        /// </summary>
        protected virtual bool ShouldPromptToCreateDocument
        {
            get { return true; }
        }

        protected virtual void ActionItemClicked(object sender, CommandClickedArgs args)
        {
            BPManager manager = BPManager.Instance;
            ISessionItem item = manager.CurrentItem;
            // What is still being typed in the property pane is stored with the item.
            if (args.Command.ID.StartsWith("Action.Store") && manager.PropertyViewer != null)
                manager.PropertyViewer.Save();
            switch (args.Command.ID)
            {
                case "Action.StoreItem":
                    // Only revision items can be stored on their own. Action.StoreAll stores the
                    // whole document manager.
                    if (item is IRevisionItem)
                        manager.SessionProcessor.StoreItem((IRevisionItem)item);
                    break;
                case "Action.StoreAll":
                    manager.SessionProcessor.StoreItem(manager.CurrentSession.DocumentManager);
                    break;
                case "Action.AddProcess":
                    // The process type comes as the click's parameter, or as its only argument.
                    Type type = (args.Parameter ?? sender) as Type;
                    if (type != null)
                        OnActionAddProcess(type);
                    break;
                case "Action.SplitDocument":
                case "Action.CreateDocument":
                    if (args.Command.ID == "Action.CreateDocument" && ShouldPromptToCreateDocument
                        && BPManager.ShowMessageBox(Properties.Resources.ConfirmCreateDocument, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        break;
                    MovePagesToNewDocument(args.Command.ID == "Action.SplitDocument");
                    break;
                case "Action.MoveToNewFolder":
                    MoveDocumentToNewFolder();
                    break;
            }
        }

        protected virtual void ActionItemUpdated(object source, Command e)
        {
            BPManager manager = BPManager.Instance;
            ISessionItem item = manager.CurrentItem;
            switch (e.ID)
            {
                case "Action.StoreItem":
                    // An empty DocumentRevision cannot be stored.
                    e.Enabled = item is IRevisionItem && !(item is DocumentRevision && ((DocumentRevision)item).Count == 0);
                    break;
                case "Action.StoreAll":
                    e.Enabled = manager.CurrentSession != null && manager.CurrentSession.DocumentManager.Count > 0;
                    break;
                case "Action.CreateDocument":
                case "Action.SplitDocument":
                case "Action.MoveToNewFolder":
                    // These need a current page inside a Document. The actions themselves then
                    // quietly return without a folder, or without a repository for
                    // MoveToNewFolder.
                    e.Enabled = manager.CurrentPage != null && manager.CurrentPage.Parent is Document;
                    break;
                default:
                    e.Enabled = manager.CurrentSession != null;
                    break;
            }
        }

        /// <summary>
        /// Moves the selected pages (or, when splitting, the pages from the current one on) into a
        /// new document in the same folder.
        /// </summary>
        private static void MovePagesToNewDocument(bool split)
        {
            BPManager manager = BPManager.Instance;
            Document source = manager.CurrentPage == null ? null : manager.CurrentPage.Parent as Document;
            Folder folder = source == null ? null : source.Parent as Folder;
            if (folder == null)
                return;
            // Creating moves the selected pages, while splitting moves the current page and every
            // page after it. On page index 2 of 5, a split moves pages 2, 3 and 4.
            List<Page> pages = split ? new List<Page>() : new List<Page>(manager.SelectedPages);
            if (split)
            {
                for (int i = source.IndexOf(manager.CurrentPage); i < source.Count; i++)
                    pages.Add(source[i]);
            }
            DocumentClass documentClass = manager.FindDocumentClass();
            // The new document copies the source's name, template, field values and volume, and is
            // registered with the storage manager before any page moves.
            Document document = documentClass.CreateDocument();
            document.Name = source.Name;
            document.Fields.Template = source.Fields.Template;
            document.Fields.FieldValueStore.Assign(source.Fields.FieldValueStore);
            document.Volume = source.Volume;
            manager.SessionProcessor.StorageManager.AddDocument(document);
            // Pages move in order, and the source can be left empty; unlike in
            // MoveDocumentToNewFolder, it stays.
            foreach (Page page in pages)
            {
                source.Remove(page);
                document.Add(page);
            }
            // The document is added through the item processor, selected, and then also added to
            // the folder itself, before both documents are saved.
            manager.ItemProcessor.AddItem(folder, document, new Runtime.AddItemOptions { SelectAfterAdd = true });
            folder.Add(document);
            ((IStorageItem)document).Save();
            ((IStorageItem)source).Save();
        }

        /// <summary>
        /// Moves the current document into the folder chosen in the repository's folder browser,
        /// the folder it is then stored in; the folder it leaves empty goes.
        /// </summary>
        private static void MoveDocumentToNewFolder()
        {
            BPManager manager = BPManager.Instance;
            Document document = manager.CurrentPage == null ? null : manager.CurrentPage.Parent as Document;
            Folder source = document == null ? null : document.Parent as Folder;
            Repository repository = source == null ? null : source.Parent as Repository;
            if (repository == null)
                return;
            IObnevioDocumentClass documentClass = (IObnevioDocumentClass)manager.FindDocumentClass();
            // An empty path means the browse was cancelled, and nothing moves.
            string path = ObnevioDocumentClassHelper.BrowseForFolder(documentClass.ConnectionFactory, documentClass.ConnectionInfo);
            if (string.IsNullOrEmpty(path))
                return;
            // The document leaves its old folder and the session tree before its new place is
            // decided.
            source.Remove(document);
            if (manager.SessionTreeViewer != null)
                manager.SessionTreeViewer.RemoveItem(document);
            // A folder the repository doesn't yet have is created with the runtime type of the old
            // folder and its parameterless constructor, named by the path.
            Folder folder = repository.GetFolder(path);
            if (folder == null)
            {
                // A folder of the kind the program makes, as the one the document leaves.
                folder = (Folder)Activator.CreateInstance(source.GetType());
                folder.Name = path;
                manager.ItemProcessor.AddItem(repository, folder);
            }
            manager.ItemProcessor.AddItem(folder, document, new Runtime.AddItemOptions { SelectAfterAdd = true });
            // The old folder is deleted once it is left empty.
            if (source.Count == 0)
                manager.ItemProcessor.DeleteItem(source);
            ((IStorageItem)document).Save();
        }

        protected virtual void OnActionAddProcess(Type type)
        {
        }

        protected virtual void OnTestProcess(object sender, CommandClickedArgs args)
        {
        }

        protected virtual void OnClearFields(object sender, CommandClickedArgs args)
        {
        }

        protected virtual void OnUpdateActionClearFields(Command e)
        {
        }

        protected virtual void OnScanSampleImage(object sender, CommandClickedArgs args)
        {
        }

        protected virtual void OnImportSampleImage(object sender, CommandClickedArgs args)
        {
        }

        /// <summary>
        /// Shows the rotated thumbnails again.
        /// </summary>
        protected virtual void RotateSelectedThumbnails(bool rotateLeft)
        {
            // The thumbnail pane redraws each selected page.
            if (BPManager.Instance.ThumbnailViewer != null)
            {
                foreach (Page page in BPManager.Instance.SelectedPages)
                    BPManager.Instance.ThumbnailViewer.UpdatePage(page);
            }
        }
        #endregion

        public IEnumerator<Command> GetEnumerator()
        {
            // Enumeration walks this set's list, not the command manager, so refused commands
            // never appear.
            return this.commands.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
