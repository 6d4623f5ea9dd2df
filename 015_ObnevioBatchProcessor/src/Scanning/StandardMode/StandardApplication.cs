using System.Collections.Generic;
using System.Windows.Forms;
using Obnevio.Base;
using Obnevio.UI;
using Obnevio.Project;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.UI;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.RepositoryAccess;
using ScanLogging = Obnevio.BatchProcessor.Scanning.Logging;
using System.Threading;
using System.IO;

namespace Obnevio.BatchProcessor.Scanning.StandardMode
{
	/// <summary>
	/// Class that creates all of the objects needed to run a scanning session.
	/// </summary>
	public class StandardApplication : ScanningApplication
	{
		/// <summary>
		/// Create an instance of BPApplication.
		/// </summary>
		/// <returns>BPApplication</returns>
		public static StandardApplication Create()
		{
			// The cast holds because the type passed to CreateInstance is StandardApplication.
			return (StandardApplication)BPApplication.CreateInstance(typeof(StandardApplication), new StandardApplicationInfo());
		}

		/// <summary>
		/// Returns type of this application.
		/// </summary>
		public override ScanningApplicationType ApplicationType
		{
			get
			{
				return ScanningApplicationType.Standard;
			}
		}

		/// <summary>
		/// Create the main form of the application.
		/// </summary>
		protected override void OnCreateMainForm()
		{
			// Settings, layout and document files live under this folder, so it must exist before
			// anything saves there.
			if (!Directory.Exists(AppInfo.SettingsPath))
			{
				Directory.CreateDirectory(AppInfo.SettingsPath);
			}

			ScanningMainForm form = CreateScanningForm();
			MainForm = form;
			// With Store On Close on, closing while documents wait to be stored asks first; those
			// left stay for the next start.
			form.FormClosing += (sender, e) => e.Cancel |= ScanSettings.Current.GetUISetting(ScanningUISettings.PromptStoreDocuments)
				&& BPManager.Instance.CurrentSession.DocumentManager.GetDocuments().Count > 0
				&& BPManager.ShowMessageBox(Resources.ClosingMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;

			// Built before the managers so ImageViewer and TextViewer share the same control.
			IImageViewer ibv = CreateDisplayControl();
			if (ibv.CurrentImageFile == null)
			{
			}

			BPManager.Instance.SessionTreeViewer = CreateSessionTreeViewer();
			BPManager.Instance.ErrorLogView = CreateErrorLog();
			BPManager.Instance.ThumbnailViewer = CreateThumbnailViewer();
			BPManager.Instance.OutputViewer = CreateOutputView();
			// Output viewer must implement IOutputMessageView, or this cast throws.
			BPManager.Instance.OutputMessageViewer = (IOutputMessageView)BPManager.Instance.OutputViewer;
			BPManager.Instance.ImageViewer = ibv;
			// Null when the display control does not implement ITextViewer.
			BPManager.Instance.TextViewer = ibv as ITextViewer;
			BPManager.Instance.PropertyViewer = CreatePropertyViewer();
			// Properties pane gets the first tab stop.
			BPManager.Instance.PropertyViewer.Control.TabIndex = 0;

			StandardScanningCommands Commands = new StandardScanningCommands(MainForm.RightToLeft);
			Commands.Create();
			ImageCommands imageCommands = new ImageCommands(MainForm.RightToLeft);
			imageCommands.Create();
			// Image commands merge into the scanning command set, which becomes the one command
			// list the UI uses.
			Commands.AddCommands((IEnumerable<Command>)imageCommands);

			BPManager.Instance.SessionFactory = new ScanSessionFactory();
			BPManager.Instance.SessionProcessor = new ScanSessionProcessor();
			BPManager.Instance.ItemProcessor = new ScanningItemProcessor();
			BPManager.Instance.Commands = Commands;

			DisplayUpperToolbar upper = new DisplayUpperToolbar();
			DisplayLowerToolbar lower = new DisplayLowerToolbar();
			((DisplayControl)BPManager.Instance.ImageViewer).SetToolbars(upper, lower);

			BPManager.Instance.InitializeUI(new ScanMenu(),
				new BPToolbar[] { new ScanToolbar() },
				new BPToolbar[] { upper, lower },
				new BPStatusBar());

			// A session must exist before the base form setup, since handlers read
			// ScanSession.CurrentDocumentClass.
			BPManager.Instance.OpenNewSession();

			base.OnCreateMainForm();
		}

		/// <summary>
		/// Arrange the default layout for the scanning form.
		/// </summary>
		/// <param name="form">The scanning form.</param>
		protected override void ArrangeDefaultLayout(AbstractUIForm form)
		{
			base.ArrangeDefaultLayout(form);
			ScanSettings settings = ScanSettings.Current;

			bool loadLayout = settings.LoadDefaultLayout;
			// Docking only when a default layout is requested and the form still exists; the float
			// settings below apply either way.
			if (!form.IsDisposed && loadLayout)
			{
				// Right-to-left mirrors the tree and properties sides.
				if (form.RightToLeft == RightToLeft.No) //LTR
				{
					form.DockTo(BPManager.Instance.SessionTreeViewer, null, DockLocation.Left);
					// Size is set before docking so the properties pane opens 250 by 400.
					form.SetDockedSize(BPManager.Instance.PropertyViewer, new System.Drawing.Size(250, 400));
					form.DockTo(BPManager.Instance.PropertyViewer, null, DockLocation.Right);
				}
				else // RTL
				{
					form.DockTo(BPManager.Instance.SessionTreeViewer, null, DockLocation.Right);
					form.SetDockedSize(BPManager.Instance.PropertyViewer, new System.Drawing.Size(250, 400));
					form.DockTo(BPManager.Instance.PropertyViewer, null, DockLocation.Left);
				}
				form.DockTo(BPManager.Instance.OutputViewer, null, DockLocation.Bottom);
				form.DockTo(BPManager.Instance.ErrorLogView, BPManager.Instance.OutputViewer, DockLocation.Top);
				// Thumbnails dock against the message view, the same object as the output viewer,
				// and stay open while error log and output are closed.
				form.DockTo(BPManager.Instance.ThumbnailViewer, BPManager.Instance.OutputMessageViewer, DockLocation.Top);
				BPManager.Instance.MainForm.CloseWindow(BPManager.Instance.ErrorLogView);
				BPManager.Instance.MainForm.CloseWindow(BPManager.Instance.OutputMessageViewer);
				form.DockTo(BPManager.Instance.ImageViewer, null, DockLocation.Fill);
				form.SetToolWindowState(BPManager.Instance.ImageViewer, ToolWindowState.DocumentWindow);
			}
			form.SetToolWindowSetting(ToolWindowSetting.Floating, false);
			form.SetToolWindowSetting(ToolWindowSetting.DockableOutsideControlZone, false);
		}

		/// <summary>
		/// Runs when the main form loads.
		/// </summary>
		/// <param name="form">The main form.</param>
		protected override void OnFormLoaded(AbstractUIForm form)
		{
			base.OnFormLoaded(form);
			// Select the document properties unless a document class is already current.
			if (BPManager.Instance.CurrentItem != null &&
				BPManager.Instance.CurrentItem.ItemType != SessionItemType.DocumentClass)
				BPManager.Instance.ItemProcessor.SelectItem(ScanSession.CurrentDocumentClass.DocumentProperties);
			BPManager.Instance.PropertyViewer.Control.Select();
			// Splitter load is queued so form load is not held up; it marshals itself back to the
			// UI thread.
			ThreadPool.QueueUserWorkItem(new WaitCallback(LoadStandardSettings));
		}

		/// <summary>
		/// Loads settings related to Standard mode everywhere, but doesn't hang up
		/// the application while loading non-Standard mode scan processes.
		/// </summary>
		/// <param name="state">object param.</param>
		protected virtual void LoadStandardSettings(object state)
		{
			ISessionTreeViewer view = BPManager.Instance.SessionTreeViewer;
			// Control properties may only be set on the thread owning the handle; this method
			// reposts itself there.
			if (view.Control.InvokeRequired)
			{
				//called on the async thread, but need to use the form thread
				WaitCallback method = new WaitCallback(LoadStandardSettings);
				// The argument is ignored on the second pass; it only fills the WaitCallback
				// parameter.
				view.Control.BeginInvoke(method, new object[] { 1 });
				return;
			}

			view.TreeSplitterDistance = ScanSettings.Current.DisplaySettings.TreeSplitterDifference;
		}

		/// <summary>
		/// Saves locations of docked items in the main form.
		/// </summary>
		protected override void SaveSettings()
		{
			base.SaveSettings();
			ISessionTreeViewer treeViewer = BPManager.Instance.SessionTreeViewer;
			// Tree viewer can be null if settings save before the form was built.
			if (treeViewer != null)
			{
				ScanSettings.Current.DisplaySettings.TreeSplitterDifference = treeViewer.TreeSplitterDistance;
			}
		}

		/// <summary>
		/// Runs after the base class loads the process settings.
		/// </summary>
		/// <param name="xml">The settings to load.</param>
		protected override void OnLoadProcesses(string xml)
		{
			base.OnLoadProcesses(xml);
			// Processes are shown in the tree only once it exists; otherwise only the base load
			// happens.
			if (BPManager.Instance.SessionTreeViewer != null)
			{
				foreach (ProcessProxy process in ScanSession.CurrentDocumentClass.ImageProcesses)
				{
					BPManager.Instance.SessionTreeViewer.AddItem(ScanSession.CurrentDocumentClass.ImageProcesses, process);
				}
			}
		}
	}
}
