/*
 * Shows the engine names given to the constructor in a drop-down list and returns the user's pick
 * through SelectedEngine. A caller can set SelectedEngine before showing the dialog to preselect
 * that name, since OnLoad fills the list and looks for it. Clicking OK copies the list's text back
 * into SelectedEngine; Cancel leaves the earlier value. OnLoad registers a help topic chosen by
 * application type, and Dispose unregisters it.
 */
using Obnevio.Project;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.Scanning;

namespace Obnevio.BatchProcessor.UI
{
	/// <summary>
	/// Lets the user choose the scanning engine to use.
	/// </summary>
	public class ChooseEngineDialog : Form
	{
		/// <summary>
		/// Kept as given by the caller and read only in OnLoad.
		/// </summary>
		private readonly System.Collections.Generic.IList<string> engineNames;
		/// <summary>
		/// Serves as the preselection before load and as the result after OK.
		/// </summary>
		private string selectedEngine;

		private System.ComponentModel.IContainer components;
		private ComboBox comboBoxEngines;
		private Label label1;
		private Button btnOK;
		private Button btnCancel;
		private CheckBox uxShowEngineSetup;
	    private Button helpButton;

		public ChooseEngineDialog(System.Collections.Generic.IList<string> engineNames)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.engineNames = engineNames;
		}

        #region Form overrides
        protected override void OnLoad(EventArgs e)
        {
            // Registration is skipped when this control is already registered.
            if (!LfHelpProvider.IsControlRegistered(this))
            {
                if (((ScanningApplication) BPApplication.Instance).ApplicationType == ScanningApplicationType.Standard)
                {
                    LfHelpProvider.RegisterControl(this, "Selecting_and_Configuring_a_Scanning_Source_(Standard)");
                }
                else
                {
                    LfHelpProvider.RegisterControl(this, "Selecting_and_Configuring_a_Scanning_Source_(Basic)");
                }
            }

            // populate list of engines
            int selectedEngineIndex = 0;
            // Index 0 is the fallback, so a null or unmatched name selects the first engine; e.g.
            // names {A, B, C} with selectedEngine "B" give index 1. The list needs at least one
            // name, since index 0 is out of range for an empty combo box.
            foreach (string engineName in engineNames)
            {
                int insertIndex = comboBoxEngines.Items.Add(engineName);

                // Exact, case-sensitive match; if a name appears twice, the later index wins.
                if (engineName == selectedEngine)
                {
                    selectedEngineIndex = insertIndex;
                }
            }
            comboBoxEngines.SelectedIndex = selectedEngineIndex;

            base.OnLoad(e);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Stores the engine chosen in the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The combo box is a DropDownList, so Text is always one of the listed engine names.
            selectedEngine = comboBoxEngines.Text;
        }
        #endregion

        #region Public Members
        public string SelectedEngine
        {
            get
            {
                return selectedEngine;
            }
            set
            {
                selectedEngine = value;
            }
        }

        /// <summary>
        /// Checked by default, as set in InitializeComponent.
        /// </summary>
        public bool ShowEngineSetup
        {
            get
            {
                return uxShowEngineSetup.Checked;
            }
            set
            {
                uxShowEngineSetup.Checked = value;
            }
        }
        #endregion


        private void helpButton_Click(object sender, EventArgs e)
        {
            LfHelpProvider.ShowHelp(ScanningUserGuide.Standard);
        }

        /// <summary>
        /// F1 always opens the Standard guide, whatever topic OnLoad registered.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            LfHelpProvider.ShowHelp(ScanningUserGuide.Standard);
            hevent.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            // Runs after base disposal, so a later dialog instance can register again.
            LfHelpProvider.UnregisterControl(this);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseEngineDialog));
			this.comboBoxEngines = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.uxShowEngineSetup = new System.Windows.Forms.CheckBox();
			this.helpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// comboBoxEngines
			// 
			this.comboBoxEngines.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEngines.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxEngines, "comboBoxEngines");
			this.comboBoxEngines.Name = "comboBoxEngines";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// uxShowEngineSetup
			// 
			resources.ApplyResources(this.uxShowEngineSetup, "uxShowEngineSetup");
			this.uxShowEngineSetup.Checked = true;
			this.uxShowEngineSetup.CheckState = System.Windows.Forms.CheckState.Checked;
			this.uxShowEngineSetup.Name = "uxShowEngineSetup";
			this.uxShowEngineSetup.UseVisualStyleBackColor = true;
			// 
			// helpButton
			// 
			resources.ApplyResources(this.helpButton, "helpButton");
			this.helpButton.Name = "helpButton";
			this.helpButton.UseVisualStyleBackColor = true;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// ChooseEngineDialog
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.uxShowEngineSetup);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxEngines);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChooseEngineDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
