/*
 * Edits a ConnectionProfile property through a modal dialog: GetEditStyle reports Modal, so a
 * property grid offers a button that calls EditValue, which shows the dialog through the Windows
 * Forms editor service. An OK result returns the dialog's profile, and any other result returns
 * the original value untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Obnevio.BatchProcessor.UI;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    public class ConnectionProfileTypeEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider == null)
                throw ER.NewArgumentNullException("provider");

            IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (svc == null)
                return base.EditValue(context, provider, value);

            ConnectionProfile profile = value as ConnectionProfile;
            // A null value or one that is not a profile opens the dialog on a new empty profile.
            if (profile == null)
                profile = new ConnectionProfile();

            ConnectionProfileTypeEditorDlg dlg = new ConnectionProfileTypeEditorDlg();
            dlg.Profile = profile;            
            if (svc.ShowDialog(dlg) == System.Windows.Forms.DialogResult.OK)
                return dlg.Profile;

            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
