/*
 * An options page for toolbar appearance. It loads three toggles from the current session
 * settings, marks itself dirty when any of them changes, and stores them when changes are applied.
 * The constructor sets the page icon and mirrors it for right-to-left layouts. OnLoad registers a
 * help keyword that depends on the application type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.Processes;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.ComponentModel;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.Options
{
	/// <summary>
	/// Provides settings for various toolbar details.
	/// </summary>
	public class Toolbar : OptionsPageBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Toolbar()
		{
			InitializeComponent();

			using (Icon ico = new Icon(Resources.ToolbarOptions, 16, 16))
			{
				Image = ico.ToBitmap();
			}

			// The bitmap is flipped horizontally so that the icon faces the same way as the
			// mirrored main form.
			if (BPManager.Instance.MainForm.RightToLeft == RightToLeft.Yes)
				this.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
		}

		/// <summary>
		/// Fired when the control is loaded.
		/// </summary>
		/// <param name="e"><see cref="EventArgs"/>.Empty</param>
		protected override void OnLoad(EventArgs e)
		{
			if (!LfHelpProvider.IsControlRegistered(this))
			{
				// The application instance is cast through object to ScanningApplication, so any
				// other class would throw InvalidCastException here. The Standard type gets one
				// help keyword and every other type gets the other.
				if(((ScanningApplication)(object)BPApplication.Instance).ApplicationType == ScanningApplicationType.Standard)
					LfHelpProvider.RegisterControl(this, "_S_Toolbar (Options)");
				else
					LfHelpProvider.RegisterControl(this, "_B_Toolbar (Options)");
			}

			// These two are read with GetUISetting but written back through the LargeIcons and
			// ShowText properties.
			uxLargeIcons.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.LargeIcons);
			uxShowText.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.ShowToolbarText);
			
			// The engine toolbar choice lives on DisplaySettings rather than among the UI setting
			// flags.
			uxLoadEngineToolbar.Checked = ScanSession.CurrentSettings.DisplaySettings.LoadEngineToolbar;

			base.OnLoad (e);
		}

		/// <summary>
		/// Called when the user clicks the OK button.
		/// </summary>
		protected override void OnApplyChanges()
		{
			// All three values are stored before base.OnApplyChanges runs.
			ScanSession.CurrentSettings.LargeIcons = uxLargeIcons.Checked;
			ScanSession.CurrentSettings.ShowText = uxShowText.Checked;
			ScanSession.CurrentSettings.DisplaySettings.LoadEngineToolbar = uxLoadEngineToolbar.Checked;

			base.OnApplyChanges ();
		}

		/// <summary>
		/// All three checkboxes share this handler, so any toggle marks the page dirty.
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
			hevent.Handled = true;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose, while help
			// unregistration runs after base.Dispose in every case.
			if( disposing )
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Toolbar));
			this.uxLargeIcons = new System.Windows.Forms.CheckBox();
			this.uxShowText = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.uxLoadEngineToolbar = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// uxLargeIcons
			// 
			resources.ApplyResources(this.uxLargeIcons, "uxLargeIcons");
			this.uxLargeIcons.Name = "uxLargeIcons";
			this.uxLargeIcons.UseVisualStyleBackColor = true;
			this.uxLargeIcons.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// uxShowText
			// 
			resources.ApplyResources(this.uxShowText, "uxShowText");
			this.uxShowText.Name = "uxShowText";
			this.uxShowText.UseVisualStyleBackColor = true;
			this.uxShowText.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.uxLoadEngineToolbar);
			this.groupBox1.Controls.Add(this.uxShowText);
			this.groupBox1.Controls.Add(this.uxLargeIcons);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// uxLoadEngineToolbar
			// 
			resources.ApplyResources(this.uxLoadEngineToolbar, "uxLoadEngineToolbar");
			this.uxLoadEngineToolbar.Name = "uxLoadEngineToolbar";
			this.uxLoadEngineToolbar.UseVisualStyleBackColor = true;
			this.uxLoadEngineToolbar.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// Toolbar
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "Toolbar";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox uxLargeIcons;
		private System.Windows.Forms.CheckBox uxShowText;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox uxLoadEngineToolbar;
		private System.Windows.Forms.Label label1;
		#endregion
	}
}
