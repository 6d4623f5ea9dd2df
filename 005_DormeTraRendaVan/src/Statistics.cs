/*
 * Exposes a read-only set of counters and timings from a COM statistics object. Each integer
 * property makes one call on the IStatistics interface held in pInterface and returns the value
 * unchanged. GetEngine and GetDocument convert related interfaces into managed wrappers. Nothing
 * is computed or stored in the wrapper itself, so every reading reflects the COM object at the
 * moment of the call. Dispose releases the COM reference and nulls the field, after which every
 * property throws NullReferenceException.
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
    public class Statistics : RendaVanClass, IDisposable
    {

        /// <summary>
        /// Holds the COM statistics interface. The release methods set it to null, and no member
        /// checks it before use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IStatistics pInterface;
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
        internal Statistics(object p)
        {

            strStack = null;
            // The cast accepts null and rejects any other object that does not implement
            // IStatistics with InvalidCastException.
            pInterface = (IStatistics)p;
            CDebugObjects.Debug(this);
        }

        #region Region

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // Releasing the runtime callable wrapper drops this object's hold on the native
            // statistics. A failure is ignored so the field is still reset.
            try
            {
                IStatistics p = pInterface;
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
            // strStack comes from RendaVanClass and is only written on the non-disposing path.
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IStatistics p = pInterface;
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

        public int CharNum
        {
            [SecuritySafeCritical]
            get
            {
                // Each counter is fetched from the interface on every read and nothing is
                // snapshotted here. A set of properties read one after another is therefore not
                // guaranteed to describe a single instant.
                int p = pInterface.CharNum;
                // Keeps the wrapper reachable until the COM call completes; otherwise it could be
                // collected while its interface is still in use.
                GC.KeepAlive(this);
                return p;
            }
        }

        public int WordNum
        {
            [SecuritySafeCritical]
            get
            {
                int p = pInterface.WordNum;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int RejectedCharNum
        {
            [SecuritySafeCritical]
            get
            {
                int p = pInterface.RejectedCharNum;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int SuspectWordNum
        {
            [SecuritySafeCritical]
            get
            {
                int p = pInterface.SuspectWordNum;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int ZoneNum
        {
            [SecuritySafeCritical]
            get
            {
                // Returned as the raw integer the interface gives; no range or sign check is made.
                int p = pInterface.ZoneNum;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int TableNum
        {
            [SecuritySafeCritical]
            get
            {
                int p = pInterface.TableNum;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int GraphicsNum
        {
            [SecuritySafeCritical]
            get
            {
                int p = pInterface.GraphicsNum;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int RecognitionTime
        {
            [SecuritySafeCritical]
            get
            {
                // Timing values are passed through as plain ints. The unit is whatever the COM
                // object reports, and no conversion takes place.
                int p = pInterface.RecognitionTime;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int ImageLoadTime
        {
            [SecuritySafeCritical]
            get
            {
                int p = pInterface.ImageLoadTime;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int FullRecognitionTime
        {
            [SecuritySafeCritical]
            get
            {
                // No relation between this total and the separate stage times is computed or
                // enforced here; each is read independently.
                int p = pInterface.FullRecognitionTime;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int PreprocTime
        {
            [SecuritySafeCritical]
            get
            {
                int p = pInterface.PreprocTime;
                GC.KeepAlive(this);
                return p;
            }
        }

        public int DecompTime
        {
            [SecuritySafeCritical]
            get
            {
                int p = pInterface.DecompTime;
                GC.KeepAlive(this);
                return p;
            }
        }

        [SecuritySafeCritical]
        public void GetEngine([Out] out Engine Engine)
        {
            // The Engine wrapper is produced by EngineWrapper.InterfaceToClass from the
            // interface's Engine property.
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetDocument([Out] out Document Document)
        {
            // The Document wrapper is produced the same way through DocumentWrapper.
            Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
            GC.KeepAlive(this);
        }

        #region Region1

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Explicit disposal releases without debug output; the false branch writes strStack
            // first. Both leave pInterface null.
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
            // Placed after the release so finalization is skipped for an object that is already
            // cleaned up.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }
}
