/*
 * Wraps a native ILinks collection. Count and the indexer are forwarded directly, while elements
 * come back as Link wrappers through LinkFactory and enumeration comes back as a LinkEnumerator
 * around the native enumerator. The class holds only pInterface, which Dispose releases through
 * Marshal.ReleaseComObject and then sets to null. Elements already handed out are not released by
 * it.
 */
#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
namespace DormeTra.RendaVan
{
    // Links Coclass Wrapper Class
    public class Links: RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal ILinks pInterface;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface { [SecuritySafeCritical] get { return pInterface; } }
        [SecuritySafeCritical]
        internal Links(object p)
        {
            strStack = null;
            // The cast throws InvalidCastException if p does not implement ILinks.
            pInterface = (ILinks)p;
            CDebugObjects.Debug(this);
        }
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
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
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // Because GetEnumerator is public and returns IEnumerator, foreach works on Links even
            // though the class declares no IEnumerable. The LinkEnumerator is built from the
            // native enumerator, not from this wrapper.
            LinkEnumerator ReturnValue = new LinkEnumerator(pInterface.GetEnumerator()); GC.KeepAlive(this); return ReturnValue;
        }
        [SecuritySafeCritical]
        public void GetItem(int Index, out Link Link)
        {
            // Index is passed to the native indexer unchanged, and this wrapper does no bounds
            // check.
            Link = LinkFactory.InterfaceToClass(pInterface[Index]); GC.KeepAlive(this);
        }
        public int Count { [SecuritySafeCritical]
            get { int ReturnValue = pInterface.Count; GC.KeepAlive(this); return ReturnValue; } }
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine); GC.KeepAlive(this);
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // An explicit Dispose releases quietly. The false path in the else branch also
                // writes strStack to debug output first.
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
            // Tells the runtime not to run a finalizer for this instance after the explicit
            // release.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
