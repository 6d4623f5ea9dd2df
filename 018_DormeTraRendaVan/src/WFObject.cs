/*
 * Wraps a native COM-style interface pointer as a managed object with a name, a numeric unique ID,
 * a hidden flag, a class ID string and a set of named parameters. The constructor binds one
 * delegate per vtable slot in a fixed order. After that, each property or indexer access invokes
 * the matching delegate on pInterface and passes the returned HRESULT to
 * Marshal.ThrowExceptionForHR, which turns a failure code into an exception. Nothing is cached, so
 * every read is a fresh native call. Equality and hashing are both derived from UniqueID.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;
using System.Runtime.CompilerServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Holds the raw interface pointer in pInterface together with the delegates bound from its
    /// vtable; the instance is only usable after the internal constructor has filled both.
    /// </summary>
    public class WFObject : CoClass
    {
        /// <summary>
        /// Returns the instance's own vtable field, so the overridden VTable member and the
        /// constructor work on the same table.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override VTable VTable { get { return this.vtable; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();
        /// <summary>
        /// pInterface must be set before Initialize, which is handed the pointer and returns a
        /// cursor into its function table. Each ReadFunction call takes that cursor by ref, so
        /// delegates are bound strictly in call order. Reordering these seven lines, or inserting
        /// one, would bind a delegate to a different native slot with a mismatched signature.
        /// </summary>
        [SecuritySafeCritical()]
        internal WFObject(IntPtr ptrinterface, Boolean addref)
        {
            this.pInterface = ptrinterface;
            IntPtr ptrvtable = vtable.Initialize(pInterface);
            this.pGetName = vtable.ReadFunction<GetNameDelegate>(ref ptrvtable);
            this.pGetUniqueID = vtable.ReadFunction<GetUniqueIDDelegate>(ref ptrvtable);
            this.pGetHidden = vtable.ReadFunction<GetHiddenDelegate>(ref ptrvtable);
            this.pGetParameters = vtable.ReadFunction<GetParametersDelegate>(ref ptrvtable);
            this.pGetParameter = vtable.ReadFunction<GetParameterDelegate>(ref ptrvtable);
            this.pSetParameter = vtable.ReadFunction<SetParameterDelegate>(ref ptrvtable);
            this.pGetClassID = vtable.ReadFunction<GetClassIDDelegate>(ref ptrvtable);
            
            // Pass true when the caller does not already own a reference to ptrinterface. The
            // collection wrappers pass false because a native out interface pointer already
            // carries a reference, by COM convention.
            if (addref)
            {
                vtable.pAddRef(pInterface);
            }
        }
        /// <summary>
        /// Every delegate takes the raw interface pointer first as the implicit this argument and
        /// returns the HRESULT as Int32. GetName's out string is produced by the custom marshaler
        /// named in the attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetNameDelegate([In] IntPtr pInterface,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out String Name);
        
        /// <summary>
        /// Returns the object's numeric ID through the out parameter; Equals and GetHashCode both
        /// rely on this value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetUniqueIDDelegate([In] IntPtr pInterface, out Int32 ID);
        
        /// <summary>
        /// Reports the hidden flag as a 16-bit value that the Hidden property compares against -1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetHiddenDelegate([In] IntPtr pInterface, out Int16 Hidden);
        
        /// <summary>
        /// The parameter array is built by a custom marshaler that is named by type name alone,
        /// without an assembly qualifier.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetParametersDelegate([In] IntPtr pInterface,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.WFPARAMETERArrayMarshaler")]out DormeTra.RendaVan.WFPARAMETER[] Parameters);

        /// <summary>
        /// Name is marshaled in as a string; Value comes back as a Variant struct whose native
        /// contents the caller releases with Clear.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetParameterDelegate([In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]String Name,
            out DormeTra.RendaVan.NativeMarshalers.Variant Value);

        /// <summary>
        /// The Variant is passed in by value. The indexer setter builds it with ToVariant and
        /// clears it after the call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 SetParameterDelegate([In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]String Name,
            [In]DormeTra.RendaVan.NativeMarshalers.Variant value);

        /// <summary>
        /// Returns the class ID as a string through the same custom string marshaler used for the
        /// name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetClassIDDelegate([In] IntPtr pInterface,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out String ObjectCLSID);

        /// <summary>
        /// These seven delegate fields are assigned only in the constructor and invoked by the
        /// properties below. Each must match the signature of the native slot it was read from.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetNameDelegate pGetName;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetUniqueIDDelegate pGetUniqueID;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetHiddenDelegate pGetHidden;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetParametersDelegate pGetParameters;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetParameterDelegate pGetParameter;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetParameterDelegate pSetParameter;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetClassIDDelegate pGetClassID;
        
        /// <summary>
        /// Two wrappers are equal when their native unique IDs match, even if they wrap different
        /// interface pointers. For example, two wrappers that both report ID 7 compare true. Each
        /// comparison makes two native calls, and either call can throw.
        /// </summary>
        [SecuritySafeCritical()]
        public override bool Equals(object obj)
        {
            var objectA = obj as DormeTra.RendaVan.WFObject;
            // A null argument fails this cast too, so it also returns false.
            if(objectA == null)
            {
                // The type is different anyway so it would be false.
                return false;
            }

            if (objectA.UniqueID != UniqueID)
                return false;
            return true;
        }
        
        /// <summary>
        /// Returns the ID itself, so objects that Equals treats as equal always hash alike. It
        /// throws instead of returning a value if the native call fails.
        /// </summary>
        [SecuritySafeCritical()]
        public override int GetHashCode()
        {
            return UniqueID;
        }

        public String ClassID
        {
            [SecuritySafeCritical()]
            get
            {
                String ObjectCLSID;
                // ThrowExceptionForHR throws only for failure HRESULTs. Success codes fall through
                // and return whatever the out parameter holds.
                Marshal.ThrowExceptionForHR(pGetClassID.Invoke(pInterface, out ObjectCLSID));
                return ObjectCLSID;
            }
        }
        public Boolean Hidden
        {
            [SecuritySafeCritical()]
            get
            {
                Int16 Hidden;
                Marshal.ThrowExceptionForHR(pGetHidden.Invoke(pInterface, out Hidden));
                // -1 is the COM VARIANT_BOOL value for true. 0 maps to false, and so does any
                // other value, such as 1.
                return Hidden == -1;
            }
        }
        public String Name
        {
            [SecuritySafeCritical()]
            get
            {
                String Name;
                Marshal.ThrowExceptionForHR(pGetName.Invoke(pInterface, out Name));
                return Name;
            }
        }
        public DormeTra.RendaVan.WFPARAMETER[] Parameters
        {
            [SecuritySafeCritical()]
            get
            {
                DormeTra.RendaVan.WFPARAMETER[] Parameters;
                // Each read runs the array marshaler again and returns a newly produced array.
                Marshal.ThrowExceptionForHR(pGetParameters.Invoke(pInterface, out Parameters));
                return Parameters;
            }
        }
        public Int32 UniqueID
        {
            [SecuritySafeCritical()]
            get
            {
                Int32 ID;
                Marshal.ThrowExceptionForHR(pGetUniqueID.Invoke(pInterface, out ID));
                return ID;
            }
        }
        /// <summary>
        /// IndexerNameAttribute gives the indexer the metadata name Parameter instead of the
        /// default Item.
        /// </summary>
        [IndexerName("Parameter")]
        public Object this[String Name]
        {
            [SecuritySafeCritical()]
            get
            {
                DormeTra.RendaVan.NativeMarshalers.Variant Value;
                Marshal.ThrowExceptionForHR(pGetParameter.Invoke(pInterface, Name, out Value));
                // The managed copy is taken before Clear releases the Variant's native contents,
                // so the returned object does not depend on that storage.
                var ret = Value.ToObject();
                Value.Clear();
                return ret;
            }
            [SecuritySafeCritical()]
            set
            {
                // The managed value is converted to a Variant for the native call and cleared
                // after the native call returns success.
                var Value = DormeTra.RendaVan.NativeMarshalers.Variant.ToVariant(value);
                Marshal.ThrowExceptionForHR(pSetParameter.Invoke(pInterface, Name, Value));
                Value.Clear();
            }
        }
    }
}
