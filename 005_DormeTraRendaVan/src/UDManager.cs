/*
 * Wraps a COM UD manager that creates, opens, saves, closes, imports and exports UD data and
 * exposes its sections. Each member forwards one call to the IUDManager interface in pInterface.
 * The wrapper enforces no call order, so any rule about, for example, opening before saving is
 * applied by the COM object. Document arguments are unwrapped through DocumentUnwrapper, and
 * sections come back wrapped through UDSectionsMarshaler. Dispose releases the COM reference and
 * nulls the field, after which every member throws NullReferenceException.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.CustomMarshalers;
using System.Security;
namespace DormeTra.RendaVan
{
    public class UDManager : RendaVanClass, IDisposable
    {

        /// <summary>
        /// The manager's COM interface, or null after release.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IUDManager pInterface;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface
        {

            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }


        [SecuritySafeCritical]
        internal UDManager(object p)
        {

            strStack = null;
            // A non-null p that does not implement IUDManager throws InvalidCastException; null is
            // stored unchanged.
            pInterface = (IUDManager)p;
            CDebugObjects.Debug(this);
        }

        #region Region

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // Exceptions from releasing the runtime callable wrapper are ignored so that the field
            // below is still cleared.
            try
            {
                IUDManager p = pInterface;
                if (p != null)
                {
                    Marshal.ReleaseComObject(p);
                }
            }
            catch (Exception ex)
            {
            }
            pInterface = null;
        }

        #endregion

        #region Region0

        [SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize()
        {
            if (strStack != null)
            {
                // Only the non-disposing path writes strStack.
                Debug.Write(strStack);
            }
            try
            {
                IUDManager p = pInterface;
                if (p != null)
                {
                    Marshal.ReleaseComObject(p);
                }
            }
            catch (Exception ex)
            {
            }
            pInterface = null;
        }

        #endregion

        [SecuritySafeCritical]
        public void GetUDSections([Out] out UDSections Sections)
        {
            // The sections interface is wrapped by UDSectionsMarshaler and returned through the
            // out parameter.
            Sections = UDSectionsMarshaler.InterfaceToClass(pInterface.UDSections);
            GC.KeepAlive(this);
        }

        public bool IsDirty
        {
            [return: MarshalAs(UnmanagedType.U1)]
            [SecuritySafeCritical]
            get
            {
                // Read live from the COM object; the wrapper keeps no record of edits itself.
                bool p = pInterface.IsDirty;
                GC.KeepAlive(this);
                return p;
            }
        }

        public string Name
        {
            [SecuritySafeCritical]
            get
            {
                string p = pInterface.Name;
                GC.KeepAlive(this);
                return p;
            }
        }

        public bool Embedded
        {
            [return: MarshalAs(UnmanagedType.U1)]
            [SecuritySafeCritical]
            get
            {
                // Comes straight from the interface with no conversion beyond the bool marshaling.
                bool p = pInterface.Embedded;
                GC.KeepAlive(this);
                return p;
            }
        }

        [SecuritySafeCritical]
        public void GetEngine([Out] out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Save()
        {
            pInterface.Save();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void SaveAs([In] string UDName, [In] [Optional] Document Document)
        {
            // Document is optional, and an omitted argument reaches
            // DocumentUnwrapper.ClassToInterface as null. The unwrapper decides what is passed to
            // the native SaveAs.
            pInterface.SaveAs(UDName, DocumentUnwrapper.ClassToInterface(Document));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Close()
        {
            // Closing here does not release the interface; the wrapper remains usable and still
            // needs Dispose.
            pInterface.Close();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Create()
        {
            pInterface.Create();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Open([In] string UDName, [Optional, In] Document Document)
        {
            // As with SaveAs, the optional Document is unwrapped before the call, and UDName goes
            // through unchanged.
            pInterface.Open(UDName, DocumentUnwrapper.ClassToInterface(Document));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Export([In] string UDName, [In] UDSAVESTYLE Style)
        {
            // Style is forwarded as given; no check is made that it is a defined UDSAVESTYLE
            // value.
            pInterface.Export(UDName, Style);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Import([In] string UDName, [In] [MarshalAs(UnmanagedType.U1)] bool KeepSections, [DefaultParameterValue("0"), Optional, In] string Section)
        {
            // When Section is omitted, the string "0" is passed, not null. KeepSections is
            // forwarded as-is.
            pInterface.Import(UDName, KeepSections, Section);
            GC.KeepAlive(this);
        }

        #region Region1

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The flag only decides whether strStack is written. The release and the null
            // assignment happen on both paths.
            if (disposing)
            {
                ReleaseInterface();
                return;
            }
            ReleaseInterfaceOnFinalize();
        }

        #endregion


        #region Region2

        public void Dispose()
        {
            Dispose(true);
            // Skips finalization because the interface has already been released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }
}
