using System;
using System.Windows.Forms;
using Obnevio.Project;
using System.IO;
using System.Drawing;

namespace Obnevio.UI
{
    public partial class TextControl : UserControl, Obnevio.BatchProcessor.ITextViewer
    {
        #region ITextViewer Members

        private string filename;
        private System.ComponentModel.IContainer components;
        private AxInterop.FenvoNix.AxLFText axLFText1;

        /// <summary>
        /// Constructor for TextControl
        /// </summary>
        public TextControl()
        {
            InitializeComponent();

            this.InternalControl.CtlEditMode = 0x00000200;
            InternalControl.SetContextMenuItem(512, 0, Obnevio.BatchProcessor.Resources.EditMenuCopy, (int)(0), false);
            InternalControl.SetContextMenuItem(514, 0, Obnevio.BatchProcessor.Resources.EditMenuSelectAll, (int)(0), false);
        }

        /// <summary>
        /// Sends notification that the OnLoad Event has occurred.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // set a font here for OCR text
            SetFont("Arial", 10, false, false, 0);
        }

        internal AxInterop.FenvoNix.AxLFText InternalControl
        {
            get { return axLFText1; }
        }

        /// <summary>
        /// Gets / sets the text file
        /// </summary>
        public string Filename
        {
            get { return this.filename; }
            set 
            {
                // Filename may be set from any thread. Loading runs on the UI thread through
                // Invoke, which blocks until done.
                if (this.InvokeRequired)
                {
                    var del = new Action<string>(SetFilename);
                    this.Invoke(del, value);
                }
                else
                {
                    SetFilename(value);
                }
            }
        }

        /// <summary>
        /// Null or empty clears the text and stores an empty name. An empty file clears the text
        /// but keeps its path. Otherwise the path is stored only if LoadTextFromFile returns true,
        /// so a failed load keeps the previous name.
        /// </summary>
        private void SetFilename(string value)
        {
            // Any exception is swallowed, e.g. FileNotFoundException from reading Length on a
            // missing file, and filename keeps its previous value.
            try
            {
                string fullPath = value;
                if (String.IsNullOrEmpty(fullPath))
                {
                    // SetPageTextEx takes its argument by ref, so a local is needed.
                    string blank = string.Empty;
                    axLFText1.SetPageTextEx(ref blank);
                    this.filename = string.Empty;
                }
                else
                {
                    FileInfo info = new FileInfo(fullPath);
                    // If the file is empty, reset the text
                    if (info.Length == (long)0)
                    {
                        string blank = string.Empty;
                        axLFText1.SetPageTextEx(ref blank);
                        this.filename = fullPath;
                    }
                    else if (axLFText1.LoadTextFromFile(fullPath))
                    {
                        this.filename = fullPath;
                    }
                }
            }
            catch
            {
                // Nothing to do in this case
            }
        }

        string Obnevio.BatchProcessor.ITextViewer.CurrentTextFile
        {
            get { return this.Filename; }
            set { this.Filename = value; }
        }

        Font Obnevio.BatchProcessor.ITextViewer.TextFont
        {
            // The size is truncated to whole points, so 10.5 pt becomes 10.
            set { SetFont(value.Name, (int)value.SizeInPoints, value.Bold, value.Italic, value.GdiCharSet); }
        }

        /// <summary>
        /// Sets the text control's font
        /// </summary>
        /// <param name="name">The new font name.</param>
        /// <param name="height">The new font height, in points.</param>
        /// <param name="isBold">If true the font will be bold.</param>
        /// <param name="isItalic">If true the font will be italic.</param>
        /// <param name="charSet">See Content SDK help guide for information on the charSet parameter.</param>
        protected virtual void SetFont(string name, int height, bool isBold, bool isItalic, int charSet)
        {
            // A font error is shown to the user through ShowErrorMessage and not rethrown.
            try
            {
                this.axLFText1.SetFont(name, height, isBold, isItalic, charSet);
            }
            catch (Exception exception)
            {
                BaseProject.ShowErrorMessage(exception, true);
            }
        }
        #endregion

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
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextControl));
            this.axLFText1 = new AxInterop.FenvoNix.AxLFText();
            ((System.ComponentModel.ISupportInitialize)(this.axLFText1)).BeginInit();
            this.SuspendLayout();
            // 
            // axLFText1
            // 
            this.axLFText1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axLFText1.Enabled = true;
            this.axLFText1.Location = new System.Drawing.Point(0, 0);
            this.axLFText1.Name = "axLFText1";
            this.axLFText1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axLFText1.OcxState")));
            this.axLFText1.Size = new System.Drawing.Size(150, 150);
            this.axLFText1.TabIndex = 0;
            // 
            // TextControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axLFText1);
            this.Name = "TextControl";
            ((System.ComponentModel.ISupportInitialize)(this.axLFText1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
