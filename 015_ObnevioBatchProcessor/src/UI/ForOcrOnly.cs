/*
 * Shows a checkable list of arbitrary objects in a dialog. Callers fill it through Items or
 * SetItems, pre-tick rows through CheckedItems or CheckItems, and after the dialog closes read
 * back the ticked objects, which come from each row's Tag. Each row displays the object's ToString
 * text, and OnLoad greys the list and shows a placeholder label when it is empty. F1 and the Help
 * button open the same help topic, and the form registers with LfHelpProvider on construction and
 * unregisters in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.Project;
using Obnevio.ComponentModel;


namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// Dialog that allows humans to select options that should be turned on that 
    /// were developed to specifically aide OCR.
    /// </summary>
    [HelpTopic(Keyword = "Enhancements_and_Processes_(Basic)")]
    public partial class ForOcrOnly : Form
    {

        public ForOcrOnly()
        {
            InitializeComponent();
            // The guard avoids a second registration when the form is already known to the help
            // provider.
            if (!LfHelpProvider.IsControlRegistered(this))
                LfHelpProvider.RegisterControl(this);
        }

        public object[] Items
        {
            get
            {
                // Each read builds a fresh array from the current rows, so changing the returned
                // array does not change the list.
                return GetItems(false).ToArray();
            }
            set
            {
                // Existing rows are cleared first, so assigning an empty array leaves an empty
                // list.
                SetItems(value);
            }
        }

        public object[] CheckedItems
        {
            get
            {
                return GetItems(true).ToArray();
            }
            set
            {
                // This only ticks boxes; rows not named in value keep whatever check state they
                // already had.
                CheckItems(value);
            }
        }

        public List<object> GetItems(bool justChecked)
        {
            List<object> list = new List<object>();
            // With justChecked false, every row's Tag is returned in display order.
            foreach (ListViewItem item in uxProcessList.Items)
                if (!justChecked || item.Checked)
                    list.Add(item.Tag);
            return list;
        }

        public void SetItems(IEnumerable<object> items)
        {
            uxProcessList.Items.Clear();
            foreach (object item in items)
                uxProcessList.Items.Add(item.ToString()).Tag = item;
        }

        public void CheckItems(IEnumerable<object> checkedItems)
        {
            foreach (object item in checkedItems)
            {
                // Matching is by display text, not object identity: FindItemWithText returns the
                // first row whose text begins with this text, and a null entry would throw on
                // ToString.
                ListViewItem toCheck = uxProcessList.FindItemWithText(item.ToString());
                if (toCheck != null)
                {
                    toCheck.Checked = true;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // This is evaluated only at load, so it reflects items set before the dialog is shown;
            // a later SetItems call does not refresh the empty-state look.
            uxNoProcessLabel.Visible = uxProcessList.Items.Count == 0;
            uxProcessList.BackColor = uxProcessList.Items.Count == 0 ? SystemColors.AppWorkspace : SystemColors.Window;

            base.OnLoad(e);
        }

        private void HandleHelpClicked(object sender, EventArgs e)
        {
            LfHelpProvider.ShowHelp(ScanningUserGuide.PdfMakerProcessBasic);
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            LfHelpProvider.ShowHelp(ScanningUserGuide.PdfMakerProcessBasic);
            hevent.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // This pairs with the registration made in the constructor.
            LfHelpProvider.UnregisterControl(this);
        }

        #region Windows Form Designer generated code

        #endregion
    }
}
