/*
 * An options page that copies scan-related settings into its controls when loaded and writes them
 * back only when changes are applied. A checkbox toggle, a directory edit or an accepted calendar
 * dialog calls SetDirty, which lets the base page know there are changes to apply. The calendar
 * choice has no control of its own, so a field carries it from OnLoad through the international
 * dialog to OnApplyChanges. Help is registered on load and unregistered on dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.ComponentModel;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.Options
{
	/// <summary>
	/// Provides settings for various scanning details.
	/// </summary>
	[OptionDefault]
	[HelpTopic(Keyword = "_S_General")]
	public class ScanningOptions : OptionsPageBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ScanningOptions()
		{
			// InitializeComponent must run first so that the controls exist when OnLoad fills
			// them.
			InitializeComponent();

			// The icon is requested at 16 by 16 and turned into a bitmap, and the using block
			// releases the Icon once the copy exists.
			using (Icon ico = new Icon(Resources.ScanningOptions, 16, 16))
			{
				Image = ico.ToBitmap();
			}
		}

		/// <summary>
		/// Fired when the control is loaded.
		/// </summary>
		/// <param name="e"><see cref="EventArgs"/>.Empty</param>
		protected override void OnLoad(EventArgs e)
		{
			// The check stops a second load from registering the page twice, and Dispose removes
			// the registration.
			if (!LfHelpProvider.IsControlRegistered(this))
			{
				LfHelpProvider.RegisterControl(this);
			}

			// Controls are filled before base.OnLoad. Setting Text or Checked raises TextChanged
			// or CheckedChanged wherever the value differs from the designer default, so SetDirty
			// also runs during load.
			txtCountValue.Text = ScanSession.CurrentDocumentClass.Count;
			uxDisplayAsProcessed.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.DisplayWhileProcessing);
			uxPersistCount.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.PersistCountToken);
			uxScanDirectory.Text = ScanSession.CurrentSettings.ScanEngineDirectory;
			// The calendar flag has no control, so it stays in this field until OnApplyChanges
			// writes it back.
			useOtherCalendar = ScanSession.CurrentSettings.UseOtherCalendar;
			// These three values are read from ScanSettings.Current rather than from
			// ScanSession.CurrentSettings.
			uxUniqueName.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.UniqueName);
			uxStoreImmediately.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.StoreImmediately);
			uxSelectFirstDocument.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.SelectOnFirstScan);

			base.OnLoad (e);
		}

		/// <summary>
		/// Called when the user clicks the OK button.
		/// </summary>
		protected override void OnApplyChanges()
		{
			// The directory is assigned only when the text differs, so an unchanged path leaves
			// the setting untouched.
			if (uxScanDirectory.Text != ScanSession.CurrentSettings.ScanEngineDirectory)
			{
				ScanSession.CurrentSettings.ScanEngineDirectory = uxScanDirectory.Text;
			}
			// The count text is stored exactly as entered, with no check on its content.
			ScanSession.CurrentDocumentClass.Count = txtCountValue.Text;
			
			ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.DisplayWhileProcessing, uxDisplayAsProcessed.Checked);
			ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.PersistCountToken, uxPersistCount.Checked);
			ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.UniqueName, uxUniqueName.Checked);
			ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.StoreImmediately, uxStoreImmediately.Checked);
			// Only this setting is written to ScanSettings.Current, the same place OnLoad read it
			// from.
			ScanSettings.Current.SetUISetting(ScanningUISettings.SelectOnFirstScan, uxSelectFirstDocument.Checked);
			ScanSession.CurrentSettings.UseOtherCalendar = useOtherCalendar;

			base.OnApplyChanges ();
		}

		private void uxScanDirectory_TextChanged(object sender, EventArgs e)
		{
			SetDirty();
		}

		/// <summary>
		/// The dialog opens at the path in the box. On OK the new path replaces the text, which
		/// raises TextChanged and marks the page dirty. Cancel leaves the text as it was.
		/// </summary>
		private void uxScanDirectoryBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
			{
				fbd.SelectedPath = uxScanDirectory.Text;
				fbd.ShowNewFolderButton = true;
				fbd.Description = Resources.ScanDirectoryBrowseCaption;
				if (fbd.ShowDialog(this) == DialogResult.OK)
					uxScanDirectory.Text = fbd.SelectedPath;
			}
		}

		/// <summary>
		/// Copies the default engine directory into the box. The page sees this through
		/// TextChanged, and nothing is stored until changes are applied.
		/// </summary>
		private void uxDefaultDirectory_Click(object sender, EventArgs e)
		{
			uxScanDirectory.Text = ScanSettings.Default.ScanEngineDirectory;
		}

		/// <summary>
		/// Every checkbox on the page shares this handler, so any toggle marks the page as having
		/// unapplied changes.
		/// </summary>
		private void HandleCheckChanged(object sender, EventArgs e)
		{
			SetDirty();
		}

		#region Designer Code
		/// <summary>
		/// Fired when the user requests help.
		/// </summary>
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			LfHelpProvider.ShowHelp(ScanningUserGuide.ScanningOptionsDialog);
			// Marking the request handled stops it from being passed on to the parent.
			hevent.Handled = true;
		}

		private void uxInternational_Click(object sender, EventArgs e)
		{
			// The dialog follows the main form's right-to-left setting and receives both calendar
			// flags. They are copied back, and the page marked dirty, only when the user clicks
			// OK.
			using (InternationalSettings settingsDialog = new InternationalSettings())
			{
				settingsDialog.RightToLeftLayout = true;
				settingsDialog.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
				settingsDialog.StartPosition = FormStartPosition.CenterParent;
				settingsDialog.ShowCalendarTokens = showCalendarTokens;
				settingsDialog.CalendarConvertFields = useOtherCalendar;

				if (settingsDialog.ShowDialog(this) == DialogResult.OK)
				{
					showCalendarTokens = settingsDialog.ShowCalendarTokens;
					useOtherCalendar = settingsDialog.CalendarConvertFields;
					SetDirty();
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose. Help unregistration
			// runs in both cases, after base.Dispose.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

			LfHelpProvider.UnregisterControl(this);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanningOptions));
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtCountValue = new Obnevio.UI.LfTextBox();
			this.uxPersistCount = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.uxScanDirectory = new Obnevio.UI.LfTextBox();
			this.uxScanDirectoryBrowse = new System.Windows.Forms.Button();
			this.uxDefaultDirectory = new System.Windows.Forms.Button();
			this.uxUniqueName = new System.Windows.Forms.CheckBox();
			this.uxDisplayAsProcessed = new System.Windows.Forms.CheckBox();
			this.uxStoreImmediately = new System.Windows.Forms.CheckBox();
			this.uxInternational = new System.Windows.Forms.Button();
			this.uxSelectFirstDocument = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Controls.Add(this.txtCountValue);
			groupBox1.Controls.Add(this.uxPersistCount);
			groupBox1.Controls.Add(this.label2);
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			// 
			// txtCountValue
			// 
			resources.ApplyResources(this.txtCountValue, "txtCountValue");
			this.txtCountValue.Name = "txtCountValue";
			this.txtCountValue.UseInternalContextMenu = true;
			// 
			// uxPersistCount
			// 
			resources.ApplyResources(this.uxPersistCount, "uxPersistCount");
			this.uxPersistCount.Name = "uxPersistCount";
			this.uxPersistCount.UseVisualStyleBackColor = true;
			this.uxPersistCount.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// uxScanDirectory
			// 
			resources.ApplyResources(this.uxScanDirectory, "uxScanDirectory");
			this.uxScanDirectory.Name = "uxScanDirectory";
			this.uxScanDirectory.UseInternalContextMenu = true;
			this.uxScanDirectory.TextChanged += new System.EventHandler(this.uxScanDirectory_TextChanged);
			// 
			// uxScanDirectoryBrowse
			// 
			resources.ApplyResources(this.uxScanDirectoryBrowse, "uxScanDirectoryBrowse");
			this.uxScanDirectoryBrowse.Name = "uxScanDirectoryBrowse";
			this.uxScanDirectoryBrowse.UseVisualStyleBackColor = true;
			this.uxScanDirectoryBrowse.Click += new System.EventHandler(this.uxScanDirectoryBrowse_Click);
			// 
			// uxDefaultDirectory
			// 
			resources.ApplyResources(this.uxDefaultDirectory, "uxDefaultDirectory");
			this.uxDefaultDirectory.Name = "uxDefaultDirectory";
			this.uxDefaultDirectory.UseVisualStyleBackColor = true;
			this.uxDefaultDirectory.Click += new System.EventHandler(this.uxDefaultDirectory_Click);
			// 
			// uxUniqueName
			// 
			resources.ApplyResources(this.uxUniqueName, "uxUniqueName");
			this.uxUniqueName.Name = "uxUniqueName";
			this.uxUniqueName.UseVisualStyleBackColor = true;
			this.uxUniqueName.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// uxDisplayAsProcessed
			// 
			resources.ApplyResources(this.uxDisplayAsProcessed, "uxDisplayAsProcessed");
			this.uxDisplayAsProcessed.Name = "uxDisplayAsProcessed";
			this.uxDisplayAsProcessed.UseVisualStyleBackColor = true;
			this.uxDisplayAsProcessed.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// uxStoreImmediately
			// 
			resources.ApplyResources(this.uxStoreImmediately, "uxStoreImmediately");
			this.uxStoreImmediately.Checked = true;
			this.uxStoreImmediately.CheckState = System.Windows.Forms.CheckState.Checked;
			this.uxStoreImmediately.Name = "uxStoreImmediately";
			this.uxStoreImmediately.UseVisualStyleBackColor = true;
			this.uxStoreImmediately.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// uxInternational
			// 
			resources.ApplyResources(this.uxInternational, "uxInternational");
			this.uxInternational.Name = "uxInternational";
			this.uxInternational.UseVisualStyleBackColor = true;
			this.uxInternational.Click += new System.EventHandler(this.uxInternational_Click);
			// 
			// uxSelectFirstDocument
			// 
			resources.ApplyResources(this.uxSelectFirstDocument, "uxSelectFirstDocument");
			this.uxSelectFirstDocument.Name = "uxSelectFirstDocument";
			this.uxSelectFirstDocument.UseVisualStyleBackColor = true;
			this.uxSelectFirstDocument.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.uxScanDirectory);
			this.groupBox2.Controls.Add(this.uxDefaultDirectory);
			this.groupBox2.Controls.Add(this.uxScanDirectoryBrowse);
			this.groupBox2.Controls.Add(this.uxSelectFirstDocument);
			this.groupBox2.Controls.Add(this.uxInternational);
			this.groupBox2.Controls.Add(this.uxStoreImmediately);
			this.groupBox2.Controls.Add(groupBox1);
			this.groupBox2.Controls.Add(this.uxDisplayAsProcessed);
			this.groupBox2.Controls.Add(this.uxUniqueName);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// ScanningOptions
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Name = "ScanningOptions";
			this.Priority = Obnevio.UI.OptionPriorityAttribute.OptionPriority.Lowest;
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private IContainer components;
		private Label label1;
		private LfTextBox uxScanDirectory;
		private Button uxScanDirectoryBrowse;
		private Button uxDefaultDirectory;
		private CheckBox uxUniqueName;
		private Label label2;
		private CheckBox uxPersistCount;
		private CheckBox uxDisplayAsProcessed;
		private CheckBox uxStoreImmediately;
		private LfTextBox txtCountValue;
		private bool useOtherCalendar = false;
		/// <summary>
		/// Starts false on every new page and is only passed to and taken back from the
		/// international dialog.
		/// </summary>
		private bool showCalendarTokens = false;
		private Button uxInternational;
		private CheckBox uxSelectFirstDocument;
		private GroupBox groupBox2;
		#endregion
	}
}
