namespace Obnevio.BatchProcessor.UI {
  partial class ForOcrOnly {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button uxOK;
    private System.Windows.Forms.Button uxCancel;
    private System.Windows.Forms.Button uxHelp;
    private System.Windows.Forms.ListView uxProcessList;
    private System.Windows.Forms.Label uxNoProcessLabel;

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForOcrOnly));
      this.uxOK = new System.Windows.Forms.Button();
      this.uxCancel = new System.Windows.Forms.Button();
      this.uxHelp = new System.Windows.Forms.Button();
      this.uxProcessList = new System.Windows.Forms.ListView();
      this.uxNoProcessLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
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
      // uxHelp
      // 
      resources.ApplyResources(this.uxHelp, "uxHelp");
      this.uxHelp.Name = "uxHelp";
      this.uxHelp.UseVisualStyleBackColor = true;
      this.uxHelp.Click += new System.EventHandler(this.HandleHelpClicked);
      // 
      // uxProcessList
      // 
      this.uxProcessList.CheckBoxes = true;
      resources.ApplyResources(this.uxProcessList, "uxProcessList");
      this.uxProcessList.Name = "uxProcessList";
      this.uxProcessList.UseCompatibleStateImageBehavior = false;
      this.uxProcessList.View = System.Windows.Forms.View.List;
      // 
      // uxNoProcessLabel
      // 
      this.uxNoProcessLabel.BackColor = System.Drawing.SystemColors.AppWorkspace;
      resources.ApplyResources(this.uxNoProcessLabel, "uxNoProcessLabel");
      this.uxNoProcessLabel.ForeColor = System.Drawing.SystemColors.Control;
      this.uxNoProcessLabel.Name = "uxNoProcessLabel";
      // 
      // ForOcrOnly
      // 
      this.AcceptButton = this.uxOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.uxCancel;
      this.Controls.Add(this.uxNoProcessLabel);
      this.Controls.Add(this.uxProcessList);
      this.Controls.Add(label1);
      this.Controls.Add(this.uxHelp);
      this.Controls.Add(this.uxCancel);
      this.Controls.Add(this.uxOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ForOcrOnly";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);

    }

    #endregion
  }
}
