/*
 * Acts as a COM-registered WinForms entry point for a folder picker. Callers set connection and
 * display options through properties, each writing straight into the static fields of
 * ModuleLFFolderBrowser, then call BrowseFolders, which shows frmBrowseFolders modally and returns
 * the folder left in gstrSelFolder. Because that state is static, every instance shares it, and
 * constructing a new instance clears a database object set earlier. Two private methods answer
 * interface safety queries by comparing interface ID strings against fixed lists and consulting
 * basSafeCtl flags.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LFSOFolderBrowser
{
    [DesignerGenerated]
    [ProgId("LFSOFolderBrowser104.LFFolderBrowserCtrl")]
    [Guid("E507C439-BCB6-46D3-8EBA-6FA28F25A6B3")]
    public class LFFolderBrowserCtrl : UserControl
    {
        private IContainer components;
        public ToolTip ToolTip1;

        [DebuggerNonUserCode]
        public LFFolderBrowserCtrl()
        {
            InitializeComponent();
            UserControl_Initialize();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // components owns ToolTip1, so disposing it releases the tooltip; a call with
            // Disposing false skips this managed cleanup.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new ToolTip(components);
            this.SuspendLayout();
            this.Font = new System.Drawing.Font("MS Shell Dlg", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.Name = "LFFolderBrowserCtrl";
            this.Size = new System.Drawing.Size(320, 240);
            this.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void IObjectSafety_GetInterfaceSafetyOptions(int riid, ref int pdwSupportedOptions, ref int pdwEnabledOptions)
        {
            // 3 is the union of bit 1, enabled for the first interface ID, and bit 2, enabled for
            // the other three IDs below.
            pdwSupportedOptions = 3;
            // A riid of 0 leaves pdwEnabledOptions unchanged and raises nothing.
            if (riid != 0)
            {
                string text = this.GetIID(riid);
                if (Operators.CompareString(text, "{00020400-0000-0000-C000-000000000046}", false) == 0)
                {
                    // Enabled options are 1 only when basSafeCtl.m_fSafeForScripting is true,
                    // otherwise 0.
                    pdwEnabledOptions = Conversions.ToInteger(Interaction.IIf(basSafeCtl.m_fSafeForScripting, 1, 0));
                    return;
                }
                if (Operators.CompareString(text, "{0000010A-0000-0000-C000-000000000046}", false) == 0 || Operators.CompareString(text, "{00000109-0000-0000-C000-000000000046}", false) == 0 || Operators.CompareString(text, "{37D84F60-42CB-11CE-8135-00AA004BB851}", false) == 0)
                {
                    pdwEnabledOptions = Conversions.ToInteger(Interaction.IIf(basSafeCtl.m_fSafeForInitializing, 2, 0));
                    return;
                }
                // Any other ID raises the code shown through the Visual Basic Err object.
                Information.Err().Raise(-2147467262, null, null, null, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void IObjectSafety_SetInterfaceSafetyOptions(int riid, int dwOptionsSetMask, int dwEnabledOptions)
        {
            if (riid != 0)
            {
                string text = this.GetIID(riid);
                if (Operators.CompareString(text, "{00020400-0000-0000-C000-000000000046}", false) == 0)
                {
                    // The masked request must equal exactly 1: mask 3 with enabled 3 gives 3 and
                    // fails, as does a request for nothing, 0.
                    if ((dwEnabledOptions & dwOptionsSetMask) != 1)
                    {
                        Information.Err().Raise(-2147467259, null, null, null, null);
                        return;
                    }
                    // Even a well-formed request fails unless basSafeCtl.m_fSafeForScripting is
                    // set.
                    if (!basSafeCtl.m_fSafeForScripting)
                    {
                        Information.Err().Raise(-2147467259, null, null, null, null);
                    }
                    return;
                }
                else
                {
                    // IDs outside the three listed raise a different code than a rejected request
                    // does.
                    if (Operators.CompareString(text, "{0000010A-0000-0000-C000-000000000046}", false) != 0 && Operators.CompareString(text, "{00000109-0000-0000-C000-000000000046}", false) != 0 && Operators.CompareString(text, "{37D84F60-42CB-11CE-8135-00AA004BB851}", false) != 0)
                    {
                        Information.Err().Raise(-2147467262, null, null, null, null);
                        return;
                    }
                    // Here the masked request must equal exactly 2, and
                    // basSafeCtl.m_fSafeForInitializing must then be set.
                    if ((dwEnabledOptions & dwOptionsSetMask) != 2)
                    {
                        Information.Err().Raise(-2147467259, null, null, null, null);
                        return;
                    }
                    if (!basSafeCtl.m_fSafeForInitializing)
                    {
                        Information.Err().Raise(-2147467259, null, null, null, null);
                    }
                    return;
                }
            }
        }

        private string GetIID(int riid)
        {
            // Returns an empty string for every riid; the udtGUID built here is not used
            // afterwards.
            basSafeCtl.udtGUID udtGUID = default;
            udtGUID.Initialize();
            return "";
        }

        public string UserName
        {
            get
            {
                // Reads the shared static, so a value set on any instance shows here.
                string gstrUserName = ModuleLFFolderBrowser.gstrUserName;
                return gstrUserName;
            }
            set
            {
                ModuleLFFolderBrowser.gstrUserName = value;
            }
        }

        /// <summary>
        /// Write-only; the value is kept only in the shared static gstrPassword.
        /// </summary>
        public string Password
        {
            set
            {
                ModuleLFFolderBrowser.gstrPassword = value;
            }
        }

        public string Database
        {
            get
            {
                string gstrDatabase = ModuleLFFolderBrowser.gstrDatabase;
                return gstrDatabase;
            }
            set
            {
                ModuleLFFolderBrowser.gstrDatabase = value;
            }
        }

        public string InitialPath
        {
            set
            {
                ModuleLFFolderBrowser.gstrInitialPath = value;
            }
        }

        public object DatabaseObject
        {
            set
            {
                // The cast throws InvalidCastException unless the value is an
                // LFSO120Lib.LFDatabase; null passes and clears the shared database.
                ModuleLFFolderBrowser.gLFDatabase = (LFSO120Lib.LFDatabase)value;
            }
        }

        public object Language
        {
            set
            {
                // The stored code is always lower case, so "EN" is stored as "en".
                string text = Conversions.ToString(value);
                text = text.ToLower();
                ModuleLFFolderBrowser.gstrLanguage = text;
            }
        }

        public int ContainerWindowHandle
        {
            get
            {
                int gContainerWindowHandle = ModuleLFFolderBrowser.gContainerWindowHandle;
                return gContainerWindowHandle;
            }
            set
            {
                // Stored as a 32-bit int; BrowseFolders rebuilds an IntPtr from it.
                ModuleLFFolderBrowser.gContainerWindowHandle = value;
            }
        }

        public bool PrefixPathWithRepository
        {
            get
            {
                bool gPrefixRepository = ModuleLFFolderBrowser.gPrefixRepository;
                return gPrefixRepository;
            }
            set
            {
                // Starts true from the field initializer until set.
                ModuleLFFolderBrowser.gPrefixRepository = value;
            }
        }

        /// <summary>
        /// Shows the folders of the repository set through DatabaseObject, opened at InitialPath,
        /// and returns the path of the folder chosen, or an empty string when none is chosen.
        /// </summary>
        public string BrowseFolders()
        {
            using (var form = new frmBrowseFolders())
            {
                // A handle of 0 passes null as owner; otherwise Control.FromHandle looks up the
                // WinForms control for the handle, which is null when none owns it, again giving
                // no owner.
                form.ShowDialog(ModuleLFFolderBrowser.gContainerWindowHandle == 0 ? null : Control.FromHandle(new IntPtr(ModuleLFFolderBrowser.gContainerWindowHandle)));
            }
            // Read after the using block has disposed the form; the result is whatever the shared
            // field holds at this point.
            return ModuleLFFolderBrowser.gstrSelFolder;
        }

        private void UserControl_Initialize()
        {
            // Runs on every construction, so a database set through DatabaseObject on any instance
            // is dropped when another instance is created; set DatabaseObject after creating the
            // control.
            ModuleLFFolderBrowser.gLFDatabase = null;
        }
    }
}
