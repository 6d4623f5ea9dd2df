/*
 * Shows five prompt flags from the current scan session's settings as checkboxes, and writes them
 * back when the options are applied. The constructor builds the controls. OnLoad copies each
 * ScanningUISettings prompt flag into its checkbox. Any checkbox change marks the page dirty, and
 * OnApplyChanges writes each checkbox back to the same flag. Because the controls only exist after
 * InitializeComponent, OnLoad and OnApplyChanges depend on the constructor having run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.ComponentModel;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.Options
{
    /// <summary>
    /// Prompt options page.
    /// </summary>
    [HelpTopic(Keyword = "_S_Prompts")]
    public class Prompts : OptionsPageBase
    {
        #region Constructors

        /// <summary>
        /// Prompt options page.
        /// </summary>
        public Prompts()
        {
            // This creates the checkboxes and wires their CheckedChanged handlers, so it must run
            // before OnLoad reads settings into them.
            InitializeComponent();

            // ToBitmap returns a separate bitmap, so the 16x16 icon can be disposed once the page
            // image is set.
            using (Icon icon = new Icon(Resources.PromptOptions, 16, 16))
            {
                Image = icon.ToBitmap();
            }
        }

        #endregion

        #region Overridables

        #region Form Load

        /// <summary>
        /// OnLoad Event
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoad(EventArgs e)
        {
            // The check keeps repeated loads of the page from registering it with the help
            // provider twice.
            if (!LfHelpProvider.IsControlRegistered(this))
            {
                LfHelpProvider.RegisterControl(this);
            }

            // Each checkbox maps to exactly one prompt flag, and OnApplyChanges must keep the same
            // pairing.
            uxConfirmDelete.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.PromptDeletion);
            uxShowScannerSetup.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.PromptShowScannerSetup);
            uxStopScanning.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.PromptStopScan);
            uxStoreOnClose.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.PromptStoreDocuments);
            uxCreateNewDocumentPrompt.Checked = ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.PromptCreateNewDocument);

            // The base call comes last so handlers of the Load event see the checkboxes already
            // filled.
            base.OnLoad(e);
        }

        #endregion

        #region Apply

        /// <summary>
        /// OnApplyChanges Event
        /// </summary>
        protected override void OnApplyChanges()
        {
            // This mirrors the OnLoad mapping in reverse, so the next load shows what was saved
            // here.
            ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.PromptDeletion, uxConfirmDelete.Checked);
            ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.PromptShowScannerSetup, uxShowScannerSetup.Checked);
            ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.PromptStopScan, uxStopScanning.Checked);
            ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.PromptStoreDocuments, uxStoreOnClose.Checked);
            ScanSession.CurrentSettings.SetUISetting(ScanningUISettings.PromptCreateNewDocument, uxCreateNewDocumentPrompt.Checked);

            base.OnApplyChanges();
        }

        #endregion

        #region Help

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            LfHelpProvider.ShowHelp(ScanningUserGuide.ApplicationOptionSettings);
            // Marking the event handled stops the help request from passing on to parent controls.
            hevent.Handled = true;
        }
        #endregion

        #endregion

        #region Event Handlers
        /// <summary>
        /// Four of the checkboxes share this handler, and any toggle marks the page as changed.
        /// </summary>
        private void HandleCheckChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void HandleCreateNewDocumentPromptCheckChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        #endregion

        #region UI Objects

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The field starts as null, so the check is needed before disposing it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Prompts));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.uxCreateNewDocumentPrompt = new System.Windows.Forms.CheckBox();
            this.uxStoreOnClose = new System.Windows.Forms.CheckBox();
            this.uxStopScanning = new System.Windows.Forms.CheckBox();
            this.uxShowScannerSetup = new System.Windows.Forms.CheckBox();
            this.uxConfirmDelete = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.uxCreateNewDocumentPrompt);
            this.groupBox1.Controls.Add(this.uxStoreOnClose);
            this.groupBox1.Controls.Add(this.uxStopScanning);
            this.groupBox1.Controls.Add(this.uxShowScannerSetup);
            this.groupBox1.Controls.Add(this.uxConfirmDelete);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // uxCreateNewDocumentPrompt
            // 
            resources.ApplyResources(this.uxCreateNewDocumentPrompt, "uxCreateNewDocumentPrompt");
            this.uxCreateNewDocumentPrompt.Name = "uxCreateNewDocumentPrompt";
            this.uxCreateNewDocumentPrompt.UseVisualStyleBackColor = true;
            this.uxCreateNewDocumentPrompt.CheckedChanged += new System.EventHandler(this.HandleCreateNewDocumentPromptCheckChanged);
            // 
            // uxStoreOnClose
            // 
            resources.ApplyResources(this.uxStoreOnClose, "uxStoreOnClose");
            this.uxStoreOnClose.Name = "uxStoreOnClose";
            this.uxStoreOnClose.UseVisualStyleBackColor = true;
            this.uxStoreOnClose.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
            // 
            // uxStopScanning
            // 
            resources.ApplyResources(this.uxStopScanning, "uxStopScanning");
            this.uxStopScanning.Name = "uxStopScanning";
            this.uxStopScanning.UseVisualStyleBackColor = true;
            this.uxStopScanning.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
            // 
            // uxShowScannerSetup
            // 
            resources.ApplyResources(this.uxShowScannerSetup, "uxShowScannerSetup");
            this.uxShowScannerSetup.Name = "uxShowScannerSetup";
            this.uxShowScannerSetup.UseVisualStyleBackColor = true;
            this.uxShowScannerSetup.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
            // 
            // uxConfirmDelete
            // 
            resources.ApplyResources(this.uxConfirmDelete, "uxConfirmDelete");
            this.uxConfirmDelete.Name = "uxConfirmDelete";
            this.uxConfirmDelete.UseVisualStyleBackColor = true;
            this.uxConfirmDelete.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
            // 
            // Prompts
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "Prompts";
            this.Priority = Obnevio.UI.OptionPriorityAttribute.OptionPriority.Display;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private GroupBox groupBox1;
        private CheckBox uxStopScanning;
        private CheckBox uxShowScannerSetup;
        private CheckBox uxConfirmDelete;
        #endregion
        /// <summary>
        /// These two fields sit outside the designer region but are still created in
        /// InitializeComponent.
        /// </summary>
        private CheckBox uxStoreOnClose;
        private CheckBox uxCreateNewDocumentPrompt;
        #endregion
    }
}
