using System.Windows.Forms;

namespace Obnevio.UI
{
    /// <summary>
    /// The text box of the program's dialogs: it selects its whole text when it gets focus from
    /// the keyboard.
    /// </summary>
    public class LfTextBox : TextBox
    {
        /// <summary>
        /// Whether the box shows its own cut, copy and paste menu on right click.
        /// </summary>
        public bool UseInternalContextMenu
        {
            get { return ContextMenuStrip != null; }
            set
            {
                if (value && ContextMenuStrip == null)
                {
                    ContextMenuStrip = new ContextMenuStrip();
                    ContextMenuStrip.Items.Add("Cut", null, (s, e) => Cut());
                    ContextMenuStrip.Items.Add("Copy", null, (s, e) => Copy());
                    ContextMenuStrip.Items.Add("Paste", null, (s, e) => Paste());
                }
                else if (!value)
                {
                    ContextMenuStrip = null;
                }
            }
        }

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
