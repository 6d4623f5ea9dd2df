/*
 * Exposes a native IRemovedLine object as read-only managed properties: four coordinates, a width
 * and a vertical flag. Each property is read fresh from the native object on every access, and
 * nothing is cached. The wrapper holds the single pInterface reference. Dispose releases it once
 * and sets it to null, so property reads after disposal throw NullReferenceException.
 */
#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
namespace DormeTra.RendaVan
{
    // RemovedLine Coclass Wrapper Class
    public class RemovedLine: RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IRemovedLine pInterface;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface { [SecuritySafeCritical] get { return pInterface; } }
        [SecuritySafeCritical]
        internal RemovedLine(object p)
        {
            strStack = null;
            pInterface = (IRemovedLine)p;
            // CDebugObjects.Debug receives the wrapper only after pInterface has been assigned.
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
                // This is reached only through Dispose(false). The explicit Dispose passes true
                // and skips it.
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
        /// <summary>
        /// Each getter copies the native value into a local before GC.KeepAlive, so the wrapper
        /// stays reachable for the whole native read.
        /// </summary>
        public int StartX { [SecuritySafeCritical] get { int ReturnValue = pInterface.StartX;
                GC.KeepAlive(this); return ReturnValue; } }
        public int StartY { [SecuritySafeCritical] get { int ReturnValue = pInterface.StartY;
                GC.KeepAlive(this); return ReturnValue; } }
        public int EndX { [SecuritySafeCritical] get { int ReturnValue = pInterface.EndX;
                GC.KeepAlive(this); return ReturnValue; } }
        public int EndY { [SecuritySafeCritical] get { int ReturnValue = pInterface.EndY;
                GC.KeepAlive(this); return ReturnValue; } }
        public int Width { [SecuritySafeCritical] get { int ReturnValue = pInterface.Width;
                GC.KeepAlive(this); return ReturnValue; } }
        /// <summary>
        /// Vertical is a plain pass-through; the wrapper derives nothing from the coordinates.
        /// </summary>
        public bool Vertical { [return: MarshalAs(UnmanagedType.U1)]
            [SecuritySafeCritical]
            get { bool ReturnValue = pInterface.Vertical; GC.KeepAlive(this); return ReturnValue; } }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseInterface();
            }
            else
            {
                // The trace goes to Debug output, which stays compiled because DEBUG is defined at
                // the top of this file.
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
