/*
 * Wraps a native ILink COM object in a disposable managed class. Each public member makes one call
 * on pInterface, converts any engine result through EngineWrapper, and then calls
 * GC.KeepAlive(this). The interface reference is the wrapper's only state. Dispose releases that
 * reference and sets it to null, after which any member call throws NullReferenceException.
 * Defining DEBUG at the top keeps the Debug.Write call in ReleaseInterfaceAndTrace compiled into
 * this file.
 */
#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.ExceptionServices;
using System.Security;
namespace DormeTra.RendaVan
{
    // Link Coclass Wrapper Class
    public class Link: RendaVanClass, IDisposable
    {
        /// <summary>
        /// Runtime callable wrapper for the native object; it is null once the wrapper has been
        /// disposed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal ILink pInterface;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface { [SecuritySafeCritical] get { return pInterface; } }
        [SecuritySafeCritical]
        internal Link(object p)
        {
            // ReleaseInterfaceAndTrace writes only when strStack is non-null, and nothing in this
            // class sets it again.
            strStack = null;
            // The cast throws InvalidCastException if p does not implement ILink, so a wrong
            // object fails here rather than at its first use.
            pInterface = (ILink)p;
            CDebugObjects.Debug(this);
        }
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                if (pInterface != null)
                {
                    // Any exception from the release is caught and dropped, so the field is still
                    // cleared below.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception e)
            {
            }
            // Once the field is null, a second Dispose skips the release instead of releasing the
            // same reference again.
            pInterface = null;
        }
        [SecuritySafeCritical]
        private void ReleaseInterfaceAndTrace()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                if (pInterface != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception e)
            {
            }
            pInterface = null;
        }
        public string Name { [SecuritySafeCritical] get { string ReturnValue = pInterface.Name;
                // Keeps the wrapper reachable until the native read has returned, so the garbage
                // collector cannot reclaim it during the call.
                GC.KeepAlive(this); return ReturnValue; } }
        public string IID { [SecuritySafeCritical] get { string ReturnValue = pInterface.IID;
                GC.KeepAlive(this); return ReturnValue; } }
        public int Capa { [SecuritySafeCritical] get { int ReturnValue = pInterface.Capa;
                GC.KeepAlive(this); return ReturnValue; } }
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public IStream Image([In, MarshalAs(UnmanagedType.U1)]bool Large)
        {
            // The stream is returned as the raw COM IStream without a wrapper, so disposing this
            // Link does not release it.
            IStream ReturnValue = pInterface.Image(Large); GC.KeepAlive(this); return ReturnValue;
        }
        public string Description { [SecuritySafeCritical] get { string ReturnValue = pInterface.Description; GC.KeepAlive(this); return ReturnValue; } }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // With disposing true the release happens quietly. The false branch first writes
                // strStack to debug output.
                ReleaseInterface();
            }
            else
            {
                ReleaseInterfaceAndTrace();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
