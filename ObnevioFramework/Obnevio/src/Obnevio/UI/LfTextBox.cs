using System.Windows.Forms;

namespace Obnevio.UI
{
    /// <summary>
    /// The text box of the program's dialogs: it selects its whole text when it gets focus from
    /// the keyboard.
    /// </summary>
    public class LfTextBox : TextBox
    {
        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter(e);
            if (MouseButtons == MouseButtons.None)
                SelectAll();
        }
    }

    /// <summary>
    /// The numeric box of the program's dialogs: it selects its whole text when it gets focus.
    /// </summary>
    public class LfNumericUpDown : NumericUpDown
    {
        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter(e);
            Select(0, Text.Length);
        }
    }
}
