/*
 * Declares the managed view of a native scanner collection reached through COM. The runtime binds
 * each member to a vtable slot in declaration order, and uses its DispId for late-bound IDispatch
 * callers. A caller can enumerate or index IScanner items, read the IEngine, load or save settings
 * files, run the scanner wizard, convert an RSDPP paper format to a width and height, and get an
 * IScanner from Selected, optionally passing an ISettingManager.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Because this is a ComImport dual interface, member order here must match the native vtable.
    /// Inserting or reordering members shifts every later slot, so calls would land on the wrong
    /// native method.
    /// </summary>
    [ComImport]
    [Guid("CDFDEBB8-331A-45C5-AE2F-40FD916421FB")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IScanners
    {
        /// <summary>
        /// DispId -4 is the standard COM new-enum member. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which lets foreach walk the collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IEnumerator GetEnumerator();

        /// <summary>
        /// The key is marshaled as a VARIANT, so the boxed value's type travels with it, and the
        /// COM object decides which key kinds it accepts. DispId 0 makes this the default member
        /// for late-bound callers.
        /// </summary>
        IScanner this[[In] [MarshalAs(UnmanagedType.Struct)] object __unnamed000]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        SCCFG_LOC ConfigFileLocation
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;

            // The getter and setter share DispId 3, as COM property get/put pairs do.
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        IEngine Engine
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Hidden optional parameters still travel on the vtable call. ApplicationName defaults to
        /// "RendaVan v16.0", hWnd defaults to zero and Asynchronously defaults to false.
        /// </summary>
        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ScannerWizard([In] [Optional] [MarshalAs(UnmanagedType.BStr)] [DefaultParameterValue("RendaVan v16.0")] string ApplicationName, [In] [Optional] IntPtr hWnd, [In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Asynchronously);

        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void LoadSettings([In] [MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SaveSettings([In] [MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPaperSize([In] RSDPP PaperFormat, out int Width, out int Height);

        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IScanner Selected([In] [Optional] ISettingManager Setting);

        /// <summary>
        /// CustomerID is set-only: there is no getter, so the value cannot be read back through
        /// this interface.
        /// </summary>
        string CustomerID
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
