/*
 * Wraps a single COM UD item and exposes its Value string and Attribute flag as read-only
 * properties. Each property forwards one call to the IUDItem interface stored by the internal
 * constructor. Dispose releases that interface and sets the field to null, after which both
 * properties throw NullReferenceException.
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
    public class UDItem : RendaVanClass, IDisposable
    {

        /// <summary>
        /// Holds the item's COM interface, or null once released.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IUDItem pInterface;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface
        {

            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }


        [SecuritySafeCritical]
        internal UDItem(object p)
        {

            strStack = null;
            // A non-null object lacking IUDItem causes InvalidCastException; null is kept as null.
            pInterface = (IUDItem)p;
            CDebugObjects.Debug(this);
        }

        #region Region

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // Any exception from releasing the COM reference is ignored so the field is always
            // cleared, and a repeated Dispose sees null and skips the release.
            try
            {
                IUDItem p = pInterface;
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
                // strStack is written only on this path, before the release.
                Debug.Write(strStack);
            }
            try
            {
                IUDItem p = pInterface;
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

        public string Value
        {
            [SecuritySafeCritical]
            get
            {
                // Read from the COM object on each access; the wrapper keeps no copy.
                string p = pInterface.Value;
                GC.KeepAlive(this);
                return p;
            }
        }

        public ITEMATTRIBUTE Attribute
        {
            [SecuritySafeCritical]
            get
            {
                // The attribute flag comes straight from the interface, with no mapping or
                // validation here.
                ITEMATTRIBUTE p = pInterface.Attribute;
                GC.KeepAlive(this);
                return p;
            }
        }

        #region Region1

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // True takes the quiet release path; false also writes strStack. pInterface ends null
            // either way.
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
            // Skips finalization once the interface has already been released by Dispose(true).
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }
}
