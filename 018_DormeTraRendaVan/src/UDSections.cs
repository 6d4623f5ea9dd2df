/*
 * Wraps a native collection of sections by binding seven table functions in the constructor and
 * exposing lookup, add, remove, count and enumeration over UDSection wrappers. Items are looked up
 * or removed by any object, which is converted to a Variant for the native call and cleared
 * afterwards. Implementing IEnumerable lets callers loop over the sections with foreach, using the
 * native enumerator from the first table entry. Every call throws on a failing HRESULT and turns
 * zero pointers into null results.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Only the non-generic IEnumerable is implemented, so foreach yields items typed as object.
    /// </summary>
    public class UDSections : CoClass, System.Collections.IEnumerable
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
        internal Get_NewEnumDelegate pGet_NewEnum;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int Get_NewEnumDelegate(
            [In] IntPtr pInterface,
            out IntPtr pEnum);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetItemDelegate pGetItem;
        /// <summary>
        /// Item crosses as a Variant, so GetItem and Remove can accept any object that the Variant
        /// conversion handles.
        /// </summary>
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetItemDelegate(
            [In] IntPtr pInterface, 
            [In] Variant Item, 
            out IntPtr Section);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetCountDelegate pGetCount;
        /// <summary>
        /// Count comes back as a 32-bit int, not the 16-bit short used for flags elsewhere.
        /// </summary>
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetCountDelegate(
            [In] IntPtr pInterface,
            out int Count);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetEngineDelegate pGetEngine;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetEngineDelegate(
            [In] IntPtr pInterface, 
            out IntPtr Engine);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal AddDelegate pAdd;
        /// <summary>
        /// The new section's name goes as a BSTR, and the created section comes back as a raw
        /// interface pointer.
        /// </summary>
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int AddDelegate(
            [In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))]
            string NewSection,
            out IntPtr Section);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal RemoveDelegate pRemove;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int RemoveDelegate(
            [In] IntPtr pInterface, 
            [In] Variant Item);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal RemoveAllDelegate pRemoveAll;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int RemoveAllDelegate([In] IntPtr pInterface);

        #endregion

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();

        /// <summary>
        /// Seven slots are read in order: enumerator, item, count, engine, add, remove and
        /// remove-all. Reordering these calls would bind delegates to the wrong native functions.
        /// </summary>
        [SecuritySafeCritical]
        internal UDSections(IntPtr ptrinterface, bool addref)
        {
            pInterface = ptrinterface;
            IntPtr NextSlot = vtable.Initialize(pInterface);
            pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref NextSlot);
            pGetItem = vtable.ReadFunction<GetItemDelegate>(ref NextSlot);
            pGetCount = vtable.ReadFunction<GetCountDelegate>(ref NextSlot);
            pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref NextSlot);
            pAdd = vtable.ReadFunction<AddDelegate>(ref NextSlot);
            pRemove = vtable.ReadFunction<RemoveDelegate>(ref NextSlot);
            pRemoveAll = vtable.ReadFunction<RemoveAllDelegate>(ref NextSlot);
            if (addref)
                vtable.pAddRef(pInterface);
        }

        /// <summary>
        /// Each call asks for a new native enumerator and wraps it in a new
        /// Enumerator&lt;UDSection&gt;. A zero pointer returns null rather than an empty
        /// enumerator.
        /// </summary>
        [SecuritySafeCritical]
        public System.Collections.IEnumerator GetEnumerator()
        {
            IntPtr pUnk;
            Marshal.ThrowExceptionForHR(pGet_NewEnum(pInterface, out pUnk));
            return (pUnk != IntPtr.Zero) ? new Enumerator<UDSection>(pUnk) : null;
        }

        [SecuritySafeCritical]
        public void GetItem(object Item, out UDSection Section)
        {
            // The caller's object is turned into a Variant before the native call. Clear releases
            // it after the call returns and before the result is wrapped.
            Variant ItemVariant = Variant.ToVariant(Item);
            IntPtr pSection;
            Marshal.ThrowExceptionForHR(pGetItem(pInterface, ItemVariant, out pSection));
            ItemVariant.Clear();
            // The wrapper is built with addref false, so it keeps the reference that the out
            // pointer carried.
            Section = (pSection == IntPtr.Zero) ? null : new UDSection(pSection, false);
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            IntPtr pEngine;
            Marshal.ThrowExceptionForHR(pGetEngine(pInterface, out pEngine));
            Engine = (pEngine == IntPtr.Zero) ? null : new Engine(pEngine, false);
        }

        /// <summary>
        /// NewSection is marshaled as a BSTR, and the returned section is wrapped without an extra
        /// AddRef, or becomes null if the pointer is zero.
        /// </summary>
        [SecuritySafeCritical]
        public void Add(string NewSection, out UDSection Section)
        {
            IntPtr pSection;
            Marshal.ThrowExceptionForHR(pAdd(pInterface, NewSection, out pSection));
            Section = (pSection == IntPtr.Zero) ? null : new UDSection(pSection, false);
        }

        [SecuritySafeCritical]
        public void Remove(object Item)
        {
            // The item is converted and passed the same way as in GetItem, then cleared once the
            // native call has returned.
            Variant ItemVariant = ToVariant(Item);
            Marshal.ThrowExceptionForHR(pRemove(pInterface, ItemVariant));
            ItemVariant.Clear();
        }

        /// <summary>
        /// Removes every section in a single native call rather than looping over Remove.
        /// </summary>
        [SecuritySafeCritical]
        public void RemoveAll()
        {
            Marshal.ThrowExceptionForHR(pRemoveAll(pInterface));
        }

        /// <summary>
        /// The count is read from native code each time, so a value taken before an Add or Remove
        /// does not update itself.
        /// </summary>
        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                int lval;
                Marshal.ThrowExceptionForHR(pGetCount(pInterface, out lval));
                return lval;
            }
        }
    }
}
