/*
 * Dialog for choosing where a new page goes: before the first page, after the last page, or after
 * a chosen page number. The three radio buttons are exposed as booleans. The numeric box holding
 * the page number is enabled only while the after-page option is selected.
 */
using System;
using System.Windows.Forms;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.UI
{
  /// <summary>
  /// Summary description for InsertNewPageDialog.
  /// </summary>
  public partial class InsertNewPageDialog : System.Windows.Forms.Form
  {
    public InsertNewPageDialog()
    {
      InitializeComponent();
    }

    public bool BeforeFirst
    {
      get
      {
        return uxBefore.Checked;
      }
      set
      {
        uxBefore.Checked = value;
      }
    }

    public bool AfterLast
    {
      get
      {
        return uxAfterLastPage.Checked;
      }
      set
      {
        uxAfterLastPage.Checked = value;
      }
    }

    public bool AfterPage
    {
      get
      {
        return uxAfterPage.Checked;
      }
      set
      {
        uxAfterPage.Checked = value;
      }
    }

    public int PageCount
    {
      get
      {
        // The designer sets the box's minimum and initial value to 1, so this reads 1 unless a
        // caller or the user changes it.
        return Decimal.ToInt32(uxAfterValue.Value);
      }
      set
      {
        uxAfterValue.Value = value;
      }
    }

    public int TotalPageCount
    {
      get
      {
        return Decimal.ToInt32(uxAfterValue.Maximum);
      }
      set
      {
        // Maximum caps the page number the user can pick in the box.
        uxAfterValue.Maximum = value;
      }
    }

    private void uxAfterPage_CheckedChanged(object sender, System.EventArgs e)
    {
      uxAfterValue.Enabled = uxAfterPage.Checked;
    }

    protected override void OnLoad(EventArgs e)
    {
      // CheckedChanged fires only on a change, so the enabled state is synced once at load for the
      // initial selection. With the designer default of uxBefore checked, the box starts disabled.
      uxAfterValue.Enabled = uxAfterPage.Checked;
      base.OnLoad(e);
    }

    protected override void OnHelpRequested(HelpEventArgs hevent)
    {
      ShowHelp();
      hevent.Handled = true;
    }

    private void HandleHelpClicked(object sender, EventArgs e)
    {
      ShowHelp();
    }

    /// <summary>
    /// The Help button and F1 both route here, so they open the same topic.
    /// </summary>
    private void ShowHelp()
    {
      LfHelpProvider.ShowHelp(ScanningUserGuide.InsertBlankPageActionDialog);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
