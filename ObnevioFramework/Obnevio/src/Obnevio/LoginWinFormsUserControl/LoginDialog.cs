/*
 * ConnectionFieldsForm builds a fixed-size, self-sizing dialog: a two-column table of label and
 * text box rows above a row of OK and Cancel buttons. LoginDialog adds four rows to it, filling
 * Server, Repository and User from a ConnectionInfo when one is given. The caller reads the
 * exposed text boxes after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.BatchProcessor;

namespace Obnevio.LoginWinFormsUserControl
{
    /// <summary>
    /// A small form of labelled text boxes with OK and Cancel, shared by the connection dialogs.
    /// </summary>
    public class ConnectionFieldsForm : Form
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel();

        public ConnectionFieldsForm(string caption)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Two columns make AddField's label and box share one row, with each later call
            // starting a new row.
            this.table.ColumnCount = 2;
            this.table.AutoSize = true;
            this.table.Padding = new Padding(8);
            Controls.Add(this.table);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.Dock = DockStyle.Bottom;
            // Right to left puts Cancel, added first, at the far right, with OK to its left.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(buttons);
            // The buttons were added after the table, so WinForms docks them first at the bottom
            // and the filled table takes only the space above.
            this.table.Dock = DockStyle.Fill;
            // Enter clicks OK and Escape clicks Cancel, and each button's DialogResult closes a
            // modal dialog with that result.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected TextBox AddField(string label, string value, bool password)
        {
            // A null value shows as an empty box.
            TextBox box = new TextBox { Width = 200, Text = value ?? string.Empty, UseSystemPasswordChar = password };
            this.table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            this.table.Controls.Add(box);
            return box;
        }
    }

    /// <summary>
    /// Asks for the values to log in to a repository with.
    /// </summary>
    public class LoginDialog : ConnectionFieldsForm
    {
        public LoginDialog(ConnectionInfo info)
            : base("Log In")
        {
            // With no info, every field starts empty.
            Server = AddField("Server:", info == null ? null : info.Server, false);
            Repository = AddField("Repository:", info == null ? null : info.Repository, false);
            User = AddField("User:", info == null ? null : info.User, false);
            // The password is never prefilled, even when info is given.
            Password = AddField("Password:", null, true);
        }

        public TextBox Server { get; private set; }
        public TextBox Repository { get; private set; }
        public TextBox User { get; private set; }
        public TextBox Password { get; private set; }
    }
}
