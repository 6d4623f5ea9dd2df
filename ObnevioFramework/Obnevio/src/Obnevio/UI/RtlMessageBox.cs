using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Obnevio.UI
{
    /// <summary>
    /// Message boxes that read right to left when the owner or the UI culture does.
    /// </summary>
    public static class RtlMessageBox
    {
        /// <summary>
        /// Set while the application shuts down, so validation errors no longer show boxes.
        /// </summary>
        public static bool SuppressValidationErrors { get; set; }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBoxOptions options = 0;
            Control control = owner as Control;
            if ((control != null && control.RightToLeft == RightToLeft.Yes)
                || (control == null && Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft))
            {
                options = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }
            return MessageBox.Show(owner, text, caption ?? string.Empty, buttons, icon, MessageBoxDefaultButton.Button1, options);
        }

        public static DialogResult ShowError(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
