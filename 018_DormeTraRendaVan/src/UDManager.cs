/*
 * Wraps a native COM-style interface pointer as a managed object by binding each entry of its
 * function table to a delegate and exposing those entries as methods and properties. The
 * constructor reads the table one slot at a time in a fixed order, so the delegate fields can be
 * used only after construction. Their order must match the native layout. Every public member
 * passes the stored interface pointer as the first argument and turns a failing HRESULT into an
 * exception through Marshal.ThrowExceptionForHR. Returned interface pointers are wrapped in new
 * UDSections or Engine objects, and strings cross the boundary as BSTRs through
 * NativeBstrMarshaler.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// pInterface is set in the constructor and read by every call, but it is not declared in this
    /// class, so it comes from the base CoClass.
    /// </summary>
    public class UDManager : CoClass
    {
        /// <summary>
        /// Overrides the base property so that it returns this instance's own vtable field, the one
        /// the constructor filled in.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal override VTable VTable
        {
            get { return vtable; }
        }

        #region Function Pointer Declarations

        /// <summary>
        /// Delegate fields like this one stay null until the constructor binds them. Each delegate
        /// type below takes the raw interface pointer first and returns an HRESULT as an int.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetUDSectionsDelegate pGetUDSections;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetUDSectionsDelegate(
            [In] IntPtr pInterface, 
            out IntPtr Sections);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetIsDirtyDelegate pGetIsDirty;
        /// <summary>
        /// The flag arrives as a 16-bit short rather than a bool, and IsDirty treats only -1 as
        /// true.
        /// </summary>
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetIsDirtyDelegate(
            [In] IntPtr pInterface, 
            out short Dirty);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetNameDelegate pGetName;
        /// <summary>
        /// The name comes back as a native BSTR, which NativeBstrMarshaler converts into a managed
        /// string.
        /// </summary>
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetNameDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))]
            out string Name);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetEmbeddedDelegate pGetEmbedded;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetEmbeddedDelegate(
            [In] IntPtr pInterface, 
            out short Embedded);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GetEngineDelegate pGetEngine;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int GetEngineDelegate(
            [In] IntPtr pInterface, 
            out IntPtr Engine);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal SaveDelegate pSave;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int SaveDelegate([In] IntPtr pInterface);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal SaveAsDelegate pSaveAs;
        /// <summary>
        /// Document travels as a raw interface pointer, and SaveAs passes IntPtr.Zero when no
        /// Document is given.
        /// </summary>
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int SaveAsDelegate(
            [In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))]
            string UDName, 
            [In] IntPtr Document);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal CloseDelegate pClose;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int CloseDelegate([In] IntPtr pInterface);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal CreateDelegate pCreate;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int CreateDelegate([In] IntPtr pInterface);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal OpenDelegate pOpen;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int OpenDelegate(
            [In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))]
            string UDName, 
            [In] IntPtr Document);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ExportDelegate pExport;
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int ExportDelegate(
            [In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))]
            string UDName, 
            [In] UDSAVESTYLE Style);

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ImportDelegate pImport;
        /// <summary>
        /// KeepSections is a short, for which Import sends -1 for true and 0 for false.
        /// </summary>
        [SuppressUnmanagedCodeSecurity,System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal delegate int ImportDelegate(
            [In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))]
            string UDName, 
            [In] short KeepSections, 
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))]
            string Section);

        #endregion

        /// <summary>
        /// The constructor fills this table through Initialize, and every function pointer above is
        /// read from it.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();

        /// <summary>
        /// ptrinterface must point to a live instance of the native interface, because its table is
        /// read at once. When addref is true the wrapper takes a reference of its own. When it is
        /// false the wrapper adopts a reference the caller already holds, which is how the getters
        /// in these classes wrap pointers returned from native calls.
        /// </summary>
        [SecuritySafeCritical]
        internal UDManager(IntPtr ptrinterface, bool addref)
        {
            pInterface = ptrinterface;
            // Initialize yields the first slot this class reads. Each ReadFunction call binds the
            // delegate at NextSlot and moves NextSlot forward, so these twelve calls must stay in
            // the native table's order, because swapping two would make each field call the
            // other's function.
            IntPtr NextSlot = vtable.Initialize(pInterface);
            pGetUDSections = vtable.ReadFunction<GetUDSectionsDelegate>(ref NextSlot);
            pGetIsDirty = vtable.ReadFunction<GetIsDirtyDelegate>(ref NextSlot);
            pGetName = vtable.ReadFunction<GetNameDelegate>(ref NextSlot);
            pGetEmbedded = vtable.ReadFunction<GetEmbeddedDelegate>(ref NextSlot);
            pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref NextSlot);
            pSave = vtable.ReadFunction<SaveDelegate>(ref NextSlot);
            pSaveAs = vtable.ReadFunction<SaveAsDelegate>(ref NextSlot);
            pClose = vtable.ReadFunction<CloseDelegate>(ref NextSlot);
            pCreate = vtable.ReadFunction<CreateDelegate>(ref NextSlot);
            pOpen = vtable.ReadFunction<OpenDelegate>(ref NextSlot);
            pExport = vtable.ReadFunction<ExportDelegate>(ref NextSlot);
            pImport = vtable.ReadFunction<ImportDelegate>(ref NextSlot);
            // AddRef runs last, after the whole table has been read, and only when the caller asks
            // for it.
            if (addref)
                vtable.pAddRef(pInterface);
        }

        /// <summary>
        /// ThrowExceptionForHR throws on a failing HRESULT before Sections is assigned. On success,
        /// a zero pointer yields null rather than a wrapper around IntPtr.Zero.
        /// </summary>
        [SecuritySafeCritical]
        public void GetUDSections(out UDSections Sections)
        {
            IntPtr pSections;
            Marshal.ThrowExceptionForHR(pGetUDSections(pInterface, out pSections));
            // Passing false for addref makes the new wrapper take over the reference carried by
            // the native out parameter, in line with the COM rule that out pointers arrive already
            // AddRef'd, so no second reference is added.
            Sections = (pSections == IntPtr.Zero) ? null : new UDSections(pSections, false);
        }

        /// <summary>
        /// Works like GetUDSections: it throws on failure, returns null for a zero pointer, and
        /// otherwise returns an Engine wrapper that adopts the returned reference.
        /// </summary>
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            IntPtr pEngine;
            Marshal.ThrowExceptionForHR(pGetEngine(pInterface, out pEngine));
            Engine = (pEngine == IntPtr.Zero) ? null : new Engine(pEngine, false);
        }

        [SecuritySafeCritical]
        public void Save()
        {
            Marshal.ThrowExceptionForHR(pSave(pInterface));
        }

        /// <summary>
        /// A null Document is sent as IntPtr.Zero. Otherwise the Document's own interface pointer
        /// is passed, and no reference is taken on it here.
        /// </summary>
        [SecuritySafeCritical]
        public void SaveAs(string UDName, Document Document = null)
        {
            Marshal.ThrowExceptionForHR(pSaveAs(pInterface, UDName, (Document == null) ? IntPtr.Zero : Document.pInterface));
        }

        [SecuritySafeCritical]
        public void Close()
        {
            Marshal.ThrowExceptionForHR(pClose(pInterface));
        }

        [SecuritySafeCritical]
        public void Create()
        {
            Marshal.ThrowExceptionForHR(pCreate(pInterface));
        }

        /// <summary>
        /// Has the same argument handling as SaveAs: the name goes as a BSTR and a null Document
        /// becomes IntPtr.Zero.
        /// </summary>
        [SecuritySafeCritical]
        public void Open(string UDName, Document Document = null)
        {
            Marshal.ThrowExceptionForHR(pOpen(pInterface, UDName, (Document == null) ? IntPtr.Zero : Document.pInterface));
        }

        /// <summary>
        /// Style is passed through unchanged as the UDSAVESTYLE enum value.
        /// </summary>
        [SecuritySafeCritical]
        public void Export(string UDName, UDSAVESTYLE Style)
        {
            Marshal.ThrowExceptionForHR(pExport(pInterface, UDName, Style));
        }

        /// <summary>
        /// KeepSections is converted to the native boolean convention, so true becomes -1 and false
        /// becomes 0. Section defaults to the string "0" and is sent unchanged as a BSTR.
        /// </summary>
        [SecuritySafeCritical]
        public void Import(string UDName, bool KeepSections, string Section = "0")
        {
            Marshal.ThrowExceptionForHR(pImport(pInterface, UDName, (short)(KeepSections ? -1 : 0), Section));
        }

        /// <summary>
        /// Each read makes a native call. Only -1 counts as true, so 0 or any other value such as 1
        /// gives false.
        /// </summary>
        public bool Embedded
        {
            [SecuritySafeCritical]
            get
            {
                short Embed;
                Marshal.ThrowExceptionForHR(pGetEmbedded(pInterface, out Embed));
                return (Embed == -1);
            }
        }

        /// <summary>
        /// The value is queried from native code on every read and never cached, and it follows the
        /// same rule where only -1 means true.
        /// </summary>
        public bool IsDirty
        {
            [SecuritySafeCritical]
            get
            {
                short Dirty;
                Marshal.ThrowExceptionForHR(pGetIsDirty(pInterface, out Dirty));
                return (Dirty == -1);
            }
        }

        /// <summary>
        /// The returned BSTR is converted by NativeBstrMarshaler, and a failing HRESULT throws
        /// before any string is returned.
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
