/*
 * Wraps a native collection of OCR zones, held as the COM interface IOCRZones, and returns its
 * members as managed OCRZone objects. GetItem (by index) and ItemByUniqueID (by ID) pass the
 * native result through OCRZoneConverter. GetEnumerator wraps the native enumerator in
 * OCRZoneEnumerator. Each member calls GC.KeepAlive(this) after its native call. Dispose releases
 * the COM reference once, discards release errors and clears pInterface, so any later member call
 * throws NullReferenceException.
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
    public class OCRZones : RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IOCRZones pInterface;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when p does not implement IOCRZones. strStack
        /// starts as null.
        /// </summary>
        [SecuritySafeCritical]
        internal OCRZones(object p)
        {
            strStack = null;
            pInterface = (IOCRZones)p;
            CDebugObjects.Debug(this);
        }

        /// <summary>
        /// The field is cleared even if Marshal.ReleaseComObject throws. A second call finds null
        /// and does nothing.
        /// </summary>
        [SecuritySafeCritical]
        void ReleaseInterface()
        {
            try
            {
                IOCRZones iOCRZones = pInterface;
                if (iOCRZones != null)
                {
                    Marshal.ReleaseComObject(iOCRZones);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// This is the Dispose(false) path. It writes strStack to the debug output first when it
        /// has been set.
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
                IOCRZones iOCRZones = pInterface;
                if (iOCRZones != null)
                {
                    Marshal.ReleaseComObject(iOCRZones);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// Having this public GetEnumerator lets foreach run directly over the collection, with
        /// each Current typed as object.
        /// </summary>
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            OCRZoneEnumerator result = new OCRZoneEnumerator(pInterface.GetEnumerator());
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Index reaches the native indexer unchanged, so the valid range and the handling of bad
        /// indexes are decided there.
        /// </summary>
        [SecuritySafeCritical]
        public void GetItem(int Index, out OCRZone OCRZone)
        {
            OCRZone = OCRZoneConverter.InterfaceToClass(pInterface[Index]);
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
        /// ID is forwarded unchanged, and the result is converted in the same way as in GetItem.
        /// </summary>
        [SecuritySafeCritical]
        public void ItemByUniqueID([In] int ID, out OCRZone OCRZone)
        {
            OCRZone = OCRZoneConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// true comes from the public Dispose. false also writes strStack. pInterface ends up null
        /// either way.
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
            // Prevents finalization from releasing the interface a second time.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
