namespace Obnevio.BatchProcessor.UI {
  partial class HelpChoicePrompt {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button uxOnlineHelp;
    private System.Windows.Forms.Button uxLocalHelp;

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpChoicePrompt));
      this.label1 = new System.Windows.Forms.Label();
      this.uxOnlineHelp = new System.Windows.Forms.Button();
      this.uxLocalHelp = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // uxOnlineHelp
      // 
      this.uxOnlineHelp.DialogResult = System.Windows.Forms.DialogResult.Yes;
      resources.ApplyResources(this.uxOnlineHelp, "uxOnlineHelp");
      this.uxOnlineHelp.Name = "uxOnlineHelp";
      this.uxOnlineHelp.UseVisualStyleBackColor = true;
      // 
      // uxLocalHelp
      // 
      this.uxLocalHelp.DialogResult = System.Windows.Forms.DialogResult.No;
      resources.ApplyResources(this.uxLocalHelp, "uxLocalHelp");
      this.uxLocalHelp.Name = "uxLocalHelp";
      this.uxLocalHelp.UseVisualStyleBackColor = true;
      // 
      // HelpChoicePrompt
      // 
      this.AcceptButton = this.uxOnlineHelp;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.uxLocalHelp;
      this.Controls.Add(this.uxLocalHelp);
      this.Controls.Add(this.uxOnlineHelp);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "HelpChoicePrompt";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);

    }

    #endregion
  }
}
