/*
 * Asks how to go on during double-sided scanning, in one of two modes: Front or Back. The caller
 * calls SetMode with the mode and a page count; SetupMode then loads the radio, info and checkbox
 * texts for that mode from Resources. The checkbox is enabled only while the first choice is not
 * selected. On OK its state goes into reversePages in Front mode or createBlankPages in Back mode,
 * which the caller reads through ReversePages and DeleteBlankPages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.BatchProcessor.Runtime;

namespace Obnevio.BatchProcessor.UI
{
	/// <summary>
	/// Asks how to proceed when scanning the front and back sides of pages.
	/// </summary>
	public class DoubleSidedDialog : System.Windows.Forms.Form
	{
		public enum Mode {Front, Back};
		/// <summary>
		/// Front and a count of 0 are used if SetMode is never called.
		/// </summary>
		private Mode currentMode = Mode.Front;
		private int pageCount = 0;
		private bool reversePages = false;
		/// <summary>
		/// Stored inverted from the public DeleteBlankPages property.
		/// </summary>
		private bool createBlankPages = false;
		private System.ComponentModel.IContainer components;
		private Obnevio.UI.LfTextBox uxPageInfo;
		private System.Windows.Forms.Label uxMessage;
		private System.Windows.Forms.RadioButton uxFirstChoice;
		private System.Windows.Forms.RadioButton uxSecondChoice;
		private System.Windows.Forms.CheckBox uxActionCheckbox;
		private System.Windows.Forms.Button uxOK;
		private System.Windows.Forms.Button uxCancel;
		private System.Windows.Forms.Button uxHelp;

		public DoubleSidedDialog()
		{
			InitializeComponent();     
		}

        #region Form overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad so the texts match the mode set before the dialog was shown.
            SetupMode();
        }
        #endregion

        #region Handlers
        private void SetupMode()
        {
            // Each mode starts the checkbox from its own flag, so values set earlier through the
            // properties show as the initial state.
            if (currentMode == Mode.Front)
            {
                uxFirstChoice.Text = Resources.DSFirstChoice;
                uxSecondChoice.Text = Resources.DSSecondChoice;
                uxPageInfo.Text = String.Format(Resources.DSPageInfo, this.pageCount);
                uxActionCheckbox.Text = Resources.DSActionCheckBox;
                uxActionCheckbox.Checked = this.reversePages;
            }
            else if (currentMode == Mode.Back)
            {
                uxFirstChoice.Text = Resources.DSReverseFirstChoice;
                uxSecondChoice.Text = Resources.DSReverseSecondChoice;
                uxPageInfo.Text = String.Format(Resources.DSReversePageInfo, this.pageCount);
                uxActionCheckbox.Text = Resources.DSReverseActionCheckBox;
                uxActionCheckbox.Checked = this.createBlankPages;
            }
            UpdateUI();
        }

        public bool DeleteBlankPages
        {
            get
            {
                // E.g. createBlankPages false gives DeleteBlankPages true.
                return !createBlankPages;
            }
            set
            {
                createBlankPages = !value;
            }
        }

        public bool ReversePages
        {
            get
            {
                return reversePages;
            }
            set
            {
                reversePages = value;
            }
        }

        public bool Continue
        {
            get
            {
                return uxFirstChoice.Checked;
            }
            set
            {
                uxFirstChoice.Checked = value;
                // Also refreshes the checkbox right away; the CheckedChanged handler covers
                // changes made by the user.
                UpdateUI();
            }
        }

        public bool Complete
        {
            get
            {
                return uxSecondChoice.Checked;
            }
            set
            {
                uxSecondChoice.Checked = value;
            }
        }

        /// <summary>
        /// Can be called again after load to switch the texts in place.
        /// </summary>
        public void SetMode(Mode mode, int pageCount)
        {
            this.pageCount = pageCount;
            this.currentMode = mode;
            SetupMode();
        }

        private void UpdateUI()
        {
            // E.g. Continue true disables the checkbox; choosing the second option enables it.
            uxActionCheckbox.Enabled = (!Continue);
        }

        private void HandleCheckChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void uxOK_Click(object sender, EventArgs e)
        {
            if (this.currentMode == Mode.Front)
            {
                // A disabled checkbox counts as false even if ticked, so choosing the first option
                // clears the flag. Only OK writes the flags; Cancel leaves them unchanged.
                this.reversePages = (uxActionCheckbox.Enabled && uxActionCheckbox.Checked);
            }
            else
            {
                this.createBlankPages = (uxActionCheckbox.Enabled && uxActionCheckbox.Checked);
            }
        }        
        #endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)

					components.Dispose();

			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoubleSidedDialog));
			this.uxPageInfo = new Obnevio.UI.LfTextBox();
			this.uxMessage = new System.Windows.Forms.Label();
			this.uxFirstChoice = new System.Windows.Forms.RadioButton();
			this.uxSecondChoice = new System.Windows.Forms.RadioButton();
			this.uxActionCheckbox = new System.Windows.Forms.CheckBox();
			this.uxOK = new System.Windows.Forms.Button();
			this.uxCancel = new System.Windows.Forms.Button();
			this.uxHelp = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label1;
			label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// uxPageInfo
			// 
			resources.ApplyResources(this.uxPageInfo, "uxPageInfo");
			this.uxPageInfo.Name = "uxPageInfo";
			this.uxPageInfo.ReadOnly = true;
			// 
			// uxMessage
			// 
			resources.ApplyResources(this.uxMessage, "uxMessage");
			this.uxMessage.Name = "uxMessage";
			// 
			// uxFirstChoice
			// 
			resources.ApplyResources(this.uxFirstChoice, "uxFirstChoice");
			this.uxFirstChoice.Name = "uxFirstChoice";
			this.uxFirstChoice.TabStop = true;
			this.uxFirstChoice.UseVisualStyleBackColor = true;
			this.uxFirstChoice.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// uxSecondChoice
			// 
			resources.ApplyResources(this.uxSecondChoice, "uxSecondChoice");
			this.uxSecondChoice.Name = "uxSecondChoice";
			this.uxSecondChoice.TabStop = true;
			this.uxSecondChoice.UseVisualStyleBackColor = true;
			this.uxSecondChoice.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
			// 
			// uxActionCheckbox
			// 
			resources.ApplyResources(this.uxActionCheckbox, "uxActionCheckbox");
			this.uxActionCheckbox.Name = "uxActionCheckbox";
			this.uxActionCheckbox.UseVisualStyleBackColor = true;
			// 
			// uxOK
			// 
			resources.ApplyResources(this.uxOK, "uxOK");
			this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxOK.Name = "uxOK";
			this.uxOK.UseVisualStyleBackColor = true;
			this.uxOK.Click += new System.EventHandler(this.uxOK_Click);
			// 
			// uxCancel
			// 
			resources.ApplyResources(this.uxCancel, "uxCancel");
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.UseVisualStyleBackColor = true;
			// 
			// uxHelp
			// 
			resources.ApplyResources(this.uxHelp, "uxHelp");
			this.uxHelp.Name = "uxHelp";
			this.uxHelp.UseVisualStyleBackColor = true;
			// 
			// DoubleSidedDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxHelp);
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxOK);
			this.Controls.Add(this.uxActionCheckbox);
			this.Controls.Add(this.uxSecondChoice);
			this.Controls.Add(this.uxFirstChoice);
			this.Controls.Add(label1);
			this.Controls.Add(this.uxMessage);
			this.Controls.Add(this.uxPageInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DoubleSidedDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
