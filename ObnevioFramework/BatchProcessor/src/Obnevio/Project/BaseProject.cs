using System;
using System.Threading;
using System.Windows.Forms;

namespace Obnevio.Project
{
    /// <summary>
    /// The program-wide parts of the project: its name, the commands, menus and toolbars, and the
    /// error channel every part reports errors through.
    /// </summary>
    public static class BaseProject
    {
        private static readonly CommandManager commandManager = new CommandManager();
        private static readonly MenuSystem menuSystem = new MenuSystem();
        private static readonly ToolbarSystem toolbarSystem = new ToolbarSystem();
        private static Thread uiThread;

        /// <summary>
        /// Raised for every error reported through ShowErrorMessage. ReportedInUI tells whether
        /// the error has already been shown to the user.
        /// </summary>
        public static event EventHandler<ErrorEventArgs> ShowError;

        /// <summary>
        /// Raised by ResetProjectDataCache, so cached repository data is read again.
        /// </summary>
        public static event EventHandler DataCacheReset;

        public static string Name { get; set; }

        public static CommandManager CommandManager
        {
            get { return commandManager; }
        }

        public static MenuSystem MenuSystem
        {
            get { return menuSystem; }
        }

        public static ToolbarSystem ToolbarSystem
        {
            get { return toolbarSystem; }
        }

        /// <summary>
        /// Marks the calling thread as the one that runs the windows.
        /// </summary>
        public static void SetUIThread()
        {
            uiThread = Thread.CurrentThread;
        }

        public static void ShowErrorMessage(Exception exception)
        {
            ShowErrorMessage(exception, false);
        }

        public static void ShowErrorMessage(Exception exception, bool reportedInUI)
        {
            EventHandler<ErrorEventArgs> handler = ShowError;
            if (handler != null)
                handler(null, new ErrorEventArgs(exception, exception == null ? null : exception.Message, reportedInUI));
        }

        public static void ShowErrorMessage(string message, Exception exception, bool reportedInUI)
        {
            EventHandler<ErrorEventArgs> handler = ShowError;
            if (handler != null)
                handler(null, new ErrorEventArgs(exception, message, reportedInUI));
        }

        public static void ResetProjectDataCache()
        {
            if (DataCacheReset != null)
                DataCacheReset(null, EventArgs.Empty);
        }

        /// <summary>
        /// Lets pending window messages run; on another thread it yields for a moment instead.
        /// </summary>
        public static void DoEvents()
        {
            if (uiThread == null || uiThread == Thread.CurrentThread)
                Application.DoEvents();
            else
                Thread.Sleep(10);
        }
    }

    public enum HelpProviderMethod
    {
        Online,
        Merged
    }

    /// <summary>
    /// Opens help topics. Controls registered with a keyword open that topic on F1.
    /// </summary>
    public static class LfHelpProvider
    {
        private static readonly System.Collections.Generic.Dictionary<Control, string> registered =
            new System.Collections.Generic.Dictionary<Control, string>();

        public static HelpProviderMethod ProviderMethod { get; set; }

        /// <summary>
        /// Whether the online help may be checked for before it is opened.
        /// </summary>
        public static bool CanCheckForInternet { get; set; }

        /// <summary>
        /// Where topics are found; a topic is opened as this address followed by the topic name.
        /// </summary>
        public static string HelpUrl { get; set; }

        public static void RegisterControl(Control control)
        {
            RegisterControl(control, control.Name);
        }

        public static void RegisterControl(Control control, string keyword)
        {
            if (!registered.ContainsKey(control))
            {
                control.HelpRequested += OnHelpRequested;
                control.Disposed += (sender, e) => UnregisterControl(control);
            }
            registered[control] = keyword;
        }

        public static void UnregisterControl(Control control)
        {
            control.HelpRequested -= OnHelpRequested;
            registered.Remove(control);
        }

        private static void OnHelpRequested(object sender, HelpEventArgs e)
        {
            string keyword;
            if (registered.TryGetValue((Control)sender, out keyword))
            {
                ShowHelp(keyword);
                e.Handled = true;
            }
        }

        public static bool IsControlRegistered(Control control)
        {
            return registered.ContainsKey(control);
        }

        public static void ShowHelp(string topic)
        {
            if (string.IsNullOrEmpty(HelpUrl) || string.IsNullOrEmpty(topic))
                return;
            try
            {
                System.Diagnostics.Process.Start(HelpUrl + topic);
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex);
            }
        }
    }

    /// <summary>
    /// The help topics of the scanning user guide.
    /// </summary>
    public static class ScanningUserGuide
    {
        public const string Standard = "Standard";
        public const string ApplicationOptionSettings = "Application_Option_Settings";
        public const string InsertBlankPageActionDialog = "Insert_Blank_Page";
        public const string Options_GeneralTab = "Options_General_Tab";
        public const string PdfMakerProcessBasic = "PDF_Maker_Process_Basic";
        public const string ScannedDocumentSettings = "Scanned_Document_Settings";
        public const string ScanningOptionsDialog = "Scanning_Options";
    }
}
