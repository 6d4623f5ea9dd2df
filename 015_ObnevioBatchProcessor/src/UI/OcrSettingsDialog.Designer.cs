namespace Obnevio.BatchProcessor.UI {
  partial class OcrSettingsDialog {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.PictureBox uxOcrPicture;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox uxEngineCombo;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.CheckBox uxEnableOcr;
    private System.Windows.Forms.CheckBox uxDecolumnize;
    private System.Windows.Forms.ComboBox uxLanguageCombo;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button uxOk;
    private System.Windows.Forms.Button uxCancel;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton radioAccuracy;
    private System.Windows.Forms.RadioButton radioBalance;
    private System.Windows.Forms.RadioButton radioSpeed;
    private System.Windows.Forms.Button uxHelp;

    #region Windows Form Designer generated code

    private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OcrSettingsDialog));
            this.uxOcrPicture = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.uxEnableOcr = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.uxEngineCombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.uxLanguageCombo = new System.Windows.Forms.ComboBox();
            this.uxDecolumnize = new System.Windows.Forms.CheckBox();
            this.uxOk = new System.Windows.Forms.Button();
            this.uxCancel = new System.Windows.Forms.Button();
            this.uxHelp = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioAccuracy = new System.Windows.Forms.RadioButton();
            this.radioBalance = new System.Windows.Forms.RadioButton();
            this.radioSpeed = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxOcrPicture)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxOcrPicture
            // 
            resources.ApplyResources(this.uxOcrPicture, "uxOcrPicture");
            this.uxOcrPicture.Name = "uxOcrPicture";
            this.uxOcrPicture.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // uxEnableOcr
            // 
            resources.ApplyResources(this.uxEnableOcr, "uxEnableOcr");
            this.uxEnableOcr.Name = "uxEnableOcr";
            this.uxEnableOcr.UseVisualStyleBackColor = true;
            this.uxEnableOcr.CheckedChanged += new System.EventHandler(this.uxEnableOcr_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // uxEngineCombo
            // 
            this.uxEngineCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxEngineCombo.FormattingEnabled = true;
            resources.ApplyResources(this.uxEngineCombo, "uxEngineCombo");
            this.uxEngineCombo.Name = "uxEngineCombo";
            this.uxEngineCombo.SelectedIndexChanged += new System.EventHandler(this.ChangeEngine);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // uxLanguageCombo
            // 
            this.uxLanguageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxLanguageCombo.FormattingEnabled = true;
            resources.ApplyResources(this.uxLanguageCombo, "uxLanguageCombo");
            this.uxLanguageCombo.Name = "uxLanguageCombo";
            // 
            // uxDecolumnize
            // 
            resources.ApplyResources(this.uxDecolumnize, "uxDecolumnize");
            this.uxDecolumnize.Name = "uxDecolumnize";
            this.uxDecolumnize.UseVisualStyleBackColor = true;
            // 
            // uxOk
            // 
            resources.ApplyResources(this.uxOk, "uxOk");
            this.uxOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOk.Name = "uxOk";
            this.uxOk.UseVisualStyleBackColor = true;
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
            this.uxHelp.Click += new System.EventHandler(this.uxHelp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioAccuracy);
            this.groupBox1.Controls.Add(this.radioBalance);
            this.groupBox1.Controls.Add(this.radioSpeed);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioAccuracy
            // 
            resources.ApplyResources(this.radioAccuracy, "radioAccuracy");
            this.radioAccuracy.Name = "radioAccuracy";
            this.radioAccuracy.UseVisualStyleBackColor = true;
            // 
            // radioBalance
            // 
            resources.ApplyResources(this.radioBalance, "radioBalance");
            this.radioBalance.Name = "radioBalance";
            this.radioBalance.UseVisualStyleBackColor = true;
            // 
            // radioSpeed
            // 
            resources.ApplyResources(this.radioSpeed, "radioSpeed");
            this.radioSpeed.Name = "radioSpeed";
            this.radioSpeed.UseVisualStyleBackColor = true;
            // 
            // OcrSettingsDialog
            // 
            this.AcceptButton = this.uxOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.uxHelp);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxDecolumnize);
            this.Controls.Add(this.uxLanguageCombo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.uxEngineCombo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.uxEnableOcr);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.uxOcrPicture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OcrSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.uxOcrPicture)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion
  }
}
