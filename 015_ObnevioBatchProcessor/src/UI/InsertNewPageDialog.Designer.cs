namespace Obnevio.BatchProcessor.UI {
  partial class InsertNewPageDialog {
    private System.ComponentModel.IContainer components = null;
    private Obnevio.UI.LfNumericUpDown uxAfterValue;
    private System.Windows.Forms.RadioButton uxAfterPage;
    private System.Windows.Forms.RadioButton uxAfterLastPage;
    private System.Windows.Forms.RadioButton uxBefore;
    private System.Windows.Forms.Button uxOK;
    private System.Windows.Forms.Button uxCancel;
    private System.Windows.Forms.Button uxHelp;

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertNewPageDialog));
      System.Windows.Forms.Label label1;
      this.uxOK = new System.Windows.Forms.Button();
      this.uxCancel = new System.Windows.Forms.Button();
      this.uxHelp = new System.Windows.Forms.Button();
      this.uxBefore = new System.Windows.Forms.RadioButton();
      this.uxAfterLastPage = new System.Windows.Forms.RadioButton();
      this.uxAfterPage = new System.Windows.Forms.RadioButton();
      this.uxAfterValue = new Obnevio.UI.LfNumericUpDown();
      label1 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.uxAfterValue)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // 
      // uxOK
      // 
      resources.ApplyResources(this.uxOK, "uxOK");
      this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.uxOK.Name = "uxOK";
      this.uxOK.UseVisualStyleBackColor = true;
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
      this.uxHelp.Click += new System.EventHandler(this.HandleHelpClicked);
      // 
      // uxBefore
      // 
      resources.ApplyResources(this.uxBefore, "uxBefore");
      this.uxBefore.Checked = true;
      this.uxBefore.Name = "uxBefore";
      this.uxBefore.TabStop = true;
      this.uxBefore.UseVisualStyleBackColor = true;
      // 
      // uxAfterLastPage
      // 
      resources.ApplyResources(this.uxAfterLastPage, "uxAfterLastPage");
      this.uxAfterLastPage.Name = "uxAfterLastPage";
      this.uxAfterLastPage.UseVisualStyleBackColor = true;
      // 
      // uxAfterPage
      // 
      resources.ApplyResources(this.uxAfterPage, "uxAfterPage");
      this.uxAfterPage.Name = "uxAfterPage";
      this.uxAfterPage.UseVisualStyleBackColor = true;
      this.uxAfterPage.CheckedChanged += new System.EventHandler(this.uxAfterPage_CheckedChanged);
      // 
      // uxAfterValue
      // 
      resources.ApplyResources(this.uxAfterValue, "uxAfterValue");
      this.uxAfterValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.uxAfterValue.Name = "uxAfterValue";
      this.uxAfterValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // InsertNewPageDialog
      // 
      this.AcceptButton = this.uxOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.uxCancel;
      this.Controls.Add(this.uxAfterValue);
      this.Controls.Add(this.uxAfterPage);
      this.Controls.Add(this.uxAfterLastPage);
      this.Controls.Add(this.uxBefore);
      this.Controls.Add(label1);
      this.Controls.Add(this.uxHelp);
      this.Controls.Add(this.uxCancel);
      this.Controls.Add(this.uxOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "InsertNewPageDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.uxAfterValue)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
