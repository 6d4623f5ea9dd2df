using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Holds the running application's parts: main window, views, session, factories, processors,
    /// commands, menus and toolbars, and the item and page the user is on.
    /// </summary>
    public class BPManager : IServiceProvider
    {
        private static readonly BPManager instance = new BPManager();
        private readonly Dictionary<string, LfToolbar> toolbars = new Dictionary<string, LfToolbar>();
        private readonly List<Page> selectedPages = new List<Page>();
        private ISessionItem currentItem;
        private Page currentPage;
        private Timer updateTimer;

        /// <summary>
        /// Raised when the current item changes.
        /// </summary>
        public event EventHandler CurrentItemChanged;

        public static BPManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Whether an application has been created.
        /// </summary>
        public static bool IsApplicationCreated
        {
            get { return BPApplication.Instance != null; }
        }

        public static BPApplication Application
        {
            get { return BPApplication.Instance; }
        }

        public MainForm MainForm
        {
            get { return BPApplication.Instance == null ? null : BPApplication.Instance.MainForm; }
        }

        public ISessionTreeViewer SessionTreeViewer { get; set; }
        public IBackendItemWithKey ErrorLogView { get; set; }
        public ThumbnailsDisplay ThumbnailViewer { get; set; }
        public IOutputView OutputViewer { get; set; }
        public IOutputMessageView OutputMessageViewer { get; set; }
        public IImageViewer ImageViewer { get; set; }
        public ITextViewer TextViewer { get; set; }
        public IPropertyViewer PropertyViewer { get; set; }
        public SessionFactory SessionFactory { get; set; }
        public SessionProcessor SessionProcessor { get; set; }
        public ItemProcessor ItemProcessor { get; set; }
        public BPCommands Commands { get; set; }
        public BPStatusBar StatusBar { get; private set; }
        public BPMainMenu MainMenu { get; private set; }
        public ISession CurrentSession { get; private set; }

        /// <summary>
        /// The application's options; the application's settings object when it provides them.
        /// </summary>
        public IBPOptions Options { get; set; }

        public Dictionary<string, LfToolbar> Toolbars
        {
            get { return this.toolbars; }
        }

        /// <summary>
        /// The item shown in the property pane and selected in the tree.
        /// </summary>
        public ISessionItem CurrentItem
        {
            get { return this.currentItem; }
            set
            {
                this.currentItem = value;
                if (value is Page)
                    this.currentPage = (Page)value;
                else if (value is Document && (this.currentPage == null || this.currentPage.Parent != value))
                    this.currentPage = ((Document)value).Count > 0 ? ((Document)value)[0] : null;
                if (CurrentItemChanged != null)
                    CurrentItemChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The designer of the current item.
        /// </summary>
        public BPItemDesigner CurrentItemDesigner
        {
            get { return BPItemDesigner.GetDesigner(this.currentItem); }
        }

        public Page CurrentPage
        {
            get { return this.currentPage; }
            set
            {
                this.currentPage = value;
                if (value != null && ImageViewer != null)
                    ImageViewer.CurrentImageFile = value.ImageFile;
                if (value != null && TextViewer != null)
                    TextViewer.CurrentTextFile = value.TextFile;
                if (value != null && ImageViewer is IAnnotationViewer)
                    ((IAnnotationViewer)ImageViewer).LoadAnnotations(value.AnnotationFile);
            }
        }

        /// <summary>
        /// The pages selected among the thumbnails; the current page when none are.
        /// </summary>
        public IList<Page> SelectedPages
        {
            get
            {
                if (this.selectedPages.Count == 0 && this.currentPage != null)
                    return new List<Page> { this.currentPage };
                return this.selectedPages;
            }
        }

        public void SetSelectedPages(IEnumerable<Page> pages)
        {
            this.selectedPages.Clear();
            if (pages != null)
                this.selectedPages.AddRange(pages);
        }

        /// <summary>
        /// Puts the menu bar, the toolbars and the status bar on the main window. Frame toolbars
        /// go in the window's toolbar panel; display toolbars are shown by their view.
        /// </summary>
        public void InitializeUI(BPMainMenu mainMenu, BPToolbar[] frameToolbars, BPToolbar[] displayToolbars, BPStatusBar statusBar)
        {
            MainMenu = mainMenu;
            StatusBar = statusBar;
            foreach (BPToolbar toolbar in frameToolbars)
            {
                this.toolbars[toolbar.Id] = toolbar;
                BaseProject.ToolbarSystem.AddFrameToolbar(toolbar.Id, toolbar);
            }
            // The menu lists the frame toolbars known when it is built, each by its show/hide command.
            if (Commands != null)
                foreach (string id in BaseProject.ToolbarSystem.GetFrameToolbarIDs())
                    Commands.CreateToolbarCommand(BaseProject.ToolbarSystem.GetFrameToolbar(id));
            mainMenu.Construct();
            foreach (BPToolbar toolbar in displayToolbars)
                this.toolbars[toolbar.Id] = toolbar;
            if (MainForm != null)
                MainForm.SetMenuAndToolbars(mainMenu.MainMenu.GenerateMenuStrip(), frameToolbars, statusBar);
            // Commands show their state through their items; refresh it while the program idles,
            // also of the commands a toolbar holds itself (its text boxes and lists).
            this.updateTimer = new Timer();
            this.updateTimer.Interval = 300;
            this.updateTimer.Tick += (sender, e) =>
            {
                BaseProject.CommandManager.UpdateCommands(this);
                foreach (LfToolbar toolbar in this.toolbars.Values)
                    foreach (LfToolbarItem item in toolbar.Items)
                        if (item.Command != null && BaseProject.CommandManager[item.Command.ID] != item.Command)
                            item.Command.RefreshState(this);
            };
            this.updateTimer.Start();
        }

        /// <summary>
        /// Starts a new session: its document class is set up, the tree shows it, and the
        /// processor's startup item is selected.
        /// </summary>
        public void OpenNewSession()
        {
            if (BPApplication.Instance != null)
                BPApplication.Instance.OnOpeningSession();
            CurrentSession = SessionFactory.CreateSession();
            foreach (DocumentClass documentClass in CurrentSession.ClassManager)
                documentClass.Initialize();
            if (Commands != null)
                Commands.CreateProcessCommands(FindDocumentClass());
            if (SessionTreeViewer != null)
            {
                SessionTreeViewer.Clear();
                SessionTreeViewer.AddItem(null, CurrentSession);
            }
            if (SessionProcessor != null)
                SessionProcessor.OnSessionOpened();
        }

        /// <summary>
        /// The session's first document class.
        /// </summary>
        public DocumentClass FindDocumentClass()
        {
            return CurrentSession == null || CurrentSession.ClassManager.Count == 0 ? null : CurrentSession.ClassManager[0];
        }

        public object GetService(Type serviceType)
        {
            if (serviceType.IsInstanceOfType(this))
                return this;
            if (Options != null && serviceType.IsInstanceOfType(Options))
                return Options;
            return null;
        }

        public static void ShowErrorBox(string message)
        {
            RtlMessageBox.Show(instance.MainForm, message, BaseProject.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowMessageBox(string message)
        {
            return ShowMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowMessageBox(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return RtlMessageBox.Show(instance.MainForm, message, BaseProject.Name, buttons, icon);
        }
    }
}
