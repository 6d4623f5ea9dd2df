/*
 * Declares one password change taking the user name and both passwords as SecureString.
 */
using System.Security;

namespace Obnevio.BatchProcessor.ComponentModel
{
    internal interface IChangePassword
    {
        void ChangePassword(string user, SecureString oldPassword, SecureString newPassword);
    }
}
