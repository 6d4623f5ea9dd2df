/*
 * Wraps one COM barcode-type object in a disposable managed class. The internal constructor casts
 * and stores the interface, and each property or Get method forwards one call to it. Dispose gives
 * up the COM reference. Every forwarding member reads pInterface afresh, so once Dispose has set
 * it to null, any further call throws NullReferenceException. Dispose(true) goes through
 * ReleaseInterface, while Dispose(false) goes through ReleaseInterfaceOnFinalize, which also
 * writes strStack to debug output when it is set.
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
    public class BarcodeType : RendaVanClass, IDisposable
    {

        /// <summary>
        /// The only link to the native object. It is null after release, and also null from the
        /// start if the constructor was given null, because a reference cast lets null through.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IBarcodeType pInterface;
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
        internal BarcodeType(object p)
        {

            strStack = null;
            // Throws InvalidCastException when p is a non-null object that does not implement
            // IBarcodeType.
            pInterface = (IBarcodeType)p;
            CDebugObjects.Debug(this);
        }

        #region Region

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // Marshal.ReleaseComObject lowers the runtime callable wrapper's reference count. Any
            // exception from it is caught and ignored, so the field below is still cleared and a
            // second Dispose finds null and does nothing.
            try
            {
                IBarcodeType p = pInterface;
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
            // Only this path writes strStack; the disposing path leaves it alone.
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IBarcodeType p = pInterface;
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

        public BAR_TYPE ID
        {
            [SecuritySafeCritical]
            get
            {
                BAR_TYPE p = pInterface.ID;
                // Keeps this wrapper reachable until the COM call has returned. Without it, the
                // object could become collectable as soon as pInterface has been read, and cleanup
                // on collection could release the interface mid-call.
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

        public bool Enabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            [SecuritySafeCritical]
            get
            {
                bool p = pInterface.Enabled;
                GC.KeepAlive(this);
                return p;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Writes straight through to the COM object. The getter above reads the value back
                // from there, and nothing is cached in the wrapper.
                pInterface.Enabled = value;
                GC.KeepAlive(this);
            }
        }

        [SecuritySafeCritical]
        public void GetEngine([Out] out Engine Engine)
        {
            // The result comes from EngineWrapper.InterfaceToClass applied to the interface's
            // Engine property and is handed back through the out parameter.
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetDocument([Out] out Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
            GC.KeepAlive(this);
        }

        #region Region1

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // True releases quietly; false also emits strStack before releasing. Both paths end
            // with pInterface set to null.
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
            // Runs after the release, so the collector skips finalization of an object whose
            // interface is already gone.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }
}
