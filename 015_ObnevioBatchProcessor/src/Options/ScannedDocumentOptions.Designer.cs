namespace Obnevio.BatchProcessor.Options
{
    partial class ScannedDocumentOptions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            Obnevio.Project.LfHelpProvider.UnregisterControl(this);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScannedDocumentOptions));
            this.label1 = new System.Windows.Forms.Label();
            this.uxDefaultVolume = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.uxDocumentName = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.uxDefaultTemplate = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.uxAutoSignOptions = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.uxScanWindowLoad = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // uxDefaultVolume
            // 
            resources.ApplyResources(this.uxDefaultVolume, "uxDefaultVolume");
            this.uxDefaultVolume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxDefaultVolume.FormattingEnabled = true;
            this.uxDefaultVolume.Name = "uxDefaultVolume";
            this.uxDefaultVolume.SelectionChangeCommitted += new System.EventHandler(this.HandleChangeCommitted);
            this.uxDefaultVolume.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleVolumeKeyDown);
            this.uxDefaultVolume.DropDown += new System.EventHandler(this.PopulateVolumeList);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // uxDocumentName
            // 
            resources.ApplyResources(this.uxDocumentName, "uxDocumentName");
            this.uxDocumentName.FormattingEnabled = true;
            this.uxDocumentName.Name = "uxDocumentName";
            this.uxDocumentName.SelectionChangeCommitted += new System.EventHandler(this.HandleSelectedIndexChanged);
            this.uxDocumentName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleDocumentHandleKeyDown);
            this.uxDocumentName.TextUpdate += new System.EventHandler(this.TextUpdated);
            this.uxDocumentName.DropDown += new System.EventHandler(this.PopulateDocumentName);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // uxDefaultTemplate
            // 
            resources.ApplyResources(this.uxDefaultTemplate, "uxDefaultTemplate");
            this.uxDefaultTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxDefaultTemplate.FormattingEnabled = true;
            this.uxDefaultTemplate.Name = "uxDefaultTemplate";
            this.uxDefaultTemplate.SelectionChangeCommitted += new System.EventHandler(this.HandleChangeCommitted);
            this.uxDefaultTemplate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleTemplateKeyDown);
            this.uxDefaultTemplate.DropDown += new System.EventHandler(this.PopulateTemplates);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.uxAutoSignOptions);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.uxScanWindowLoad);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.uxDefaultTemplate);
            this.groupBox1.Controls.Add(this.uxDefaultVolume);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.uxDocumentName);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // uxAutoSignOptions
            // 
            resources.ApplyResources(this.uxAutoSignOptions, "uxAutoSignOptions");
            this.uxAutoSignOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxAutoSignOptions.FormattingEnabled = true;
            this.uxAutoSignOptions.Name = "uxAutoSignOptions";
            this.uxAutoSignOptions.SelectedIndexChanged += new System.EventHandler(this.HandleChangeCommitted);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // uxScanWindowLoad
            // 
            resources.ApplyResources(this.uxScanWindowLoad, "uxScanWindowLoad");
            this.uxScanWindowLoad.Name = "uxScanWindowLoad";
            this.uxScanWindowLoad.UseVisualStyleBackColor = true;
            this.uxScanWindowLoad.CheckedChanged += new System.EventHandler(this.uxScanWindowLoad_CheckedChanged);
            // 
            // ScannedDocumentOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ScannedDocumentOptions";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox uxDefaultVolume;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox uxDocumentName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox uxDefaultTemplate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox uxScanWindowLoad;
        private System.Windows.Forms.ComboBox uxAutoSignOptions;
        private System.Windows.Forms.Label label5;
    }
}
