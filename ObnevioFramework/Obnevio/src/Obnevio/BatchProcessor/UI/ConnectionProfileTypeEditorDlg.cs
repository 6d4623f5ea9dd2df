/*
 * Dialog that shows a connection profile's server, repository and user in text boxes added by the
 * base form, and builds a new profile from them once the user confirms. Set Profile before showing
 * the dialog to fill the boxes, and read it after the dialog closes.
 */
using System.Windows.Forms;
using Obnevio.LoginWinFormsUserControl;

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// Edits a connection profile's server, repository and user.
    /// </summary>
    public class ConnectionProfileTypeEditorDlg : ConnectionFieldsForm
    {
        private readonly TextBox server;
        private readonly TextBox repository;
        private readonly TextBox user;
        private ConnectionProfile profile;

        public ConnectionProfileTypeEditorDlg()
            : base("Connection Profile")
        {
            this.server = AddField("Server:", null, false);
            this.repository = AddField("Repository:", null, false);
            this.user = AddField("User:", null, false);
        }

        public ConnectionProfile Profile
        {
            get
            {
                // Only an OK result replaces the stored profile with a new one built from the
                // boxes; otherwise the profile passed in, or null, comes back unchanged.
                if (DialogResult == DialogResult.OK)
                {
                    this.profile = new ConnectionProfile { Server = this.server.Text, Repository = this.repository.Text, User = this.user.Text };
                }
                return this.profile;
            }
            set
            {
                this.profile = value;
                this.server.Text = value.Server;
                this.repository.Text = value.Repository;
                this.user.Text = value.User;
            }
        }
    }
}
