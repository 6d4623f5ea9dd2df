/*
 * Declares dual COM interfaces through which managed code reads, from a COM engine, the templates
 * matched to a page, the bitmaps it keeps in memory, the status of its modules and the settings of
 * recognition zones. Each interface is bound to its COM counterpart by its Guid. Every member is
 * an InternalCall stub whose body the runtime supplies by calling through the interface's vtable,
 * so slot order is declaration order. Objects hand back their owning IEngine and, where relevant,
 * their library or document. Collections offer Count, a default indexer and an enumerator, strings
 * cross as BSTRs, and flags cross as VARIANT_BOOLs.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// FDual with InterfaceIsDual makes managed calls early-bound through the vtable, so members
    /// here must stay in the exact order of the COM interface; the DispIds only matter to
    /// late-bound IDispatch callers.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("ACC3533A-0BD8-4131-B896-DC6B79712766")]
    internal interface IMatchingFormTemplate
    {
        IEngine Engine
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// nint is pointer-sized (8 bytes in a 64-bit process, 4 in a 32-bit one) and matches the
        /// ID taken by IMatchingFormTemplates.ItemByUniqueID; IMemoryBitmap and IOCRZone use a
        /// fixed 32-bit int instead.
        /// </summary>
        nint UniqueID
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The BStr return makes the marshaler build a managed string from the COM string and
        /// release the BSTR, so callers never free it themselves.
        /// </summary>
        string Name
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        string Folder
        {
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        int Page
        {
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int Pages
        {
            [DispId(9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int Confidence
        {
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Library has DispId 5 yet is declared after Confidence (10): vtable slots follow
        /// declaration order, not DispId, so moving this property would send calls to the wrong
        /// slot.
        /// </summary>
        IFormTemplateLibrary Library
        {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// [In] makes the page argument travel only from caller to COM; any failure HRESULT comes
        /// back to the caller as an exception, because no method here uses PreserveSig.
        /// </summary>
        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Apply([In] IPage Page);
    }

    [ComImport]
    [Guid("ABEA9736-4CDE-4851-84FB-7A7A23248709")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IMatchingFormTemplates
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, and since the method fits the foreach pattern, callers
        /// can foreach over the collection and cast each object item to IMatchingFormTemplate.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes this the default member; the index goes to COM unchanged, so whether
        /// counting starts at 0 or 1 is decided by the COM object.
        /// </summary>
        IMatchingFormTemplate this[[In] int __unnamed000]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        IEngine Engine
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        IFormTemplateLibrary Library
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        string Info
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        IMatchingFormTemplate BestMatch
        {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes the same pointer-sized value that IMatchingFormTemplate.UniqueID returns.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IMatchingFormTemplate ItemByUniqueID([In] nint ID);
    }

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("D3A66021-8C6C-49D5-A53A-AD0C71615023")]
    internal interface IMemoryBitmap
    {
        /// <summary>
        /// The only settable property in this file; getter and setter share DispId 1, as a COM
        /// propget/propput pair does.
        /// </summary>
        string Name
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        IEngine Engine
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// All three outputs are VARIANTs (UnmanagedType.Struct), so Bitmap and Palette arrive as
        /// whatever managed object the VARIANT converts to, for example an array from a SAFEARRAY,
        /// and must be type-checked before casting.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBitmap([MarshalAs(UnmanagedType.Struct)] out object Bitmap, out IImageInfo ImgInfo, [MarshalAs(UnmanagedType.Struct)] out object Palette);

        /// <summary>
        /// Palette is marked Optional in the COM signature, so it may be left out; an omitted
        /// argument conventionally travels as Type.Missing.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutBitmap([In] IImageInfo ImgInfo, [MarshalAs(UnmanagedType.Struct), In] object Bitmap, [MarshalAs(UnmanagedType.Struct), Optional, In] object Palette);

        /// <summary>
        /// VariantBool means a 16-bit VARIANT_BOOL comes back, with 0 read as false and -1 as true.
        /// </summary>
        bool Paletted
        {
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        int UniqueID
        {
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Unlike the other collections here this one also creates and deletes entries: Add takes the
    /// same three arguments as IMemoryBitmap.PutBitmap and returns the new IMemoryBitmap.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("DD690DA0-72B9-429D-83F8-ABC828A1528A")]
    internal interface IMemoryBitmaps
    {
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        IMemoryBitmap this[[In] int __unnamed000]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        IEngine Engine
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IMemoryBitmap Add([In] IImageInfo ImgInfo, [MarshalAs(UnmanagedType.Struct), In] object Bitmap, [MarshalAs(UnmanagedType.Struct), Optional, In] object Palette);

        /// <summary>
        /// Item is a VARIANT, so the caller's value is passed through boxed; this signature does
        /// not limit which kinds of value the COM side accepts.
        /// </summary>
        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([MarshalAs(UnmanagedType.Struct), In] object Item);

        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAll();
    }

    [ComImport]
    [Guid("E5B12321-46DC-48E8-A570-731D1C6897A6")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IModuleInfo
    {
        KRECMODULES ID
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        MODULESTATUS InitCode
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int Version
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        IEngine Engine
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Read-only collection with the same Count, default indexer and enumerator shape as the other
    /// collections here, but with no add, remove or lookup methods.
    /// </summary>
    [ComImport]
    [Guid("4E501CA3-A8CE-4F26-831B-8BCCEB7985D3")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IModuleInfos
    {
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        IModuleInfo this[[In] int __unnamed000]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        IEngine Engine
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Every member is read-only: zone geometry, recognition module, character filter, dictionary
    /// and checking switches, table cells and barcode settings can be read through this interface
    /// but not set.
    /// </summary>
    [ComImport]
    [Guid("1A742EFF-68EC-429F-B80F-B256D6B5A496")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IOCRZone
    {
        IEngine Engine
        {
            [DispId(100)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        IDocument Document
        {
            [DispId(101)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        ZONETYPE Type
        {
            [DispId(111)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        IPRORECT BoundingRect
        {
            [DispId(112)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// RectCount and PointCount bound the index passed to the Rect and Point methods; an index
        /// the COM side rejects surfaces as an exception from the failure HRESULT.
        /// </summary>
        int RectCount
        {
            [DispId(109)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int PointCount
        {
            [DispId(110)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Rect (102) and Point (103) sit between DispIds 110 and 113; as elsewhere, the
        /// declaration order, not the numbers, fixes their vtable slots.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IPRORECT Rect([In] int Index);

        [DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IPROPOINT Point([In] int Index);

        RECOGNITIONMODULE Module
        {
            [DispId(113)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        FILLINGMETHOD ZoneFillingMethod
        {
            [DispId(114)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        CHR_FILTER Filter
        {
            [DispId(115)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        string UserDictSection
        {
            [DispId(116)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        bool IgnoreCase
        {
            [DispId(117)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool DisableUserDict
        {
            [DispId(118)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool DisableVerticalDict
        {
            [DispId(119)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool DisableSpellLangDict
        {
            [DispId(120)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool DisableCorrection
        {
            [DispId(121)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool DisableUserCheck
        {
            [DispId(122)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool IgnoreWhiteSpace
        {
            [DispId(123)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool CheckFullLines
        {
            [DispId(124)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool IncludePunctuation
        {
            [DispId(125)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool CorrectProperNames
        {
            [DispId(126)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        /// <summary>
        /// TableCells has DispId 104 but follows members up to 126, so it occupies a later vtable
        /// slot and must stay where it is.
        /// </summary>
        ITableCells TableCells
        {
            [DispId(104)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        string FormFieldName
        {
            [DispId(127)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        int UniqueID
        {
            [DispId(128)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The SAFEARRAY holds VT_I4 elements, so each 32-bit integer is read as a BAR_TYPE value.
        /// </summary>
        BAR_TYPE[] BarTypes
        {
            [DispId(130)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
            get;
        }

        bool BarBinaryMode
        {
            [DispId(131)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }
    }
}
