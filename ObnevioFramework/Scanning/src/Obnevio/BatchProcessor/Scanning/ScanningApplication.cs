using System;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.Scanning
{
    /// <summary>
    /// A scanning application: it runs on the repository connection it is given, reads its
    /// settings from the user's trustee attributes before the window is built, and saves them
    /// when the window closes.
    /// </summary>
    public abstract class ScanningApplication : BPApplication
    {
        private ITrusteeInfoProvider trusteeInfo;
        private ScanningSplashScreen splash;

        /// <summary>
        /// The connection to the repository the scanned documents are stored in.
        /// </summary>
        public static IConnectionFactory ConnectionFactory { get; set; }

        public ScanSettings Settings { get; set; }

        public abstract ScanningApplicationType ApplicationType { get; }

        public override void Run()
        {
            // The splash shows each step of the start until the main window is shown.
            this.splash = new ScanningSplashScreen { StartPosition = FormStartPosition.CenterScreen };
            this.splash.Show();
            ShowStep(Resources.SplashScreenCreateUI);
            ScanSettings.Current = Settings;
            BPManager.Instance.Options = Settings;
            LfHelpProvider.HelpUrl = Settings.CommandLine.CustomHelpUrl;
            // Refreshing the caches drops the repository information, which is read again on use.
            BaseProject.DataCacheReset += (sender, e) => LfApiProvider.Shutdown();
            base.Run();
        }

        /// <summary>
        /// Reads the settings once the processor and commands exist and before the session (whose
        /// document class starts from the settings) is opened.
        /// </summary>
        protected override void OnOpeningSession()
        {
            ReadSettings();
        }

        /// <summary>
        /// Reads the settings from the user's trustee attributes, once.
        /// </summary>
        protected void ReadSettings()
        {
            if (this.trusteeInfo == null)
            {
                ShowStep(Resources.SplashScreenLoadSettings);
                this.trusteeInfo = ConnectionFactory.CreateTrusteeInfoProvider(null);
                Settings.ReadSettings(this.trusteeInfo, LfApiProvider.InfoProvider);
            }
        }

        /// <summary>
        /// Runs after the override has built the window and opened the session: the saved engine
        /// (or the first one available) becomes current and the saved processes are loaded.
        /// </summary>
        protected override void OnCreateMainForm()
        {
            MainForm.Shown += (sender, e) => this.splash.Close();
            ShowStep(Resources.SplashScreenStarting);
            EngineManager engines = BPManager.Instance.CurrentSession.EngineManager;
            if (!string.IsNullOrEmpty(Settings.EngineXml))
            {
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new System.IO.StringReader(Settings.EngineXml)))
                    engines.ReadXml(reader, AppInfo.Version, BPManager.Instance);
            }
            Type engine = engines.CurrentEngine != null ? engines.CurrentEngine.GetType() : null;
            if (engine == null)
            {
                foreach (string name in engines.AvailableEngineNames)
                {
                    engine = engines.GetEngineTypeFromName(name);
                    break;
                }
            }
            BPManager.Instance.SessionProcessor.ChangeEngine(engine);
            ShowStep(Resources.SplashScreenInitializing);
            OnLoadProcesses(Settings.ProcessXml);
            ShowStep(Resources.SplashScreenLoadUISettings);
            base.OnCreateMainForm();
        }

        /// <summary>
        /// Shows the step the start is at on the splash screen with one dot more (its timer ticks
        /// only where messages are handled), which paints at once. No other message is handled,
        /// so a close request waits until Application.Run.
        /// </summary>
        private void ShowStep(string message)
        {
            this.splash.StatusMessage = message;
            this.splash.HandleTick(this, EventArgs.Empty);
            Paint(this.splash);
        }

        /// <summary>
        /// Paints the control and each control in it now (Refresh paints only the control itself).
        /// </summary>
        private static void Paint(Control control)
        {
            control.Refresh();
            foreach (Control child in control.Controls)
                Paint(child);
        }

        /// <summary>
        /// The display shows the image and text in the layout and splitter place saved last.
        /// </summary>
        protected override void OnFormLoaded(AbstractUIForm form)
        {
            base.OnFormLoaded(form);
            DisplayControl display = BPManager.Instance.ImageViewer as DisplayControl;
            if (display != null)
            {
                display.DisplayStyle = Settings.DisplaySettings.ImageOrientation;
                display.SplitterRatio = Settings.DisplaySettings.ImageTextSplitterDistance;
            }
        }

        /// <summary>
        /// The default layout is docked even where the settings had a stored one.
        /// </summary>
        public override void RestoreDefaultLayout()
        {
            Settings.LoadDefaultLayout = true;
            base.RestoreDefaultLayout();
        }

        protected override void SaveSettings()
        {
            base.SaveSettings();
            DisplayControl display = BPManager.Instance.ImageViewer as DisplayControl;
            if (display != null)
            {
                Settings.DisplaySettings.ImageOrientation = display.DisplayStyle;
                Settings.DisplaySettings.ImageTextSplitterDistance = display.SplitterRatio;
            }
            try
            {
                Settings.SaveSettings(this.trusteeInfo, LfApiProvider.InfoProvider);
                this.trusteeInfo.Update();
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex);
            }
        }

        protected virtual ScanningMainForm CreateScanningForm()
        {
            return new ScanningMainForm();
        }

        protected virtual IImageViewer CreateDisplayControl()
        {
            return new DisplayControl();
        }

        protected virtual ISessionTreeViewer CreateSessionTreeViewer()
        {
            return new SessionTreeViewer();
        }

        protected virtual IBackendItemWithKey CreateErrorLog()
        {
            return new ErrorLogView();
        }

        protected virtual ThumbnailsDisplay CreateThumbnailViewer()
        {
            return new ThumbnailsDisplay();
        }

        protected virtual IOutputView CreateOutputView()
        {
            return new OutputView();
        }

        protected virtual IPropertyViewer CreatePropertyViewer()
        {
            return new ScanningPropertyViewer();
        }
    }
}
