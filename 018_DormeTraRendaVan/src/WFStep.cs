/*
 * Wraps a native interface pointer as a managed step object. The step exposes a name, a numeric
 * unique ID, an image stream, an execution state, a class ID string and named parameters. The
 * constructor reads eight function pointers from the interface's vtable in a fixed order into
 * delegate fields. Each property then invokes one delegate on pInterface and lets
 * Marshal.ThrowExceptionForHR raise any failure HRESULT. Values are never cached, so repeated
 * reads repeat the native call. Equality and the hash code both come from UniqueID.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using DormeTra.RendaVan.NativeMarshalers;
using System.Runtime.CompilerServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Built by WFSteps with addref false. Other internal code can construct it with addref true
    /// when it does not already own the pointer's reference.
    /// </summary>
    public class WFStep : CoClass
    {
        /// <summary>
        /// Hands out the vtable field that the constructor filled, so both the override and the
        /// constructor refer to one table.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override VTable VTable { get { return this.vtable; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();
        /// <summary>
        /// pInterface is assigned first because Initialize reads the function table through it. The
        /// eight ReadFunction calls share one cursor passed by ref, so each delegate is bound to
        /// the slot its position in this sequence selects. For example, moving GetImage after
        /// GetState would make each of them call the other's native function.
        /// </summary>
        [SecuritySafeCritical()]
        internal WFStep(IntPtr ptrinterface, Boolean addref)
        {
            this.pInterface = ptrinterface;
            IntPtr ptrvtable = vtable.Initialize(pInterface);
            this.pGetName = vtable.ReadFunction<GetNameDelegate>(ref ptrvtable);
            this.pGetUniqueID = vtable.ReadFunction<GetUniqueIDDelegate>(ref ptrvtable);
            this.pGetImage = vtable.ReadFunction<GetImageDelegate>(ref ptrvtable);
            this.pGetState = vtable.ReadFunction<GetStateDelegate>(ref ptrvtable);
            this.pGetParameters = vtable.ReadFunction<GetParametersDelegate>(ref ptrvtable);
            this.pGetParameter = vtable.ReadFunction<GetParameterDelegate>(ref ptrvtable);
            this.pSetParameter = vtable.ReadFunction<SetParameterDelegate>(ref ptrvtable);
            this.pGetClassID = vtable.ReadFunction<GetClassIDDelegate>(ref ptrvtable);
            
            // An extra AddRef is taken only when the caller still keeps its own reference to
            // ptrinterface.
            if (addref)
            {
                vtable.pAddRef(pInterface);
            }
        }
        /// <summary>
        /// The raw interface pointer comes first as the native this argument, and the Int32 result
        /// is an HRESULT. The out string is filled by the custom marshaler named in the attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetNameDelegate([In] IntPtr pInterface,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out String Name);
        
        /// <summary>
        /// Supplies the numeric ID that equality and hashing depend on.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetUniqueIDDelegate([In] IntPtr pInterface, out Int32 ID);
        
        /// <summary>
        /// The image arrives as a native stream that the named custom marshaler converts into a
        /// managed Stream.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetImageDelegate([In] IntPtr pInterface,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeIStreamMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out Stream StreamedImage);
        
        /// <summary>
        /// The execution state is returned directly as the WFEXEC_STATE enum, without a custom
        /// marshaler.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetStateDelegate([In] IntPtr pInterface, out DormeTra.RendaVan.WFEXEC_STATE State);
        
        /// <summary>
        /// The parameter list is converted by the custom array marshaler, which is named without an
        /// assembly qualifier.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetParametersDelegate([In] IntPtr pInterface,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.WFPARAMETERArrayMarshaler")]out DormeTra.RendaVan.WFPARAMETER[] Parameters);
        
        /// <summary>
        /// Returns the named parameter as a Variant. The indexer converts it to a managed object
        /// and then clears it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetParameterDelegate([In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]String Name,
            out DormeTra.RendaVan.NativeMarshalers.Variant Value);
        
        /// <summary>
        /// Sends the Variant in by value. The indexer setter owns it and clears it once the native
        /// call succeeds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 SetParameterDelegate([In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]String Name,
            [In]DormeTra.RendaVan.NativeMarshalers.Variant value);
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity()]
        internal delegate Int32 GetClassIDDelegate([In] IntPtr pInterface,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out String StepCLSID);
        
        /// <summary>
        /// Set only by the constructor, each from its own vtable slot, and invoked only by the
        /// members below.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetNameDelegate pGetName;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetUniqueIDDelegate pGetUniqueID;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetImageDelegate pGetImage;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetStateDelegate pGetState;
        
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
        /// Steps compare equal when their native unique IDs match, regardless of which interface
        /// pointer each wraps. A step reporting ID 12 equals any other step reporting 12. A
        /// WFObject with the same ID is still unequal, because the cast below fails.
        /// </summary>
        [SecuritySafeCritical()]
        public override bool Equals(object obj)
        {
            var objectA = obj as DormeTra.RendaVan.WFStep;
            // A null argument also fails the cast and returns false.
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
        /// Returning the ID keeps the hash consistent with Equals: equal IDs give equal hashes, for
        /// example 12 and 12.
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
                String StepCLSID;
                // ThrowExceptionForHR leaves success codes alone and throws for failure codes, so
                // the out value is returned only after a successful call.
                Marshal.ThrowExceptionForHR(pGetClassID.Invoke(pInterface, out StepCLSID));
                return StepCLSID;
            }
        }
        /// <summary>
        /// Every read asks the native side again and returns the Stream produced by the marshaler
        /// for that call.
        /// </summary>
        public Stream Image
        {
            
            [SecuritySafeCritical()]
            get
            {
                Stream StreamedImage;
                Marshal.ThrowExceptionForHR(pGetImage.Invoke(pInterface, out StreamedImage));
                return StreamedImage;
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
        public WFPARAMETER[] Parameters
        {
            
            [SecuritySafeCritical()]
            get
            {
                WFPARAMETER[] Parameters;
                // Runs the array marshaler on every read, so callers get a newly produced array
                // each time.
                Marshal.ThrowExceptionForHR(pGetParameters.Invoke(pInterface, out Parameters));
                return Parameters;
            }
        }
        
        /// <summary>
        /// Reflects the native execution state at the moment of the read.
        /// </summary>
        public DormeTra.RendaVan.WFEXEC_STATE State
        {
            [SecuritySafeCritical()]
            get
            {
                WFEXEC_STATE State;
                Marshal.ThrowExceptionForHR(pGetState.Invoke(pInterface, out State));
                return State;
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
        /// default Item, for languages that call it by name.
        /// </summary>
        [IndexerName("Parameter")]
        public Object this[String Name]
        {
            [SecuritySafeCritical()]
            get
            {
                DormeTra.RendaVan.NativeMarshalers.Variant Value;
                Marshal.ThrowExceptionForHR(pGetParameter.Invoke(pInterface, Name, out Value));
                // Converting before Clear matters: Clear releases the Variant's native contents,
                // and the returned object must not depend on them.
                var ret = Value.ToObject();
                Value.Clear();
                return ret;
            }
            [SecuritySafeCritical()]
            set
            {
                // ToVariant builds the native representation of the value, which is cleared after
                // the native call has accepted it.
                var Value = DormeTra.RendaVan.NativeMarshalers.Variant.ToVariant(value);
                Marshal.ThrowExceptionForHR(pSetParameter.Invoke(pInterface, Name, Value));
                Value.Clear();
            }
        }
    }
}
