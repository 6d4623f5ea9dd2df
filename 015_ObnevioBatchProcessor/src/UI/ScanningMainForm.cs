/*
 * Specializes the main window by passing the layout path and settings file path from the running
 * BPApplication's AppInfo to the MainForm constructor. Beyond that, it only creates a component
 * container, sets font scaling and sets its title text.
 */
using Obnevio.BatchProcessor.Runtime;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obnevio.BatchProcessor.UI
{
    public class ScanningMainForm : MainForm
    {
        private IContainer components;

        public ScanningMainForm()
            : base(BPApplication.Instance.AppInfo.LayoutPath, BPApplication.Instance.AppInfo.SettingsFilePath)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Text = "ScanningMainForm";
        }

        #region Windows Form Designer generated code
        #endregion
    }
}
