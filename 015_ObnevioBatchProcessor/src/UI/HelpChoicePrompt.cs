/*
 * Small modal prompt whose buttons return Yes for online help and No for local help, with the No
 * button also bound as the form's cancel button.
 */
using System.Windows.Forms;

namespace Obnevio.BatchProcessor.UI
{
    public partial class HelpChoicePrompt : Form
    {
        public HelpChoicePrompt()
        {
            InitializeComponent();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape is intercepted so that the caller sees Cancel rather than the No the cancel
            // button would report, which keeps a dismissal distinct from a local-help choice.
            if ((keyData & Keys.KeyCode) == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }        
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        #endregion
    }
}
