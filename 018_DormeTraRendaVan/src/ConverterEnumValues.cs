/*
 * Wraps a native COM collection of enumeration values so it can be counted, indexed and walked
 * with foreach. The constructor binds three vtable slots to delegates in order. GetEnumerator asks
 * the native side for a new enumerator object on each call and wraps it as
 * Enumerator<ConverterEnumValue>. GetItem converts a managed index into a Variant, fetches one
 * element and wraps it as a ConverterEnumValue. A failing HRESULT becomes an exception before any
 * wrapper is built.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices.ComTypes;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
    using BSTR = String;

    public class ConverterEnumValues : CoClass, IEnumerable
    {
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Get_NewEnumDelegate pGet_NewEnum;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetItemDelegate pGetItem;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetCountDelegate pGetCount;

        #region IUnknown
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override VTable VTable { get { return vtable; } }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();

        [SecuritySafeCritical]
        internal ConverterEnumValues(IntPtr ptrinterface, bool addref)
        {
            pInterface = ptrinterface;
            // The three reads share one offset by reference, so their order must stay the same as
            // the native slot order.
            IntPtr offset = vtable.Initialize(pInterface, false);

            pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref offset);
            pGetItem = vtable.ReadFunction<GetItemDelegate>(ref offset);
            pGetCount = vtable.ReadFunction<GetCountDelegate>(ref offset);

            // addref false means the wrapper takes over a reference the caller already holds.
            if (addref) { vtable.pAddRef(pInterface); }
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 Get_NewEnumDelegate([In]IntPtr pInterface, [Out] out IntPtr pEnum);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetItemDelegate([In]IntPtr pInterface, [In] Variant Index, [Out] out IntPtr Item);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetCountDelegate([In]IntPtr pInterface, [Out] out Int32 Count);


        #region IEnumerable

        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            IntPtr ppEnumVariant;
            Marshal.ThrowExceptionForHR(pGet_NewEnum(pInterface, out ppEnumVariant));
            // Each call produces a separate native enumerator. A zero pointer returned with a
            // success HRESULT yields null instead of an enumerator.
            return ppEnumVariant == IntPtr.Zero ? null : new Enumerator<ConverterEnumValue>(ppEnumVariant);
        }

        #endregion

        #region ConverterEnumValues

        [SecuritySafeCritical]
        public void GetItem([In] Object Index, [Out] out ConverterEnumValue Item)
        {
            // Index may be any object Variant.ToVariant accepts. Which kinds of index the
            // collection honours is decided on the native side, and a rejected one surfaces as an
            // exception from ThrowExceptionForHR.
            Variant varIndex = Variant.ToVariant(Index);
            IntPtr ppITEM;
            Marshal.ThrowExceptionForHR(pGetItem(pInterface, varIndex, out ppITEM));
            // The temporary Variant is only needed for the call, so it is cleared as soon as the
            // native method returns.
            varIndex.Clear();
            // An interface pointer returned through an out parameter already carries a reference
            // under COM rules. The wrapper is therefore built with addref false, so it takes that
            // reference over instead of adding a second one.
            Item = ppITEM == IntPtr.Zero ? null : new ConverterEnumValue(ppITEM, false);
        }
        #endregion

        #region AnycoderProperty

        public Int32 Count
        {
            [SecuritySafeCritical]
            get
            {
                Int32 _Count;
                // The count is asked of the native object on every read and is not cached.
                Marshal.ThrowExceptionForHR(pGetCount(pInterface, out _Count));
                return _Count;
            }
        }
        #endregion

    }
}
