using System.Collections.Generic;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.Scanning.StandardMode;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.Scanning.Basic
{
    /// <summary>
    /// The basic scanning application: one document at a time, shown with its properties, with
    /// the basic menu and toolbars.
    /// </summary>
    public class BasicApplication : ScanningApplication
    {
        public static BasicApplication Create()
        {
            return (BasicApplication)BPApplication.CreateInstance(typeof(BasicApplication), new BasicApplicationInfo());
        }

        public override ScanningApplicationType ApplicationType
        {
            get { return ScanningApplicationType.Basic; }
        }

        protected override void OnCreateMainForm()
        {
            System.IO.Directory.CreateDirectory(AppInfo.SettingsPath);
            MainForm = CreateScanningForm();
            IImageViewer display = CreateDisplayControl();
            BPManager.Instance.OutputViewer = CreateOutputView();
            BPManager.Instance.OutputMessageViewer = (IOutputMessageView)BPManager.Instance.OutputViewer;
            BPManager.Instance.ImageViewer = display;
            BPManager.Instance.TextViewer = display as ITextViewer;
            BPManager.Instance.PropertyViewer = CreatePropertyViewer();
            // Not shown in basic mode; the property viewer gives the focus back to it.
            BPManager.Instance.SessionTreeViewer = CreateSessionTreeViewer();

            BasicScanningCommands commands = new BasicScanningCommands(MainForm.RightToLeft);
            commands.Create();
            ImageCommands imageCommands = new ImageCommands(MainForm.RightToLeft);
            imageCommands.Create();
            commands.AddCommands((IEnumerable<Command>)imageCommands);

            BPManager.Instance.SessionFactory = new BasicSessionFactory();
            BPManager.Instance.SessionProcessor = new ScanSessionProcessor();
            BPManager.Instance.ItemProcessor = new BasicModeItemProcessor();
            BPManager.Instance.Commands = commands;
            // The folder browser toolbar shows the settings' volume when it is built.
            ReadSettings();

            DisplayUpperToolbar upper = new DisplayUpperToolbar();
            DisplayLowerToolbar lower = new DisplayLowerToolbar();
            ((DisplayControl)display).SetToolbars(upper, lower);
            BPManager.Instance.InitializeUI(new BasicMenu(),
                new BPToolbar[] { new BasicToolbar(), new SuperBasicToolbar() },
                new BPToolbar[] { upper, lower },
                new BPStatusBar());
            // Basic mode's item processor shows the session's first item (a recovered document's
            // page) through the property viewer's and the display's windows, so they exist first.
            BPManager.Instance.PropertyViewer.Control.CreateControl();
            ((Control)display).CreateControl();
            BPManager.Instance.OpenNewSession();
            base.OnCreateMainForm();
        }

        protected override void ArrangeDefaultLayout(AbstractUIForm form)
        {
            base.ArrangeDefaultLayout(form);
            form.SetDockedSize(BPManager.Instance.PropertyViewer, new System.Drawing.Size(280, 400));
            form.DockTo(BPManager.Instance.PropertyViewer, null, form.RightToLeft == RightToLeft.Yes ? DockLocation.Left : DockLocation.Right);
            form.DockTo(BPManager.Instance.OutputViewer, null, DockLocation.Bottom);
            form.CloseWindow(BPManager.Instance.OutputViewer);
            form.DockTo(BPManager.Instance.ImageViewer, null, DockLocation.Fill);
            form.SetToolWindowState(BPManager.Instance.ImageViewer, ToolWindowState.DocumentWindow);
        }

        /// <summary>
        /// Where basic mode keeps its own settings and layout.
        /// </summary>
        private class BasicApplicationInfo : StandardApplicationInfo
        {
            public override string SettingsFilePath
            {
                get { return SettingsPath + string.Format(SR.BasicSettingsFile, System.Globalization.CultureInfo.CurrentUICulture.Name); }
            }

            public override string LayoutPath
            {
                get { return SettingsPath + SR.BasicLayoutFile; }
            }
        }
    }
}
