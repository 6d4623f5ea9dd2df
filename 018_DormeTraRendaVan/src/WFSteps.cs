/*
 * Wraps a native collection of WFStep items, reachable by index or through a native enumerator.
 * The constructor binds three vtable slots in order, and each public member calls one of them on
 * pInterface, converting failure HRESULTs into exceptions. Item wrappers are built with addref
 * false, so each one takes over the reference returned by the native out pointer. A zero pointer
 * becomes null.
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
    /// Only the non-generic IEnumerable is implemented, so foreach yields each step typed as
    /// object.
    /// </summary>
    public class WFSteps : CoClass, System.Collections.IEnumerable
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override VTable VTable { get { return this.vtable; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();
        /// <summary>
        /// The three ReadFunction calls share one cursor passed by ref, so their order must match
        /// the native slot order.
        /// </summary>
        [SecuritySafeCritical()]
        internal WFSteps(IntPtr ptrinterface, Boolean addref)
        {
            this.pInterface = ptrinterface;
            IntPtr ptrvtable = vtable.Initialize(pInterface);
            this.pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref ptrvtable);
            this.pGetItem = vtable.ReadFunction<GetItemDelegate>(ref ptrvtable);
            this.pGetCount = vtable.ReadFunction<GetCountDelegate>(ref ptrvtable);
            
            if (addref)
            {
                vtable.pAddRef(pInterface);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 Get_NewEnumDelegate([In] IntPtr pInterface, out IntPtr pEnum);
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetItemDelegate([In] IntPtr pInterface, [In] Int32 Index, out IntPtr WFStep);
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetCountDelegate([In] IntPtr pInterface, out Int32 Count);
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Get_NewEnumDelegate pGet_NewEnum;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetItemDelegate pGetItem;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetCountDelegate pGetCount;
        
        /// <summary>
        /// Returns an Enumerator over WFStep wrappers built on the native enumerator pointer. If
        /// the native call succeeds but gives a zero pointer, this method returns null.
        /// </summary>
        [SecuritySafeCritical()]
        public System.Collections.IEnumerator GetEnumerator()
        {
            IntPtr pEnum;
            Marshal.ThrowExceptionForHR(pGet_NewEnum.Invoke(pInterface, out pEnum));
            if (pEnum != IntPtr.Zero)
            {
                return new Enumerator<WFStep>(pEnum);
            }
            return null;
        }
        /// <summary>
        /// Any index the native collection rejects shows up as the exception thrown from its
        /// HRESULT.
        /// </summary>
        [SecuritySafeCritical()]
        public void GetItem(Int32 Index, out DormeTra.RendaVan.WFStep WFStep)
        {
            IntPtr ptrWFStep;
            Marshal.ThrowExceptionForHR(pGetItem.Invoke(pInterface, Index, out ptrWFStep));
            // No AddRef is taken, because the native out pointer already carries a reference for
            // the caller.
            WFStep = ptrWFStep == IntPtr.Zero ? null : new DormeTra.RendaVan.WFStep(ptrWFStep, false);
        }
        /// <summary>
        /// Read natively on each access, so the count tracks the collection's current contents.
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
