/*
 * Wraps one native background zone, held as the COM interface pInterface, and exposes its data to
 * managed callers. Each getter and method forwards to pInterface and then calls
 * GC.KeepAlive(this), which keeps the wrapper reachable until the native call has returned. Equals
 * and GetHashCode compare zones by their UniqueID, not by wrapper instance. Dispose releases the
 * COM reference and sets pInterface to null. After that, any member that reads through pInterface
 * throws NullReferenceException.
 */
using System;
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
    public class BackgroundZone : RendaVanClass, IDisposable
    {
        /// <summary>
        /// Every member forwards through this interface. Both release paths set it to null, and a
        /// second release then finds null and does nothing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IBackgroundZone pInterface;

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
        /// The cast throws InvalidCastException when p does not implement IBackgroundZone. strStack
        /// starts as null, so the finalize path writes nothing unless something assigns it later.
        /// </summary>
        [SecuritySafeCritical]
        internal BackgroundZone(object p)
        {
            strStack = null;
            pInterface = (IBackgroundZone)p;
            CDebugObjects.Debug(this);
        }

        /// <summary>
        /// Marshal.ReleaseComObject lowers the runtime's reference count on the native object. Any
        /// exception from that call is discarded, so pInterface is still cleared afterwards.
        /// </summary>
        [SecuritySafeCritical]
        void ReleaseInterface()
        {
            try
            {
                IBackgroundZone iBackgroundZone = pInterface;
                if (iBackgroundZone != null)
                {
                    Marshal.ReleaseComObject(iBackgroundZone);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// Used when Dispose receives false. It does the same release as ReleaseInterface, but
        /// first writes strStack to the debug output if strStack has been set.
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
                IBackgroundZone iBackgroundZone = pInterface;
                if (iBackgroundZone != null)
                {
                    Marshal.ReleaseComObject(iBackgroundZone);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            // The wrapper must stay reachable while pInterface.Document runs. If it did not, a
            // finalization could call Dispose(false) and release the RCW in the middle of the
            // call.
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void GetDocument(out Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
            GC.KeepAlive(this);
        }
        public ZONETYPE Type
        {
            [SecuritySafeCritical]
            get
            {
                ZONETYPE result = pInterface.Type;
                GC.KeepAlive(this);
                return result;
            }
        }
        public IPRORECT BoundingRect
        {
            [SecuritySafeCritical]
            get
            {
                IPRORECT result = pInterface.BoundingRect;
                GC.KeepAlive(this);
                return result;
            }
        }
        public int RectCount
        {
            [SecuritySafeCritical]
            get
            {
                int result = pInterface.RectCount;
                GC.KeepAlive(this);
                return result;
            }
        }
        public int PointCount
        {
            [SecuritySafeCritical]
            get
            {
                int result = pInterface.PointCount;
                GC.KeepAlive(this);
                return result;
            }
        }
        [SecuritySafeCritical]
        public IPRORECT Rect([In] int Index)
        {
            IPRORECT result = pInterface.Rect(Index);
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        public IPROPOINT Point([In] int Index)
        {
            IPROPOINT result = pInterface.Point(Index);
            GC.KeepAlive(this);
            return result;
        }
        public int UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                int result = pInterface.UniqueID;
                GC.KeepAlive(this);
                return result;
            }
        }
        /// <summary>
        /// Two wrappers are equal when both report the same UniqueID, even if they hold different
        /// RCWs. For example, two wrappers whose zones both return 7 compare equal, while null or
        /// any object that is not a BackgroundZone gives false. The (object) cast makes the null
        /// test a plain reference check. Each side queries its native object, so comparing a
        /// disposed wrapper throws.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            BackgroundZone backgroundZone = obj as BackgroundZone;
            return (object)backgroundZone != null && backgroundZone.UniqueID == UniqueID;
        }
        /// <summary>
        /// Returns UniqueID unchanged, which matches Equals: the zones with ID 7 above both hash to
        /// 7.
        /// </summary>
        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            return UniqueID;
        }

        /// <summary>
        /// The public Dispose passes true. The false branch also writes strStack before releasing.
        /// Both branches leave pInterface null.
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
            // Called after the release so that the runtime does not finalize this wrapper and
            // release the interface a second time.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
