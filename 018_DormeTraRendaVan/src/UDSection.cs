/*
 * Wraps a native section interface pointer by binding its three table functions in the constructor
 * and exposing them as the Name property plus GetUDItems and GetEngine. Each call passes the
 * stored interface pointer first and throws on a failing HRESULT. Any returned pointer is wrapped
 * in a new managed object, or becomes null when the pointer is zero.
 */
using System.Runtime.InteropServices;
using System;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Like UDManager, it takes pInterface from CoClass and returns its own vtable through the
    /// VTable override.
    /// </summary>
    public class UDSection : CoClass
    {
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal override VTable VTable
        {
            get { return vtable; }
        }

        #region Function Pointer Declarations

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetNameDelegate pGetName;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetNameDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))]
            out string Name);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetUDItemsDelegate pGetUDItems;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetUDItemsDelegate(
            [In] IntPtr pInterface,
            out IntPtr UDItems);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetEngineDelegate pGetEngine;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetEngineDelegate(
            [In] IntPtr pInterface, 
            out IntPtr Engine);

        #endregion

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();

        /// <summary>
        /// The three ReadFunction calls must follow the native table order, because NextSlot moves
        /// forward one entry per call. When addref is true, an extra reference is taken on the
        /// pointer only after binding is done.
        /// </summary>
        [SecuritySafeCritical]
        internal UDSection(IntPtr ptrinterface, bool addref)
        {
            pInterface = ptrinterface;
            IntPtr NextSlot = vtable.Initialize(pInterface);
            pGetName = vtable.ReadFunction<GetNameDelegate>(ref NextSlot);
            pGetUDItems = vtable.ReadFunction<GetUDItemsDelegate>(ref NextSlot);
            pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref NextSlot);
            if (addref)
                vtable.pAddRef(pInterface);
        }

        [SecuritySafeCritical]
        public void GetUDItems(out UDItems UDItems)
        {
            IntPtr pUDItems;
            Marshal.ThrowExceptionForHR(pGetUDItems(pInterface, out pUDItems));
            // Passing false for addref hands the returned reference to the UDItems wrapper, and a
            // zero pointer gives null instead of an exception.
            UDItems = (pUDItems == IntPtr.Zero) ? null : new UDItems(pUDItems, false);
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            IntPtr pEngine;
            Marshal.ThrowExceptionForHR(pGetEngine(pInterface, out pEngine));
            // Follows the same pattern as GetUDItems, producing null for a zero pointer and
            // otherwise an Engine that adopts the returned reference.
            Engine = (pEngine == IntPtr.Zero) ? null : new Engine(pEngine, false);
        }

        /// <summary>
        /// Every read calls into native code and converts the returned BSTR, and nothing is cached
        /// between reads.
        /// </summary>
        public string Name
        {
            [SecuritySafeCritical]
            get
            {
                string name;
                Marshal.ThrowExceptionForHR(pGetName(pInterface, out name));
                return name;
            }
        }
    }
}
