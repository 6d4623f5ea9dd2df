/*
 * Wraps a native COM interface pointer for one enumeration value and exposes its number, name,
 * display name and enabled flag as read-only properties. The constructor reads four function
 * pointers from the object's vtable into delegates and can add a reference. Each getter then calls
 * its delegate with the stored interface pointer, turns a failing HRESULT into an exception and
 * returns the out value. Nothing is cached, so every property read is a fresh native call.
 */
using System;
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

    public class ConverterEnumValue : CoClass
    {
        /// <summary>
        /// These delegates are filled once by the constructor from the native vtable, and each is
        /// called with pInterface as its first argument. They stay null until then.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetValueDelegate pGetValue;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetNameDelegate pGetName;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetDisplayNameDelegate pGetDisplayName;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetEnabledDelegate pGetEnabled;

        #region IUnknown
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override VTable VTable { get { return vtable; } }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();

        /// <summary>
        /// Pass addref true when the caller keeps its own reference to ptrinterface. Pass false
        /// when ownership of an existing reference is handed over, as with an interface returned
        /// through an out parameter.
        /// </summary>
        [SecuritySafeCritical]
        internal ConverterEnumValue(IntPtr ptrinterface, bool addref)
        {
            pInterface = ptrinterface;
            // The four reads below share one offset passed by reference, so their order is the
            // native slot order. Reordering them would bind a delegate to the wrong method.
            IntPtr offset = vtable.Initialize(pInterface, false);

            pGetValue = vtable.ReadFunction<GetValueDelegate>(ref offset);
            pGetName = vtable.ReadFunction<GetNameDelegate>(ref offset);
            pGetDisplayName = vtable.ReadFunction<GetDisplayNameDelegate>(ref offset);
            pGetEnabled = vtable.ReadFunction<GetEnabledDelegate>(ref offset);

            // The extra reference is taken only after all slots have been read.
            if (addref) { vtable.pAddRef(pInterface); }
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetValueDelegate([In]IntPtr pInterface, [Out] out Int32 Value);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetNameDelegate([In]IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string Name);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetDisplayNameDelegate([In]IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string DisplayName);

        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate Int32 GetEnabledDelegate([In]IntPtr pInterface, [Out] out Int16 Enabled);


        #region ConverterEnumValue

        public Int32 Value
        {
            [SecuritySafeCritical]
            get
            {
                Int32 _Value;
                // ThrowExceptionForHR throws only for a failing HRESULT, so _Value is returned
                // only after a successful call.
                Marshal.ThrowExceptionForHR(pGetValue(pInterface, out _Value));
                return _Value;
            }
        }

        public BSTR Name
        {
            [SecuritySafeCritical]
            get
            {
                BSTR _Name;
                // The string comes back through the NativeBstrMarshaler custom marshaler named on
                // GetNameDelegate.
                Marshal.ThrowExceptionForHR(pGetName(pInterface, out _Name));
                return _Name;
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
                // A COM VARIANT_BOOL uses -1 for true, so only -1 maps to true. For example, 0
                // gives false, and 1 also gives false.
                return _Enabled == -1;
            }
        }
        #endregion

    }
}
