/*
 * Wraps a native collection of WFObject items that can be reached by index, by unique ID, or
 * through a native enumerator. The constructor binds four vtable slots in a fixed order, and each
 * public member calls one of them on pInterface, converting failure HRESULTs into exceptions. Item
 * wrappers are built without an extra AddRef, so each one takes over the reference returned by the
 * native call. A zero pointer from the native side becomes null instead of a wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Implements only the non-generic IEnumerable, so foreach over this collection yields items
    /// typed as object.
    /// </summary>
    public class WFObjects : CoClass, System.Collections.IEnumerable
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override VTable VTable { get { return this.vtable; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();
        /// <summary>
        /// The four ReadFunction calls advance one shared cursor by ref, so their order must match
        /// the native slot order exactly. addref works as it does in the item wrappers.
        /// </summary>
        [SecuritySafeCritical()]
        internal WFObjects(IntPtr ptrinterface, Boolean addref)
        {
            this.pInterface = ptrinterface;
            IntPtr ptrvtable = vtable.Initialize(pInterface);
            this.pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref ptrvtable);
            this.pGetItem = vtable.ReadFunction<GetItemDelegate>(ref ptrvtable);
            this.pGetCount = vtable.ReadFunction<GetCountDelegate>(ref ptrvtable);
            this.pItemByUniqueID = vtable.ReadFunction<ItemByUniqueIDDelegate>(ref ptrvtable);
            
            if (addref)
            {
                vtable.pAddRef(pInterface);
            }
        }
        /// <summary>
        /// Returns a raw enumerator interface pointer that GetEnumerator hands to the generic
        /// Enumerator wrapper.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 Get_NewEnumDelegate([In] IntPtr pInterface, out IntPtr pEnum);
        
        /// <summary>
        /// Both item lookups return a raw interface pointer that the calling method wraps itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetItemDelegate([In] IntPtr pInterface, [In] Int32 Index, out IntPtr WFObject);
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetCountDelegate([In] IntPtr pInterface, out Int32 Count);
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 ItemByUniqueIDDelegate([In] IntPtr pInterface, [In] Int32 ID, out IntPtr WFObject);
        
        /// <summary>
        /// Bound once in the constructor from consecutive vtable slots and never reassigned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Get_NewEnumDelegate pGet_NewEnum;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetItemDelegate pGetItem;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetCountDelegate pGetCount;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ItemByUniqueIDDelegate pItemByUniqueID;
        
        /// <summary>
        /// Wraps the native enumerator so that it yields WFObject items. If the native call
        /// succeeds but returns a zero pointer, this method returns null instead of an enumerator.
        /// </summary>
        [SecuritySafeCritical()]
        public System.Collections.IEnumerator GetEnumerator()
        {
            IntPtr pEnum;
            Marshal.ThrowExceptionForHR(pGet_NewEnum.Invoke(pInterface, out pEnum));
            if (pEnum != IntPtr.Zero)
            {
                return new Enumerator<WFObject>(pEnum);
            }
            return null;
        }
        /// <summary>
        /// The index range and base are whatever the native collection accepts; an index it rejects
        /// surfaces as the exception thrown from its HRESULT.
        /// </summary>
        [SecuritySafeCritical()]
        public void GetItem(Int32 Index, out DormeTra.RendaVan.WFObject WFObject)
        {
            IntPtr ptrWFObject;
            Marshal.ThrowExceptionForHR(pGetItem.Invoke(pInterface, Index, out ptrWFObject));
            // addref is false because the native out pointer already holds a reference for the
            // caller.
            WFObject = ptrWFObject == IntPtr.Zero ? null : new DormeTra.RendaVan.WFObject(ptrWFObject, false);
        }
        /// <summary>
        /// Looks up an item by the same ID that WFObject.UniqueID reports, giving null when the
        /// native side returns a zero pointer.
        /// </summary>
        [SecuritySafeCritical()]
        public void ItemByUniqueID(Int32 ID, out DormeTra.RendaVan.WFObject WFObject)
        {
            IntPtr ptrWFObject;
            Marshal.ThrowExceptionForHR(pItemByUniqueID.Invoke(pInterface, ID, out ptrWFObject));
            WFObject = ptrWFObject == IntPtr.Zero ? null : new DormeTra.RendaVan.WFObject(ptrWFObject, false);
        }
        /// <summary>
        /// Queried natively on every read, so the result reflects the collection's current size.
        /// </summary>
        public Int32 Count
        {
            [SecuritySafeCritical()]
            get
            {
                Int32 Count;
                Marshal.ThrowExceptionForHR(pGetCount.Invoke(pInterface, out Count));
                return Count;
            }
        }
    }
}
