/*
 * Builds a dialog that shows the error's message at the top, a scrollable read-only box with the
 * exception's full text below it, and an OK button at the bottom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obnevio.UI
{
    /// <summary>
    /// Shows an error's message, with its full details (type, inner errors, stack) below.
    /// </summary>
    public class ErrorDetailsDialog : Form
    {
        public ErrorDetailsDialog(Exception exception)
        {
            Text = Application.ProductName;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(460, 260);

            Label message = new Label();
            message.Dock = DockStyle.Top;
            message.Height = 60;
            message.Padding = new Padding(8);
            message.Text = exception.Message;

            TextBox details = new TextBox();
            details.Dock = DockStyle.Fill;
            details.Multiline = true;
            details.ReadOnly = true;
            details.ScrollBars = ScrollBars.Both;
            // Exception.ToString gives the type, the message, any inner exceptions and the stack
            // trace.
            details.Text = exception.ToString();

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            AcceptButton = ok;

            // Added first, the filled details box is docked last, so it takes only the space the
            // message and the button leave.
            Controls.Add(details);
            Controls.Add(message);
            Controls.Add(ok);
        }
    }
}
