/*
 * Wraps one COM UD section and exposes its name, its item collection and its engine. Each member
 * forwards one call to the IUDSection interface held in pInterface, converting returned interfaces
 * into UDItems or Engine wrappers. Dispose releases the COM reference and sets the field to null,
 * after which every member throws NullReferenceException.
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
    public class UDSection : RendaVanClass, IDisposable
    {

        /// <summary>
        /// The section's COM interface, or null once released.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IUDSection pInterface;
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
        internal UDSection(object p)
        {

            strStack = null;
            // InvalidCastException results when a non-null p lacks IUDSection; null passes
            // through.
            pInterface = (IUDSection)p;
            CDebugObjects.Debug(this);
        }

        #region Region

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // A failing release is ignored so the field is still cleared, and a repeated Dispose
            // then finds null.
            try
            {
                IUDSection p = pInterface;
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
                // strStack output happens only on the non-disposing path.
                Debug.Write(strStack);
            }
            try
            {
                IUDSection p = pInterface;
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

        public string Name
        {
            [SecuritySafeCritical]
            get
            {
                // Read from the interface on every access; nothing is cached.
                string p = pInterface.Name;
                GC.KeepAlive(this);
                return p;
            }
        }

        [SecuritySafeCritical]
        public void GetUDItems([Out] out UDItems UDItems)
        {
            // The items interface is converted by UDItemsMarshaler, and the wrapper comes back
            // through the out parameter.
            UDItems = UDItemsMarshaler.InterfaceToClass(pInterface.UDItems);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetEngine([Out] out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }

        #region Region1

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // True releases without output; false writes strStack first. Both end with pInterface
            // null.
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
            // Prevents finalization of an object that Dispose(true) has already released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }
}
