/*
 * An options page for the text font and three auto-show flags. A font the user picks or restores
 * is held in pendingTextFont, together with its startup setting, until changes are applied, and
 * the sample picture is redrawn with it. OnApplyChanges copies any pending font into the session
 * settings, passes the resulting font to the text viewer and stores the checkbox flags. Help is
 * registered in the constructor and unregistered on dispose.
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
using Drawing2D = System.Drawing.Drawing2D;

namespace Obnevio.BatchProcessor.Options
{
	/// <summary>
	/// Provides settings for various user interface details.
	/// </summary>
	[HelpTopic(Keyword="_S_View")]
	public class ViewOptions : OptionsPageBase
	{
		#region Methods

		/// <summary>
		/// Constructor for the ViewOptions class.
		/// </summary>
		public ViewOptions()
		{
			this.InitializeComponent();

			using (Icon ico = new Icon(Resources.ViewOptions, 16, 16))
			{
				Image = ico.ToBitmap();
			}

			if (BPManager.Instance.MainForm.RightToLeft == RightToLeft.Yes)
				this.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);

			// Here registration happens in the constructor rather than in OnLoad, once the
			// controls exist.
			if (!LfHelpProvider.IsControlRegistered(this))
			{
				LfHelpProvider.RegisterControl(this);
			}
		}

        #region Implementation

		/// <summary>
		/// Fired when the user loads the control.
		/// </summary>
		/// <param name="e"><see cref="EventArgs"/>.Empty</param>
		protected override void OnLoad(EventArgs e)
		{
			// base.OnLoad runs first, and the sample and checkboxes are filled after it.
			base.OnLoad(e);

			// Note:  We don't use data-binding because we don't want 
			// to update the settings until the user clicks OK
			this.LoadFontImage();
			// The output warning flag is read from ScanSettings.Current, and the other two come
			// from ScanSession.CurrentSettings.
			uxAutoShowOutputWarning.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.AutoShowOutputWarning);
			uxAutoShowOutputPane.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.AutoShowOutput);
			uxAutoShowRevision.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.AutoShowRevision);
		}

		/// <summary>
		/// Draws the sample text into a new bitmap the size of the picture box and shows it there.
		/// The text is centred. For a 200 by 40 box and text measuring 120.6 by 18.3, the casts
		/// give 120 and 18, so drawing starts at (40, 11). Text larger than the box gets an offset
		/// clamped to 0 and is cut off at the right or bottom.
		/// </summary>
		private void LoadFontImage()
		{
			// A pending font, if one has been chosen, takes priority over the stored session font.
			Font textFont = pendingTextFont ?? BatchProcessor.ComponentModel.ScanSession.CurrentSettings.TextFont;
			Bitmap fontImage = new Bitmap(fontSample.ClientRectangle.Width, fontSample.ClientRectangle.Height);
			Graphics graph = Graphics.FromImage(fontImage);
			graph.SmoothingMode = Drawing2D.SmoothingMode.AntiAlias;
			// The white fill covers the whole box first, so the new bitmap's transparent
			// background never shows.
			graph.FillRectangle(System.Drawing.Brushes.White, fontSample.ClientRectangle);
			SizeF s = graph.MeasureString(Resources.FontSampleText, textFont);
			int centerX = Math.Max((fontSample.ClientRectangle.Width - (int) s.Width) / 2, 0);
			int centerY = Math.Max((fontSample.ClientRectangle.Height - (int) s.Height) / 2, 0);
			graph.DrawString(Resources.FontSampleText, textFont, System.Drawing.Brushes.Black, new Point(centerX, centerY));
			fontSample.Image = fontImage;
		}

		private void changeFont_Click(object sender, EventArgs e)
		{
			FontDialog fontDlg = new FontDialog();
			// With effects off, the dialog offers no underline, strikeout or colour choices.
			fontDlg.ShowEffects = false;
			// The dialog opens on the font chosen on this page, or else the one stored in the session settings.
			fontDlg.Font = pendingTextFont ?? BatchProcessor.ComponentModel.ScanSession.CurrentSettings.TextFont;
			if (fontDlg.ShowDialog() == DialogResult.OK)
			{
				// On OK the chosen font is held until changes are applied, and the
				// startup font is marked Custom.
				pendingTextFont = fontDlg.Font;
				pendingTextFontSetting = Obnevio.BatchProcessor.Scanning.Settings.StartingTextFontSetting.Custom;
				SetDirty();
				LoadFontImage();
			}
		}

		/// <summary>
		/// Takes the default font from ScanSettings.Default and sets the startup setting to
		/// ClientSetting. Like a picked font, it reaches the settings only when changes are
		/// applied.
		/// </summary>
		private void restoreDefault_Click(object sender, EventArgs e)
		{
			pendingTextFont = ScanSettings.Default.TextFont;
			pendingTextFontSetting = Obnevio.BatchProcessor.Scanning.Settings.StartingTextFontSetting.ClientSetting;
			SetDirty();
			LoadFontImage();
		}

		/// <summary>
		/// Fired when the user requests help.  Override this method to handle the event. 
		/// </summary>
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			LfHelpProvider.ShowHelp(ScanningUserGuide.ScanningOptionsDialog);
			hevent.Handled = true;
		}

		/// <summary>
		/// Fired when the user applies the changes.
		/// </summary>
		protected override void OnApplyChanges()
		{
			// With no pending font, the stored font and its startup setting stay as they are, but
			// the text viewer is still given the stored font below.
			if (pendingTextFont != null)
			{
				BatchProcessor.ComponentModel.ScanSession.CurrentSettings.TextFont = pendingTextFont;
				BatchProcessor.ComponentModel.ScanSession.CurrentSettings.StartupTextFontSettings.TextViewFontSetting = pendingTextFontSetting;
			}
			BPManager.Instance.TextViewer.TextFont = BatchProcessor.ComponentModel.ScanSession.CurrentSettings.TextFont;
			BatchProcessor.ComponentModel.ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.AutoShowOutput, uxAutoShowOutputPane.Checked);
			BatchProcessor.ComponentModel.ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.AutoShowRevision, uxAutoShowRevision.Checked);
			BatchProcessor.ComponentModel.ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.AutoShowOutputWarning, uxAutoShowOutputWarning.Checked);

			base.OnApplyChanges ();
		}

		/// <summary>
		/// All three checkboxes share this handler, so any toggle marks the page dirty.
		/// </summary>
		private void HandleCheckChanged(object sender, EventArgs e)
		{
			SetDirty();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose, while help
			// unregistration runs after base.Dispose in every case.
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

		#region Designer Code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewOptions));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.restoreDefault = new System.Windows.Forms.Button();
			this.changeFont = new System.Windows.Forms.Button();
			this.fontSample = new System.Windows.Forms.PictureBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.uxAutoShowOutputWarning = new System.Windows.Forms.CheckBox();
			this.uxAutoShowRevision = new System.Windows.Forms.CheckBox();
			this.uxAutoShowOutputPane = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fontSample)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.restoreDefault);
			this.groupBox1.Controls.Add(this.changeFont);
			this.groupBox1.Controls.Add(this.fontSample);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// restoreDefault
			// 
			resources.ApplyResources(this.restoreDefault, "restoreDefault");
			this.restoreDefault.Name = "restoreDefault";
			this.restoreDefault.UseVisualStyleBackColor = true;
			this.restoreDefault.Click += new System.EventHandler(this.restoreDefault_Click);
			// 
			// changeFont
			// 
			resources.ApplyResources(this.changeFont, "changeFont");
			this.changeFont.Name = "changeFont";
			this.changeFont.UseVisualStyleBackColor = true;
			this.changeFont.Click += new System.EventHandler(this.changeFont_Click);
			// 
			// fontSample
			// 
			resources.ApplyResources(this.fontSample, "fontSample");
			this.fontSample.Name = "fontSample";
			this.fontSample.TabStop = false;
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.uxAutoShowOutputWarning);
			this.groupBox2.Controls.Add(this.uxAutoShowRevision);
			this.groupBox2.Controls.Add(this.uxAutoShowOutputPane);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// uxAutoShowOutputWarning
			// 
			resources.ApplyResources(this.uxAutoShowOutputWarning, "uxAutoShowOutputWarning");
			this.uxAutoShowOutputWarning.Name = "uxAutoShowOutputWarning";
			this.uxAutoShowOutputWarning.UseVisualStyleBackColor = true;
			this.uxAutoShowOutputWarning.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// uxAutoShowRevision
			// 
			resources.ApplyResources(this.uxAutoShowRevision, "uxAutoShowRevision");
			this.uxAutoShowRevision.Checked = true;
			this.uxAutoShowRevision.CheckState = System.Windows.Forms.CheckState.Checked;
			this.uxAutoShowRevision.Name = "uxAutoShowRevision";
			this.uxAutoShowRevision.UseVisualStyleBackColor = true;
			this.uxAutoShowRevision.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// uxAutoShowOutputPane
			// 
			resources.ApplyResources(this.uxAutoShowOutputPane, "uxAutoShowOutputPane");
			this.uxAutoShowOutputPane.Checked = true;
			this.uxAutoShowOutputPane.CheckState = System.Windows.Forms.CheckState.Checked;
			this.uxAutoShowOutputPane.Name = "uxAutoShowOutputPane";
			this.uxAutoShowOutputPane.UseVisualStyleBackColor = true;
			this.uxAutoShowOutputPane.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// ViewOptions
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "ViewOptions";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fontSample)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button changeFont;
		private System.Windows.Forms.PictureBox fontSample;
		private System.Windows.Forms.Button restoreDefault;
		private GroupBox groupBox2;
		private CheckBox uxAutoShowOutputWarning;
		private CheckBox uxAutoShowRevision;
		private CheckBox uxAutoShowOutputPane;
		/// <summary>
		/// Null until the user picks or restores a font, and OnApplyChanges writes the font only
		/// when this is set.
		/// </summary>
		private Font pendingTextFont;
		/// <summary>
		/// Both click handlers always assign this together with pendingTextFont, and it is stored
		/// only alongside that font.
		/// </summary>
		private Obnevio.BatchProcessor.Scanning.Settings.StartingTextFontSetting pendingTextFontSetting;
		#endregion

        #endregion Implementation
    }
}
