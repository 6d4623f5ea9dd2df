using System.Windows.Forms;
using Obnevio.LoginWinFormsUserControl;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Asks the user to log in again, starting from the values of an existing connection.
    /// </summary>
    public static class LoginHelper
    {
        /// <summary>
        /// Returns false when the user cancels; otherwise connectionInfo holds a copy of the
        /// original values with what the user entered.
        /// </summary>
        public static bool ShowLoginDialog(ConnectionInfo original, out ConnectionInfo connectionInfo)
        {
            connectionInfo = null;
            using (LoginDialog dialog = new LoginDialog(original))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                connectionInfo = original == null ? new ConnectionInfo() : (ConnectionInfo)original.Clone();
                connectionInfo.Server = dialog.Server.Text;
                connectionInfo.Repository = dialog.Repository.Text;
                connectionInfo.User = dialog.User.Text;
                connectionInfo.Password = new SecureString(dialog.Password.Text);
                connectionInfo.SerializedConnection = null;
                return true;
            }
        }
    }
}
