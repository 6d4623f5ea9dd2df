/*
 * Wraps a native COM property object that has names, a type, a category, enabled and visible
 * flags, and a value that can be read and written. The same object also serves as a collection of
 * child properties of its own kind. The constructor binds thirteen vtable slots to delegates in a
 * fixed order and can add a reference. Getters call their delegate with the stored interface
 * pointer and raise an exception on a failing HRESULT, and Value converts through Variant in both
 * directions. GetEnumerator, GetItem and GetEnumValues each wrap a returned interface pointer in a
 * new managed wrapper, or yield null when that pointer is zero.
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
    using LCID = UInt32;
    using BSTR = String;

    public class ConverterProperty : CoClass, IEnumerable
    {
        /// <summary>
        /// The delegate fields are declared in the same order as the vtable slots the constructor
        /// reads them from. Each is called with pInterface as its first argument.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Get_NewEnumDelegate pGet_NewEnum;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetValueDelegate pGetValue;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetValueDelegate pSetValue;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetNameDelegate pGetName;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetFullNameDelegate pGetFullName;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetDisplayNameDelegate pGetDisplayName;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetTypeDelegate pGetType;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetEnumValuesDelegate pGetEnumValues;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetItemDelegate pGetItem;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetCountDelegate pGetCount;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetEnabledDelegate pGetEnabled;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetVisibleDelegate pGetVisible;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetCategoryDelegate pGetCategory;

        #region IUnknown
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override VTable VTable { get { return vtable; } }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();

        /// <summary>
        /// With addref true the wrapper takes its own reference on ptrinterface. GetItem passes
        /// false because the pointer it receives already carries the reference the new wrapper is
        /// meant to own.
        /// </summary>
        [SecuritySafeCritical]
        internal ConverterProperty(IntPtr ptrinterface, bool addref)
        {
            pInterface = ptrinterface;
            // All thirteen ReadFunction calls share this one offset by reference, so the order of
            // the lines below is the native slot order. A new slot has to be read at its exact
            // position, or every later delegate would bind to the wrong native method.
            IntPtr offset = vtable.Initialize(pInterface, false);

            pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref offset);
            pGetValue = vtable.ReadFunction<GetValueDelegate>(ref offset);
            pSetValue = vtable.ReadFunction<SetValueDelegate>(ref offset);
            pGetName = vtable.ReadFunction<GetNameDelegate>(ref offset);
            pGetFullName = vtable.ReadFunction<GetFullNameDelegate>(ref offset);
            pGetDisplayName = vtable.ReadFunction<GetDisplayNameDelegate>(ref offset);
            pGetType = vtable.ReadFunction<GetTypeDelegate>(ref offset);
            pGetEnumValues = vtable.ReadFunction<GetEnumValuesDelegate>(ref offset);
            pGetItem = vtable.ReadFunction<GetItemDelegate>(ref offset);
            pGetCount = vtable.ReadFunction<GetCountDelegate>(ref offset);
            pGetEnabled = vtable.ReadFunction<GetEnabledDelegate>(ref offset);
            pGetVisible = vtable.ReadFunction<GetVisibleDelegate>(ref offset);
            pGetCategory = vtable.ReadFunction<GetCategoryDelegate>(ref offset);

            // The reference is added only after every slot has been read, through the AddRef entry
            // the vtable exposes.
            if (addref) { vtable.pAddRef(pInterface); }
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 Get_NewEnumDelegate([In]IntPtr pInterface, [Out] out IntPtr pEnum);

        /// <summary>
        /// Under COM rules the caller owns a VARIANT returned through an out parameter, which is
        /// why the Value getter clears it after converting it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetValueDelegate([In]IntPtr pInterface, [Out] out Variant Value);

        /// <summary>
        /// The value is passed in by value as an input. The callee does not take ownership of it,
        /// so the setter clears its own copy afterwards.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 SetValueDelegate([In]IntPtr pInterface, [In] Variant value);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetNameDelegate([In]IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string Name);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetFullNameDelegate([In]IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string Name);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetDisplayNameDelegate([In]IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string DisplayName);

        /// <summary>
        /// The native result is written straight into the PROPERTYTYPE enum with no mapping step.
        /// GetCategoryDelegate below does the same for PROPERTYCATEGORY.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetTypeDelegate([In]IntPtr pInterface, [Out] out PROPERTYTYPE Type);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetEnumValuesDelegate([In]IntPtr pInterface, [Out] out IntPtr EnumValues);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetItemDelegate([In]IntPtr pInterface, [In] Variant Index, [Out] out IntPtr Item);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetCountDelegate([In]IntPtr pInterface, [Out] out Int32 Count);

        /// <summary>
        /// Enabled and Visible arrive as 16-bit COM VARIANT_BOOL values and are turned into bool by
        /// their getters.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetEnabledDelegate([In]IntPtr pInterface, [Out] out Int16 Enabled);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetVisibleDelegate([In]IntPtr pInterface, [Out] out Int16 Visible);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetCategoryDelegate([In]IntPtr pInterface, [Out] out PROPERTYCATEGORY Category);


        #region IEnumerable

        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            IntPtr ppEnumVariant;
            Marshal.ThrowExceptionForHR(pGet_NewEnum(pInterface, out ppEnumVariant));
            // The children are enumerated as ConverterProperty objects, and every call creates a
            // new native enumerator. A zero pointer with a success HRESULT returns null, so a
            // caller using foreach gets no enumerator object.
            return ppEnumVariant == IntPtr.Zero ? null : new Enumerator<ConverterProperty>(ppEnumVariant);
        }

        #endregion

        #region ConverterProperty

        [SecuritySafeCritical]
        public void GetEnumValues([Out] out ConverterEnumValues EnumValues)
        {
            IntPtr ppEnumValues;
            Marshal.ThrowExceptionForHR(pGetEnumValues(pInterface, out ppEnumValues));
            // A zero pointer returned without an error yields null rather than an exception, so
            // callers check EnumValues before use. A non-zero pointer is wrapped with addref false
            // to take over the reference the out parameter carries.
            EnumValues = ppEnumValues == IntPtr.Zero ? null : new ConverterEnumValues(ppEnumValues, false);
        }

        [SecuritySafeCritical]
        public void GetItem([In] Object Index, [Out] out ConverterProperty Item)
        {
            // Index can be any object Variant.ToVariant accepts. Whether the native collection
            // takes a position, a name or something else is decided on the native side, and a
            // rejected index surfaces as an exception.
            Variant varIndex = Variant.ToVariant(Index);
            IntPtr ppITEM;
            Marshal.ThrowExceptionForHR(pGetItem(pInterface, varIndex, out ppITEM));
            // The temporary Variant is cleared once the call returns, since the native side does
            // not keep ownership of an input argument.
            varIndex.Clear();
            // addref is false for the same reason as in GetEnumValues: the returned pointer
            // already holds one reference.
            Item = ppITEM == IntPtr.Zero ? null : new ConverterProperty(ppITEM, false);
        }
        #endregion

        #region AnycoderProperty

        public PROPERTYCATEGORY Category
        {
            [SecuritySafeCritical]
            get
            {
                PROPERTYCATEGORY _Category;
                // A C# enum can hold numbers that have no named member, so whatever value the
                // native side writes is passed through unchanged. The Type getter behaves the same
                // way.
                Marshal.ThrowExceptionForHR(pGetCategory(pInterface, out _Category));
                return _Category;
            }
        }

        public Int32 Count
        {
            [SecuritySafeCritical]
            get
            {
                Int32 _Count;
                // The number of child items is read from the native object each time and is not
                // cached.
                Marshal.ThrowExceptionForHR(pGetCount(pInterface, out _Count));
                return _Count;
            }
        }

        public BSTR DisplayName
        {
            [SecuritySafeCritical]
            get
            {
                BSTR _DisplayName;
                Marshal.ThrowExceptionForHR(pGetDisplayName(pInterface, out _DisplayName));
                return _DisplayName;
            }
        }

        public bool Enabled
        {
            [SecuritySafeCritical]
            get
            {
                Int16 _Enabled;
                Marshal.ThrowExceptionForHR(pGetEnabled(pInterface, out _Enabled));
                // Only -1, the COM VARIANT_BOOL true, maps to true. For example, 0 gives false and
                // 1 also gives false.
                return _Enabled == -1;
            }
        }

        public BSTR FullName
        {
            [SecuritySafeCritical]
            get
            {
                BSTR _FullName;
                // FullName and Name come from separate native methods, each returned through the
                // NativeBstrMarshaler custom marshaler.
                Marshal.ThrowExceptionForHR(pGetFullName(pInterface, out _FullName));
                return _FullName;
            }
        }

        public BSTR Name
        {
            [SecuritySafeCritical]
            get
            {
                BSTR _Name;
                Marshal.ThrowExceptionForHR(pGetName(pInterface, out _Name));
                return _Name;
            }
        }

        public PROPERTYTYPE Type
        {
            [SecuritySafeCritical]
            get
            {
                PROPERTYTYPE _Type;
                Marshal.ThrowExceptionForHR(pGetType(pInterface, out _Type));
                return _Type;
            }
        }

        public Object Value
        {
            [SecuritySafeCritical]
            get
            {
                Variant _Value;
                Marshal.ThrowExceptionForHR(pGetValue(pInterface, out _Value));
                // The conversion to a managed object must come before Clear, because clearing the
                // Variant discards the data that conversion reads.
                object value = _Value.ToObject();
                _Value.Clear();
                return value;
            }
            [SecuritySafeCritical]
            set
            {
                // The managed value is turned into a temporary Variant and handed to the native
                // setter. A value the native side refuses comes back as a failing HRESULT and is
                // thrown as an exception.
                Variant varValue = Variant.ToVariant(value);
                Marshal.ThrowExceptionForHR(pSetValue(pInterface, varValue));
                // The temporary is cleared after the native call, since ownership of an input
                // argument stays with the caller.
                varValue.Clear();
            }
        }

        public bool Visible
        {
            [SecuritySafeCritical]
            get
            {
                Int16 _Visible;
                Marshal.ThrowExceptionForHR(pGetVisible(pInterface, out _Visible));
                // Visible follows the same rule as Enabled: only -1 counts as true.
                return _Visible == -1;
            }
        }
        #endregion

    }
}
