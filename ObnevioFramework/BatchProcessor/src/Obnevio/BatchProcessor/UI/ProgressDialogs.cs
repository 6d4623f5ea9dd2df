/*
 * Shows a window with the progress of storing, which appears as soon as it is constructed because
 * the constructor calls Show. The caller calls IncrementDocumentProgress at the start of each
 * document, IncrementPageProgress once per page, and CloseStorageDialog at the end. A close by
 * either that call or the user raises ClosingStorageDialog. The subclass adds a second bar that
 * advances once for each document begun.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.BatchProcessor.Runtime;

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// Shows the progress of storing: the document being stored and its pages.
    /// </summary>
    public class DocumentProgressDialog : Form, IUpdateStorageDialog
    {
        private readonly Label label = new Label { Dock = DockStyle.Top, Height = 30 };
        protected readonly ProgressBar pages = new ProgressBar { Dock = DockStyle.Top };

        public event EventHandler ClosingStorageDialog;

        public DocumentProgressDialog()
        {
            Text = Properties.Resources.StoringTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 90);
            // The last-added control is docked first, so the label takes the top edge and the page
            // bar sits just below it.
            Controls.Add(this.pages);
            Controls.Add(this.label);
            // FormClosing is raised both when the user closes the window and when
            // CloseStorageDialog calls Close, so subscribers hear about either.
            FormClosing += (sender, e) =>
            {
                if (ClosingStorageDialog != null)
                    ClosingStorageDialog(this, EventArgs.Empty);
            };
            Show();
        }

        public virtual void IncrementDocumentProgress(string documentName, int totalPageCount)
        {
            this.label.Text = string.Format(Properties.Resources.StoringDocument, documentName, totalPageCount);
            // This keeps the range at least one step wide, so a document reported with 0 pages
            // gets Maximum 1 and an empty bar.
            this.pages.Maximum = Math.Max(1, totalPageCount);
            // The bar restarts for each document.
            this.pages.Value = 0;
            // Pumps pending messages so the new text and bar are painted before control returns to
            // the caller's work.
            Application.DoEvents();
        }

        public void IncrementPageProgress()
        {
            // The guard keeps Value within the range, which ProgressBar requires, so page calls
            // beyond the count leave the bar full.
            if (this.pages.Value < this.pages.Maximum)
                this.pages.Value++;
            Application.DoEvents();
        }

        public void CloseStorageDialog()
        {
            Close();
        }
    }

    /// <summary>
    /// Shows the progress of storing several documents: the documents and the current one's pages.
    /// </summary>
    public class MultipleDocumentProgressDialog : DocumentProgressDialog
    {
        private readonly ProgressBar documents = new ProgressBar { Dock = DockStyle.Bottom };

        public MultipleDocumentProgressDialog(int totalDocumentCount)
        {
            this.documents.Maximum = Math.Max(1, totalDocumentCount);
            Controls.Add(this.documents);
        }

        public override void IncrementDocumentProgress(string documentName, int totalPageCount)
        {
            base.IncrementDocumentProgress(documentName, totalPageCount);
            // The bar counts documents begun. With 3 documents, the first call makes it 1 of 3,
            // and calls past the count leave it full.
            if (this.documents.Value < this.documents.Maximum)
                this.documents.Value++;
        }
    }
}
