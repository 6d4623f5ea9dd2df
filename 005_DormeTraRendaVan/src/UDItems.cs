/*
 * Wraps a COM collection of UD items and lets callers read, add and remove entries. Members
 * forward to the IUDItems interface in pInterface. Returned item interfaces become UDItem wrappers
 * through UDItemToClassMarshaler, and incoming item objects pass through
 * UDItemToInterfaceMarshaler before reaching the interface. GetEnumerator makes the collection
 * usable with foreach. Dispose releases the COM reference and nulls the field, so every later call
 * throws NullReferenceException.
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
    

    

    public class UDItems : RendaVanClass, IDisposable
    {

        /// <summary>
        /// The collection's COM interface. It is dereferenced without a null check by every member
        /// below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IUDItems pInterface;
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
        internal UDItems(object p)
        {

            strStack = null;
            // Rejects any non-null object that does not implement IUDItems with
            // InvalidCastException.
            pInterface = (IUDItems)p;
            CDebugObjects.Debug(this);
        }

        #region Region

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // Release failures are swallowed so pInterface is still reset, which keeps a second
            // Dispose harmless.
            try
            {
                IUDItems p = pInterface;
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
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IUDItems p = pInterface;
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
            // Public GetEnumerator is all foreach needs in C#. Each call wraps the native
            // enumerator returned at that moment in a new UDItemEnumerator.
            UDItemEnumerator enumerator = new UDItemEnumerator(pInterface.GetEnumerator());
            GC.KeepAlive(this);
            return enumerator;
        }

        [SecuritySafeCritical]
        public void GetItem([In] int Index, [Out] out UDItem Item)
        {
            // Index is handed to the interface's indexer unchanged. Its bounds and base come from
            // the COM side and are not checked here.
            Item = UDItemToClassMarshaler.InterfaceToClass(pInterface[Index]);
            GC.KeepAlive(this);
        }

        public int Count
        {
            [SecuritySafeCritical]
            get
            {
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

        public int NewIndex
        {
            [SecuritySafeCritical]
            get
            {
                // Read live from the interface on each access; the wrapper does not update or
                // cache it when Add is called.
                int p = pInterface.NewIndex;
                GC.KeepAlive(this);
                return p;
            }
        }

        [SecuritySafeCritical]
        public void Add([In] string Item, [In] ITEMATTRIBUTE Flag, [Out] out UDItem UDItem)
        {
            // The item string and flag go to the native Add, and the item interface it returns is
            // wrapped as a UDItem for the out parameter.
            UDItem = UDItemToClassMarshaler.InterfaceToClass(pInterface.Add(Item, Flag));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Remove([In] object Item, [DefaultParameterValue((ITEMATTRIBUTE)0), Optional, In] ITEMATTRIBUTE Attribute)
        {
            // Item may be any object and is converted by UDItemToInterfaceMarshaler.ObjectToObject
            // before the call. When the caller omits Attribute, it defaults to the zero value of
            // ITEMATTRIBUTE.
            pInterface.Remove(UDItemToInterfaceMarshaler.ObjectToObject(Item), Attribute);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void RemoveAll()
        {
            // Clears the collection in a single native call.
            pInterface.RemoveAll();
            GC.KeepAlive(this);
        }

        #region Region1

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the interface and null the field; only the false branch writes
            // strStack.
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
            // Tells the collector not to finalize an object whose interface Dispose(true) has
            // already released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }
}
