/*
 * Presents a native IRemovedLines collection to managed code. Count is forwarded, GetItem wraps
 * each element through RemovedLineFactory, and GetEnumerator returns a RemovedLineEnumerator built
 * from the native enumerator. Disposing this collection releases only its own pInterface, not
 * elements already handed out.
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
    // RemovedLines Coclass Wrapper Class
    public class RemovedLines: RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IRemovedLines pInterface;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface { [SecuritySafeCritical] get { return pInterface; } }
        [SecuritySafeCritical]
        internal RemovedLines(object p)
        {
            strStack = null;
            pInterface = (IRemovedLines)p;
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
            // The field is set to null even after a failed release, so a later Dispose does not
            // try the release again.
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
            // Each call requests the enumerator from the native collection again and wraps it in a
            // new RemovedLineEnumerator, so two loops do not share a managed enumerator.
            RemovedLineEnumerator ReturnValue = new RemovedLineEnumerator(pInterface.GetEnumerator()); GC.KeepAlive(this); return ReturnValue;
        }
        [SecuritySafeCritical]
        public void GetItem(int Index, out RemovedLine RemovedLine)
        {
            // The element comes back through an out parameter, and this collection keeps no
            // reference to it.
            RemovedLine = RemovedLineFactory.InterfaceToClass(pInterface[Index]); GC.KeepAlive(this);
        }
        public int Count { [SecuritySafeCritical]
            get { int ReturnValue = pInterface.Count; GC.KeepAlive(this); return ReturnValue; } }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseInterface();
            }
            else
            {
                ReleaseInterfaceAndTrace();
            }
        }
        /// <summary>
        /// Public entry point. It releases at once with disposing true, so no debug trace is
        /// written.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
