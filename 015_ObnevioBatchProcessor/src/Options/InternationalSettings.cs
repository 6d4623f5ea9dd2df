/*
 * A fixed modal dialog that exposes two check boxes as bool properties. The caller sets the
 * properties before ShowDialog and reads them after it returns. OK and Cancel carry DialogResult
 * values and are the Accept and Cancel buttons, so Enter and Escape close the dialog with those
 * results.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Obnevio.BatchProcessor.Options
{
	public class InternationalSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button uxOK;
		private System.Windows.Forms.Button uxCancel;
        private System.Windows.Forms.CheckBox uxUseOtherCalendar;
        private System.Windows.Forms.CheckBox uxShowCalendarTokens;

		#region Class Data
		private System.ComponentModel.IContainer components = null;
		#endregion Class Data

		public InternationalSettings()
		{
			this.InitializeComponent();
		}
        #region Properties

        /// <summary>
        /// These properties read and write the check boxes directly, with no separate field. They
        /// stay valid after ShowDialog returns, until the caller disposes the form.
        /// </summary>
        public bool ShowCalendarTokens
        {
            get { return this.uxShowCalendarTokens.Checked; }
            set { this.uxShowCalendarTokens.Checked = value; }
        }

        public bool CalendarConvertFields
        {
            get { return this.uxUseOtherCalendar.Checked; }
            set { this.uxUseOtherCalendar.Checked = value; }
        }

        #endregion Properties
		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternationalSettings));
			this.uxOK = new System.Windows.Forms.Button();
			this.uxCancel = new System.Windows.Forms.Button();
			this.uxUseOtherCalendar = new System.Windows.Forms.CheckBox();
			this.uxShowCalendarTokens = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			//
			// uxOK
			//
			this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.uxOK, "uxOK");
			this.uxOK.Name = "uxOK";
			this.uxOK.UseVisualStyleBackColor = true;
			//
			// uxCancel
			//
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.uxCancel, "uxCancel");
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.UseVisualStyleBackColor = true;
			//
			// uxUseOtherCalendar
			//
			resources.ApplyResources(this.uxUseOtherCalendar, "uxUseOtherCalendar");
			this.uxUseOtherCalendar.Name = "uxUseOtherCalendar";
			this.uxUseOtherCalendar.UseVisualStyleBackColor = true;
			//
			// uxShowCalendarTokens
			//
			resources.ApplyResources(this.uxShowCalendarTokens, "uxShowCalendarTokens");
			this.uxShowCalendarTokens.Name = "uxShowCalendarTokens";
			this.uxShowCalendarTokens.UseVisualStyleBackColor = true;
			//
			// InternationalSettings
			//
			this.AcceptButton = this.uxOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uxCancel;
			this.Controls.Add(this.uxShowCalendarTokens);
			this.Controls.Add(this.uxUseOtherCalendar);
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InternationalSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion Methods
	}
}
