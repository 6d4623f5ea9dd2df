/*
 * Wraps a native collection of background zones, held as the COM interface pInterface, and returns
 * its members as managed BackgroundZone objects. GetItem (by position) and ItemByUniqueID (by ID)
 * pass what pInterface returns through BackgroundZoneConverter. GetEnumerator wraps the native
 * enumerator in BackgroundZoneEnumerator. Every call ends with GC.KeepAlive(this), so the wrapper
 * outlives each native call. Disposal releases the COM reference, discards any error from the
 * release, and sets pInterface to null.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    public class BackgroundZones : RendaVanClass, IDisposable
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IBackgroundZones pInterface;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when p does not implement IBackgroundZones.
        /// strStack starts as null.
        /// </summary>
        [SecuritySafeCritical]
        internal BackgroundZones(object p)
        {
            strStack = null;
            pInterface = (IBackgroundZones)p;
            CDebugObjects.Debug(this);
        }

        /// <summary>
        /// Exceptions from Marshal.ReleaseComObject are discarded, so pInterface is always cleared.
        /// A repeat call finds null and releases nothing.
        /// </summary>
        [SecuritySafeCritical]
        void ReleaseInterface()
        {
            try
            {
                IBackgroundZones iBackgroundZones = pInterface;
                if (iBackgroundZones != null)
                {
                    Marshal.ReleaseComObject(iBackgroundZones);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// This is the Dispose(false) path. It writes strStack to the debug output when it is set,
        /// then releases the same way as ReleaseInterface.
        /// </summary>
        [SecuritySafeCritical]
        void ReleaseInterfaceOnFinalize()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IBackgroundZones iBackgroundZones = pInterface;
                if (iBackgroundZones != null)
                {
                    Marshal.ReleaseComObject(iBackgroundZones);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// A public parameterless GetEnumerator that returns IEnumerator lets callers use foreach
        /// directly on this collection. Its Current values are typed as object.
        /// </summary>
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            BackgroundZoneEnumerator result = new BackgroundZoneEnumerator(pInterface.GetEnumerator());
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Index goes to the native indexer unchanged, so the valid range and the behaviour for
        /// out-of-range values are decided there.
        /// </summary>
        [SecuritySafeCritical]
        public void GetItem(int Index, out BackgroundZone BackgroundZone)
        {
            BackgroundZone = BackgroundZoneConverter.InterfaceToClass(pInterface[Index]);
            GC.KeepAlive(this);
        }
        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                int result = pInterface.Count;
                GC.KeepAlive(this);
                return result;
            }
        }
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void GetDocument(out Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// ID is forwarded to the native lookup unchanged, and the result is converted the same way
        /// as in GetItem.
        /// </summary>
        [SecuritySafeCritical]
        public void ItemByUniqueID([In] int ID, out BackgroundZone BackgroundZone)
        {
            BackgroundZone = BackgroundZoneConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// true comes from the public Dispose. false takes the path that also writes strStack.
        /// pInterface ends up null either way.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseInterface();
            }
            else
            {
                ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose()
        {
            Dispose(disposing: true);
            // Called after the release so that finalization cannot repeat it.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
