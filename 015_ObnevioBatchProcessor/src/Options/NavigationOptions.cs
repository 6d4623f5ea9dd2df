/*
 * An options page that loads process and navigation UI flags from ScanSettings.Current into check
 * boxes and radio buttons, then writes them back when changes are applied. Three radio buttons in
 * one group box encode a single choice as two stored flags, and the third choice is stored as
 * neither flag being set. Check box and radio button changes mark the page dirty through one
 * shared handler. The page registers with the help provider on load and unregisters when disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Options;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.ComponentModel;
using Obnevio.UI;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.Options
{
	/// <summary>
	/// Provides options for navigation.
	/// </summary>
	[HelpTopic(Keyword = "_S_Navigation")]
    public class NavigationOptions : OptionsPageBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox uxProcesses;
		private System.Windows.Forms.CheckBox uxShowWizardFirst;
		private System.Windows.Forms.CheckBox uxTest;
		private System.Windows.Forms.CheckBox uxShowWizardAlways;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox uxAlwaysShowFields;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton uxCurrentField;
		private System.Windows.Forms.RadioButton uxDocumentName;
		private System.Windows.Forms.CheckBox uxAutoSelectProperties;
		private System.Windows.Forms.CheckBox uxFadePropertiesView;
		private System.Windows.Forms.CheckBox uxAutoDisplayText;
		private System.Windows.Forms.CheckBox uxFastNavigation;
		private System.Windows.Forms.RadioButton uxSelectDocumentTreeItem;

		#region Construction / Destruction

		public NavigationOptions()
		{
			this.InitializeComponent();
			// The icon resource is scaled to 16x16 and copied into a Bitmap, so it can be disposed
			// inside the using block.
			using (Icon icon = new Icon(global::Obnevio.BatchProcessor.Resources.NavigationOptions, 16, 16))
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
			// The check stops a repeated load from registering the page twice. Dispose removes the
			// registration.
			if (!LfHelpProvider.IsControlRegistered(this))
			{
				LfHelpProvider.RegisterControl(this);
			}

			this.uxShowWizardAlways.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.ShowWizardAlways);
			this.uxShowWizardFirst.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.ShowInitialWizard);
			this.uxTest.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.AutoTestProcesses);
			this.uxSelectDocumentTreeItem.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.SelectDocumentTreeItem);
			// Both radio buttons sit in groupBox1 with default AutoCheck, so checking this one
			// clears uxSelectDocumentTreeItem. If both stored flags are true, the document name
			// wins.
			this.uxDocumentName.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.SelectDocumentName);
			// Current field has no stored flag. It is the fallback when neither other option is
			// set. For example, tree item false and document name false gives current field true.
			this.uxCurrentField.Checked = (!this.uxDocumentName.Checked && !this.uxSelectDocumentTreeItem.Checked);
			this.uxAlwaysShowFields.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.ShowFieldsTab);
			this.uxAutoSelectProperties.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.AutoSelectProperties);
			this.uxFadePropertiesView.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.FadeProperties);
			this.uxAutoDisplayText.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.AutoShowText);
			this.uxFastNavigation.Checked = ScanSettings.Current.GetUISetting(ScanningUISettings.FastNavigation);

			// All controls are filled before the base load runs.
			base.OnLoad(e);
		}

		/// <summary>
		/// Saves navigation options.
		/// </summary>
		protected override void OnApplyChanges()
		{
			ScanSettings.Current.SetUISetting(ScanningUISettings.ShowWizardAlways, this.uxShowWizardAlways.Checked);
			ScanSettings.Current.SetUISetting(ScanningUISettings.ShowInitialWizard, this.uxShowWizardFirst.Checked);
			ScanSettings.Current.SetUISetting(ScanningUISettings.AutoTestProcesses, this.uxTest.Checked);
			// The radio choice is saved as two flags, one per button. For example, current field
			// checked saves both false, which OnLoad maps back to current field.
			ScanSettings.Current.SetUISetting(ScanningUISettings.SelectDocumentTreeItem, this.uxSelectDocumentTreeItem.Checked);
			ScanSettings.Current.SetUISetting(ScanningUISettings.SelectDocumentName, this.uxDocumentName.Checked);
			ScanSettings.Current.SetUISetting(ScanningUISettings.ShowFieldsTab, this.uxAlwaysShowFields.Checked);
			ScanSettings.Current.SetUISetting(ScanningUISettings.AutoSelectProperties, this.uxAutoSelectProperties.Checked);
			ScanSettings.Current.SetUISetting(ScanningUISettings.AutoShowText, this.uxAutoDisplayText.Checked);
			ScanSettings.Current.FastNavigation = this.uxFastNavigation.Checked;
			ScanSettings.Current.FadePropertiesView = this.uxFadePropertiesView.Checked;

			// All settings are written before the base apply runs.
			base.OnApplyChanges();
		}

		/// <summary>
		/// Opens the online help for the scanner module.
		/// </summary>
		/// <param name="hevent">Contains event data for the event.</param>
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			LfHelpProvider.ShowHelp(ScanningUserGuide.Options_GeneralTab);
			// Marking the event handled keeps WinForms from also passing the help request to
			// parent controls.
			hevent.Handled = true;

		}
		/// <summary>
		/// This handler is wired to every check box plus uxCurrentField and uxDocumentName.
		/// Selecting uxSelectDocumentTreeItem, which has no handler, still unchecks whichever
		/// sibling was set. That raises the sibling's CheckedChanged and dirties the page.
		/// </summary>
		private void HandleCheckChanged(object sender, EventArgs e)
		{
			this.SetDirty();
		}

		#region Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on the explicit dispose path, not from the
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// Unregistration runs after base.Dispose, on both the disposing and finalizing paths.
			LfHelpProvider.UnregisterControl(this);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigationOptions));
			this.uxProcesses = new System.Windows.Forms.GroupBox();
			this.uxTest = new System.Windows.Forms.CheckBox();
			this.uxShowWizardAlways = new System.Windows.Forms.CheckBox();
			this.uxShowWizardFirst = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.uxSelectDocumentTreeItem = new System.Windows.Forms.RadioButton();
			this.uxFastNavigation = new System.Windows.Forms.CheckBox();
			this.uxAutoDisplayText = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.uxCurrentField = new System.Windows.Forms.RadioButton();
			this.uxDocumentName = new System.Windows.Forms.RadioButton();
			this.uxAlwaysShowFields = new System.Windows.Forms.CheckBox();
			this.uxAutoSelectProperties = new System.Windows.Forms.CheckBox();
			this.uxFadePropertiesView = new System.Windows.Forms.CheckBox();
			this.uxProcesses.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// uxProcesses
			//
			resources.ApplyResources(this.uxProcesses, "uxProcesses");
			this.uxProcesses.Controls.Add(this.uxTest);
			this.uxProcesses.Controls.Add(this.uxShowWizardAlways);
			this.uxProcesses.Controls.Add(this.uxShowWizardFirst);
			this.uxProcesses.Name = "uxProcesses";
			this.uxProcesses.TabStop = false;
			//
			// uxTest
			//
			resources.ApplyResources(this.uxTest, "uxTest");
			this.uxTest.Name = "uxTest";
			this.uxTest.UseVisualStyleBackColor = true;
			this.uxTest.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxShowWizardAlways
			//
			resources.ApplyResources(this.uxShowWizardAlways, "uxShowWizardAlways");
			this.uxShowWizardAlways.Name = "uxShowWizardAlways";
			this.uxShowWizardAlways.UseVisualStyleBackColor = true;
			this.uxShowWizardAlways.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxShowWizardFirst
			//
			resources.ApplyResources(this.uxShowWizardFirst, "uxShowWizardFirst");
			this.uxShowWizardFirst.Name = "uxShowWizardFirst";
			this.uxShowWizardFirst.UseVisualStyleBackColor = true;
			this.uxShowWizardFirst.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// groupBox1
			//
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.uxSelectDocumentTreeItem);
			this.groupBox1.Controls.Add(this.uxFastNavigation);
			this.groupBox1.Controls.Add(this.uxAutoDisplayText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.uxCurrentField);
			this.groupBox1.Controls.Add(this.uxDocumentName);
			this.groupBox1.Controls.Add(this.uxAlwaysShowFields);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			//
			// uxSelectDocumentTreeItem
			//
			resources.ApplyResources(this.uxSelectDocumentTreeItem, "uxSelectDocumentTreeItem");
			this.uxSelectDocumentTreeItem.Name = "uxSelectDocumentTreeItem";
			this.uxSelectDocumentTreeItem.TabStop = true;
			this.uxSelectDocumentTreeItem.UseVisualStyleBackColor = true;
			//
			// uxFastNavigation
			//
			resources.ApplyResources(this.uxFastNavigation, "uxFastNavigation");
			this.uxFastNavigation.Name = "uxFastNavigation";
			this.uxFastNavigation.UseVisualStyleBackColor = true;
			this.uxFastNavigation.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxAutoDisplayText
			//
			resources.ApplyResources(this.uxAutoDisplayText, "uxAutoDisplayText");
			this.uxAutoDisplayText.Name = "uxAutoDisplayText";
			this.uxAutoDisplayText.UseVisualStyleBackColor = true;
			this.uxAutoDisplayText.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// uxCurrentField
			//
			resources.ApplyResources(this.uxCurrentField, "uxCurrentField");
			this.uxCurrentField.Name = "uxCurrentField";
			this.uxCurrentField.TabStop = true;
			this.uxCurrentField.UseVisualStyleBackColor = true;
			this.uxCurrentField.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxDocumentName
			//
			resources.ApplyResources(this.uxDocumentName, "uxDocumentName");
			this.uxDocumentName.Name = "uxDocumentName";
			this.uxDocumentName.TabStop = true;
			this.uxDocumentName.UseVisualStyleBackColor = true;
			this.uxDocumentName.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxAlwaysShowFields
			//
			resources.ApplyResources(this.uxAlwaysShowFields, "uxAlwaysShowFields");
			this.uxAlwaysShowFields.Name = "uxAlwaysShowFields";
			this.uxAlwaysShowFields.UseVisualStyleBackColor = true;
			this.uxAlwaysShowFields.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxAutoSelectProperties
			//
			resources.ApplyResources(this.uxAutoSelectProperties, "uxAutoSelectProperties");
			this.uxAutoSelectProperties.Name = "uxAutoSelectProperties";
			this.uxAutoSelectProperties.UseVisualStyleBackColor = true;
			this.uxAutoSelectProperties.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// uxFadePropertiesView
			//
			resources.ApplyResources(this.uxFadePropertiesView, "uxFadePropertiesView");
			this.uxFadePropertiesView.Name = "uxFadePropertiesView";
			this.uxFadePropertiesView.UseVisualStyleBackColor = true;
			this.uxFadePropertiesView.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			//
			// NavigationOptions
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxFadePropertiesView);
			this.Controls.Add(this.uxAutoSelectProperties);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.uxProcesses);
			this.Name = "NavigationOptions";
			this.Priority = OptionPriorityAttribute.OptionPriority.Low;
			this.uxProcesses.ResumeLayout(false);
			this.uxProcesses.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion Methods
	}
}
