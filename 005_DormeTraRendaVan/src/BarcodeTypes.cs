/*
 * Wraps a COM collection of barcode types. Members forward to the IBarcodeTypes interface held in
 * pInterface and turn returned interfaces into managed wrappers through BarcodeTypeMarshaler,
 * EngineWrapper and DocumentWrapper. GetEnumerator lets foreach walk the collection by wrapping
 * the native enumerator. GetItem reads one element by index, and EnableAll or DisableAll act on
 * the whole set in one call. The wrapper lives until Dispose releases its COM reference and nulls
 * the field; after that, every member throws NullReferenceException.
 */
using System;
using System.Collections;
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
    

    

    public class BarcodeTypes : RendaVanClass, IDisposable
    {

        /// <summary>
        /// Null after release, and every member below dereferences it without a check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IBarcodeTypes pInterface;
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
        internal BarcodeTypes(object p)
        {

            strStack = null;
            // A non-null p that lacks IBarcodeTypes throws InvalidCastException here; a null p is
            // stored as null.
            pInterface = (IBarcodeTypes)p;
            CDebugObjects.Debug(this);
        }

        #region Region

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                IBarcodeTypes p = pInterface;
                if (p != null)
                {
                    // Exceptions from the release are swallowed so the field is cleared either
                    // way, which also makes repeated Dispose calls harmless.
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
                // Debug output happens only on this non-disposing path.
                Debug.Write(strStack);
            }
            try
            {
                IBarcodeTypes p = pInterface;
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

        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // C# foreach binds to a public GetEnumerator by pattern, so this method alone makes
            // the class usable in foreach even though the class does not declare IEnumerable. Each
            // call builds a new BarcodeTypeEnumerator around whatever the interface's
            // GetEnumerator returns at that moment.
            BarcodeTypeEnumerator enumerator = new BarcodeTypeEnumerator(pInterface.GetEnumerator());
            GC.KeepAlive(this);
            return enumerator;
        }

        [SecuritySafeCritical]
        public void GetItem([In] int Index, [Out] out BarcodeType BarcodeType)
        {
            // Index goes unchanged to the interface's indexer. Its valid range and starting value
            // are set by the COM side and are not checked here.
            BarcodeType = BarcodeTypeMarshaler.InterfaceToClass(pInterface[Index]);
            GC.KeepAlive(this);
        }

        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                // Queried on every access, so a loop that uses Count as its bound asks the COM
                // object again on each test unless the value is stored first.
                int p = pInterface.Count;
                GC.KeepAlive(this);
                return p;
            }
        }

        [SecuritySafeCritical]
        public void GetEngine([Out] out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetDocument([Out] out Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void EnableAll()
        {
            // Applies to the whole collection in one native call; no per-item loop runs in managed
            // code.
            pInterface.EnableAll();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void DisableAll()
        {
            pInterface.DisableAll();
            GC.KeepAlive(this);
        }

        #region Region1

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The disposing flag only chooses whether strStack is written. The interface is
            // released and the field cleared in both branches.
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
            // Stops the collector from finalizing an object that Dispose(true) has already
            // released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }
}
