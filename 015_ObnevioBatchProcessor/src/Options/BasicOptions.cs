/*
 * An options page that copies the current scan session's display flags into four check boxes when
 * it loads and writes them back when changes are applied. The calendar flags have no control on
 * the page. They are held in fields and edited only through the InternationalSettings dialog. Each
 * check box toggle, and each dialog closed with OK, calls SetDirty. The page registers itself with
 * the help provider on load and unregisters when disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.ComponentModel;
using Obnevio.UI;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.Options
{
	/// <summary>
	/// Provides options for the basic user interface.
	/// </summary>
	[OptionDefault()]
	[HelpTopic(Keyword = "_B_General")]
	public class BasicOptions : OptionsPageBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox uxLoadEngineToolbar;
		private System.Windows.Forms.CheckBox uxShowText;
		private System.Windows.Forms.CheckBox uxLargeIcons;
		private System.Windows.Forms.CheckBox uxDisplayAsProcessed;

		#region Class Data

		/// <summary>
		/// The page's copy of the session's calendar flag. It is read in OnLoad, changed only by
		/// the International dialog, and written back in OnApplyChanges.
		/// </summary>
		private bool useOtherCalendar;
		/// <summary>
		/// Starts false. It is set only from the dialog's result and fed back into the dialog the
		/// next time it opens.
		/// </summary>
		private bool showCalendarTokens;
		#endregion Class Data

		private System.Windows.Forms.Button uxInternational;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;

		#region Construction / Destruction

		/// <summary>
		/// Controls are built first, then the page image is taken from a 16x16 icon resource.
		/// ToBitmap makes a new Bitmap, so the icon can be disposed right away.
		/// </summary>
		public BasicOptions()
		{
			this.InitializeComponent();
			using (Icon icon = new Icon(global::Obnevio.BatchProcessor.Resources.ScanningOptions, 16, 16))
			{
				this.Image = icon.ToBitmap();
			}
		}

		#endregion Construction / Destruction

		#region Methods

		/// <summary>
		/// Loads settings into the controls.
		/// </summary>
		/// <param name="e">Pass-through to base class.</param>
		protected override void OnLoad(EventArgs e)
		{
			// The check stops a repeated load from registering the page twice. Dispose undoes the
			// registration.
			if (!LfHelpProvider.IsControlRegistered(this))
			{
				LfHelpProvider.RegisterControl(this);
			}

			// Setting Checked raises CheckedChanged whenever the value differs, so
			// HandleCheckChanged can call SetDirty during loading. The values are set before
			// base.OnLoad runs.
			this.uxDisplayAsProcessed.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.DisplayWhileProcessing);
			this.uxLargeIcons.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.LargeIcons);
			this.uxShowText.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.ShowToolbarText);
			this.uxLoadEngineToolbar.Checked = ScanSession.CurrentSettings.DisplaySettings.LoadEngineToolbar;
			// No control shows this flag. It is kept so the International dialog opens with the
			// session's value.
			this.useOtherCalendar = ScanSession.CurrentSettings.UseOtherCalendar;

			base.OnLoad(e);
		}

		/// <summary>
		/// Opens the online help for the scanner module.
		/// </summary>
		/// <param name="hevent">Contains event data for the event.</param>
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			// Marking the event handled stops WinForms from passing the help request on to parent
			// controls.
			LfHelpProvider.ShowHelp(ScanningUserGuide.Options_GeneralTab);
			hevent.Handled = true;
		}

		/// <summary>
		/// Saves the basic options.
		/// </summary>
		protected override void OnApplyChanges()
		{
			// Every value reaches ScanSession.CurrentSettings before base.OnApplyChanges runs.
			ScanSession.CurrentSettings.SetUISetting( ScanningUISettings.DisplayWhileProcessing, this.uxDisplayAsProcessed.Checked);
			ScanSession.CurrentSettings.LargeIcons = this.uxLargeIcons.Checked;
			ScanSession.CurrentSettings.ShowText = this.uxShowText.Checked;
			ScanSession.CurrentSettings.DisplaySettings.LoadEngineToolbar = this.uxLoadEngineToolbar.Checked;
			ScanSession.CurrentSettings.UseOtherCalendar = this.useOtherCalendar;

			base.OnApplyChanges();

		}

		/// <summary>
		/// This handler is wired to all four check boxes. Any toggle marks the page dirty, even one
		/// back to the loaded value.
		/// </summary>
		private void HandleCheckChanged(object sender, EventArgs args)
		{
			this.SetDirty();
		}

		/// <summary>
		/// The modal dialog is seeded from the page's fields, and its RightToLeft follows the main
		/// form. Only OK copies the flags back and dirties the page. Cancel leaves the fields
		/// unchanged, and the using block disposes the dialog either way.
		/// </summary>
		private void HandleInternationalClicked(object sender, EventArgs e)
		{
			using (InternationalSettings form = new InternationalSettings())
			{
				form.RightToLeftLayout = true;
				form.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowCalendarTokens = this.showCalendarTokens;
				form.CalendarConvertFields = this.useOtherCalendar;
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					this.showCalendarTokens = form.ShowCalendarTokens;
					this.useOtherCalendar = form.CalendarConvertFields;
					this.SetDirty();
				}
			}
		}

		#region Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// This runs after base.Dispose on both the disposing and the finalizing path.
			LfHelpProvider.UnregisterControl(this);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicOptions));
			this.uxLoadEngineToolbar = new System.Windows.Forms.CheckBox();
			this.uxShowText = new System.Windows.Forms.CheckBox();
			this.uxLargeIcons = new System.Windows.Forms.CheckBox();
			this.uxDisplayAsProcessed = new System.Windows.Forms.CheckBox();
			this.uxInternational = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// uxLoadEngineToolbar
			//
			resources.ApplyResources(this.uxLoadEngineToolbar, "uxLoadEngineToolbar");
			this.uxLoadEngineToolbar.Name = "uxLoadEngineToolbar";
			this.uxLoadEngineToolbar.UseVisualStyleBackColor = true;
			this.uxLoadEngineToolbar.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxShowText
			//
			resources.ApplyResources(this.uxShowText, "uxShowText");
			this.uxShowText.Name = "uxShowText";
			this.uxShowText.UseVisualStyleBackColor = true;
			this.uxShowText.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxLargeIcons
			//
			resources.ApplyResources(this.uxLargeIcons, "uxLargeIcons");
			this.uxLargeIcons.Name = "uxLargeIcons";
			this.uxLargeIcons.UseVisualStyleBackColor = true;
			this.uxLargeIcons.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxDisplayAsProcessed
			//
			resources.ApplyResources(this.uxDisplayAsProcessed, "uxDisplayAsProcessed");
			this.uxDisplayAsProcessed.Name = "uxDisplayAsProcessed";
			this.uxDisplayAsProcessed.UseVisualStyleBackColor = true;
			this.uxDisplayAsProcessed.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxInternational
			//
			resources.ApplyResources(this.uxInternational, "uxInternational");
			this.uxInternational.Name = "uxInternational";
			this.uxInternational.UseVisualStyleBackColor = true;
			this.uxInternational.Click += new System.EventHandler(this.HandleInternationalClicked);
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// groupBox1
			//
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.uxDisplayAsProcessed);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.uxLoadEngineToolbar);
			this.groupBox1.Controls.Add(this.uxShowText);
			this.groupBox1.Controls.Add(this.uxInternational);
			this.groupBox1.Controls.Add(this.uxLargeIcons);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			//
			// BasicOptions
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "BasicOptions";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion Methods
	}
}
