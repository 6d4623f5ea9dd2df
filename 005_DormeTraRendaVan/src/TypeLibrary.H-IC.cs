/*
 * Declares the managed side of a COM type library: three enums whose members cross to native code
 * as plain integers, and dual interfaces for barcode types, recognised characters, converters,
 * converter enum values and background zones. No member has a managed body. The runtime builds a
 * wrapper for each COM object, calls through the vtable in the order the members are declared, and
 * uses the DispId numbers for late-bound IDispatch calls. The collection interfaces share one
 * shape: a DispId -4 enumerator that makes foreach work, a DispId 0 indexer, a Count, and Engine
 * and Document back-references.
 */
namespace DormeTra.RendaVan
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// No member has an explicit value, so C# numbers them from 0 in declaration order.
    /// HT_WFA_LOADIMGDLG is 0, HT_WFA_SCANIMGDLG is 1, and the 66th member, HT_CMC_LAUNCHWITHDLG,
    /// is 65. Inserting, removing or reordering a member changes the number that reaches native
    /// code for every member after it.
    /// </summary>
    [Guid("CBA3FD6F-C43A-4B24-B05C-8CA248C33722")]
    public enum HELPTOPIC
    {
        /// <summary>
        /// Members are grouped by their name prefix, but only their position decides their value.
        /// </summary>
        HT_WFA_LOADIMGDLG,
        HT_WFA_SCANIMGDLG,
        HT_WFA_OPENOPDDLG,
        HT_WFA_ENHANCEIMGDLG,
        HT_WFA_ZONEIMGDLG,
        HT_WFA_RECOGNIZEDLG,
        HT_WFA_PROOFDLG,
        HT_WFA_SAVEDLG,
        HT_WFA_SENDMAILDLG,
        HT_WFA_SAVEOPDDLG,
        HT_WFA_FONTMATCHINGDLG,
        HT_WFA_BROWSEFOLDERDLG,
        HT_WFW_PDFPASSWORDDLG,
        HT_WFW_SCANDOUBLESIDEDDLG,
        HT_WFW_SCANFLATBEDDLG,
        HT_WFW_IMGENHANCEMENT,
        HT_WFW_IMGENHANCEMENT_Tools,
        HT_WFW_IMGENHANCEMENT_OCR,
        HT_TEC_VIEW,
        HT_TEC_FONTDLG,
        HT_TEC_PARAGRAPHDLG,
        HT_TEC_TABSDLG,
        HT_TEC_BORDERSDLG,
        HT_TEC_SHADINGDLG,
        HT_TEC_SHADOWDLG,
        HT_TEC_DROPCAPDLG,
        HT_TEC_STYLEDLG,
        HT_TEC_NEWSTYLEDLG,
        HT_TEC_FINDDLG,
        HT_TEC_REPLACEDLG,
        HT_TEC_TTSDLG,
        HT_TEC_HLINKDLG,
        HT_TEC_LINKFILEDLG,
        HT_TEC_LANGUAGEDLG,
        HT_TEC_FORMATLINEDLG,
        HT_TEC_BULLETSDLG,
        HT_TEC_NUMBERINGDLG,
        HT_TEC_CUSTOMBULDLG,
        HT_TEC_CUSTOMNUMDLG,
        HT_TEC_FORMPROPS_SIZEPOSDLG,
        HT_TEC_FORMPROPS_FILLTEXTDLG,
        HT_TEC_FORMPROPS_COMBDLG,
        HT_TEC_FORMPROPS_COMBELDLG,
        HT_TEC_FORMPROPS_CHECKBOXDLG,
        HT_TEC_FORMPROPS_CIRCLETEXTDLG,
        HT_TEC_FORMPROPS_TABLECOLDLG,
        HT_TEC_FORMPROPS_TABLEROWDLG,
        HT_TEC_EDITPICTUREWITHDLG,
        HT_TEC_OCRPROOFREADERDLG,
        HT_TEC_TRAINCHARDLG,
        HT_TEC_CHECKTRAININGDLG,
        HT_TEC_EDITTRAININGDLG,
        HT_TEC_APPLYTRAININGDLG,
        HT_TEC_CHARACTERMAPDLG,
        HT_IVC_VIEW,
        HT_TVC_VIEW,
        HT_DMC_VIEW,
        HT_DMC_EDITNOTEDLG,
        HT_DMC_GOTOPAGEDLG,
        HT_SPC_SCANNERPROPSDLG,
        HT_SPC_SCANNERPROPSDLG_GENERAL,
        HT_SPC_SCANNERPROPSDLG_ADVANCED,
        HT_SPC_SCANNERPROPSDLG_CUSTOMPS,
        HT_CMC_CONVOPTIONSDLG,
        HT_CMC_SAVECONVERTERDLG,
        HT_CMC_LAUNCHWITHDLG
    }

    /// <summary>
    /// The values are implicit, so HLPT_TOPIC is 0 and HLPT_CONTEXT is 1. Swapping the two lines
    /// swaps what native code receives.
    /// </summary>
    [Guid("908AE50B-A188-4FF4-B43D-3A41E0002FB5")]
    public enum HELPTYPE
    {
        HLPT_TOPIC,
        HLPT_CONTEXT
    }

    /// <summary>
    /// Unlike the two enums above, this one has no Guid attribute. Its values are still implicit:
    /// STYLE_EURO is 0 and STYLE_US is 1.
    /// </summary>
    public enum HNR_STYLE
    {
        STYLE_EURO,
        STYLE_US
    }

    /// <summary>
    /// ComImport with InterfaceIsDual means the runtime calls each member through the vtable slot
    /// given by its declaration position. The DispId is used only for IDispatch calls. Reordering
    /// members, or adding one in the middle, makes early-bound calls land on the wrong native
    /// function even though the DispIds stay correct.
    /// </summary>
    [Guid("AE621C15-4557-4D3E-BF14-32B1F26FDEB4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    internal interface IBarcodeType
    {
        [DispId(1)]
        BAR_TYPE ID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; }
        /// <summary>
        /// VariantBool marshals through VARIANT_BOOL, where true is -1 and false is 0. Without it,
        /// the default bool marshalling would use a 4-byte Win32 BOOL, which does not match a
        /// VARIANT_BOOL slot.
        /// </summary>
        [DispId(3)]
        bool Enabled { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(3)] set; }
        [DispId(4)]
        IEngine Engine { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] get; }
        [DispId(5)]
        IDocument Document { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] get; }
    }

    /// <summary>
    /// Read-only collection of IBarcodeType items, with EnableAll and DisableAll as its only
    /// operations.
    /// </summary>
    [Guid("F0A2137A-81B3-45E7-A195-FEC7A590A05A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    internal interface IBarcodeTypes
    {
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the IEnumVARIANT that native
        /// code returns as a managed IEnumerator, which is what lets foreach walk the collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member. IndexerName fixes the indexer's metadata
        /// name as _Default, so the property the runtime binds is called _Default rather than Item.
        /// </summary>
        [DispId(0)]
        [IndexerName("_Default")]
        IBarcodeType this[int Index] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] get; }
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
        [DispId(2)]
        IEngine Engine { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] get; }
        [DispId(3)]
        IDocument Document { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void EnableAll();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void DisableAll();
    }

    /// <summary>
    /// Every property is get-only, so a character read from native code cannot be changed through
    /// this interface. GetSpaceInfo is the only method.
    /// </summary>
    [Guid("C608EA71-1D54-44F4-A963-37F4C12CD733")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    internal interface ICharacter
    {
        [DispId(0)]
        int left { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] get; }
        [DispId(1)]
        int top { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
        [DispId(2)]
        int Width { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] get; }
        [DispId(3)]
        int Height { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] get; }
        [DispId(4)]
        int Base { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] get; }
        [DispId(5)]
        int Code { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] get; }
        [DispId(6)]
        int Confidence { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] get; }
        /// <summary>
        /// Marshalled as VARIANT_BOOL, as Enabled is on IBarcodeType.
        /// </summary>
        [DispId(7)]
        bool CertainWord { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(7)] get; }
        [DispId(8)]
        int FontSize { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8)] get; }
        [DispId(9)]
        int Font { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] get; }
        [DispId(10)]
        int Data { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(10)] get; }
        [DispId(11)]
        LANGUAGES Language { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] get; }
        [DispId(12)]
        int Language2 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] get; }
        /// <summary>
        /// ComAliasName only records that the uint is an OLE_COLOR in the type library. The value
        /// arrives as a raw 32-bit number with no conversion to a managed colour type.
        /// </summary>
        [DispId(13)]
        uint ForeColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] [DispId(13)] get;}
        [DispId(14)]
        uint BackColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] [DispId(14)] get; }
        [DispId(15)]
        IEngine Engine { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(15)] get; }
        [DispId(16)]
        IDocument Document { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)] get; }
        /// <summary>
        /// Native code returns a SAFEARRAY of VT_I2 elements, which the marshaler copies into a new
        /// short[]. Suggestions below works the same way, but with BSTR elements becoming a
        /// string[].
        /// </summary>
        [DispId(17)]
        short[] Guesses { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I2)] [DispId(17)] get; }
        [DispId(18)]
        string[] Suggestions { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] [DispId(18)] get; }
        /// <summary>
        /// Returns two integers through out parameters rather than a return value. The caller must
        /// supply both variables, even if it needs only one.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSpaceInfo(out int Count, out int Type);
    }

    /// <summary>
    /// Same collection shape as IBarcodeTypes, with OCRZoneIndex and CellNumber as two extra
    /// read-only integers.
    /// </summary>
    [Guid("2C09437B-306C-4E9B-8C3E-B7F1FFA47578")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    internal interface ICharacters
    {
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerator GetEnumerator();
        [DispId(0)]
        [IndexerName("_Default")]
        ICharacter this[int Index] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] get; }
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
        [DispId(2)]
        IEngine Engine { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] get; }
        [DispId(3)]
        IDocument Document { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] get; }
        [DispId(4)]
        int OCRZoneIndex { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] get; }
        [DispId(5)]
        int CellNumber { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] get; }
    }

    /// <summary>
    /// DispIds 1, 10 and 16 are not used here, so the numbers are not contiguous. Early-bound calls
    /// still depend only on declaration order.
    /// </summary>
    [Guid("1F6DAAF2-8E83-4D86-BDA2-29D98A5ECFBA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    internal interface IConverter
    {
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// The indexer takes a BSTR key and returns and accepts a VARIANT, because
        /// UnmanagedType.Struct on object means VARIANT. IndexerName gives it the metadata name
        /// Property, and DispId 0 makes it the default member for late-bound callers.
        /// </summary>
        [DispId(0)]
        [IndexerName("Property")]
        object this[[MarshalAs(UnmanagedType.BStr)] string IDOrAlias] { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] [DispId(0)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] set; }
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; }
        [DispId(3)]
        string DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(3)] get; }
        [DispId(4)]
        IEngine Engine { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] get; }
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefaults();
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadSettings([MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveSettings([MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(8)]
        bool Cloned { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(8)] get; }
        [DispId(9)]
        IConverter Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] get; }
        [DispId(11)]
        CONV_FILEOPTIONS FileOption { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] set; }
        [DispId(12)]
        CONV_FORMATLEVEL FormattingLevel { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] set; }
        /// <summary>
        /// The object argument is marshalled as a VARIANT. Native code receives the type tag of
        /// whatever managed value is passed, for example VT_I4 for an int or VT_BSTR for a string.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IConverterProperty Item([MarshalAs(UnmanagedType.Struct)] object Index);
        [DispId(14)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] get; }
        [DispId(15)]
        string Extension { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(15)] get; }
        /// <summary>
        /// CloneAt returns a new IConverter wrapper, and CopyTo and CopyFrom return nothing. All
        /// three take the same ISettingManager interface.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IConverter CloneAt(ISettingManager SettingManager);
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyTo(ISettingManager SettingManager);
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyFrom(ISettingManager SettingManager);
        /// <summary>
        /// Both arrays are out SAFEARRAYs of BSTR that native code fills. On return the marshaler
        /// converts each to a string[], so the caller passes unassigned variables.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetChildConverters([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] Names, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] SubPathes);
        /// <summary>
        /// The inbound counterpart of GetChildConverters: two managed string arrays are marshalled
        /// as SAFEARRAYs of BSTR in the same parameter order.
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetChildConverters([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] Names, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] SubPathes);
    }

    /// <summary>
    /// Four read-only properties and nothing that changes state. Enabled uses VARIANT_BOOL
    /// marshalling.
    /// </summary>
    [Guid("61B0112A-CC58-4394-AF95-FD1969FA12D9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    internal interface IConverterEnumValue
    {
        [DispId(0)]
        int Value { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] get; }
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; }
        [DispId(2)]
        string DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; }
        [DispId(3)]
        bool Enabled { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(3)] get; }
    }

    /// <summary>
    /// DispIds mix decimal and hex. In decimal they are Engine 100, Document 101, Type 111,
    /// BoundingRect 112, RectCount 109, PointCount 110, Rect 102, Point 103 and UniqueID 128.
    /// </summary>
    [Guid("2081CD48-7F28-468A-B83B-CD232F98CEC6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    internal interface IBackgroundZone
    {
        [DispId(100)]
        IEngine Engine { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(100)] get; }
        [DispId(0x65)]
        IDocument Document { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x65)] get; }
        [DispId(0x6f)]
        ZONETYPE Type { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x6f)] get; }
        [DispId(0x70)]
        IPRORECT BoundingRect { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x70)] get; }
        [DispId(0x6d)]
        int RectCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x6d)] get; }
        [DispId(110)]
        int PointCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(110)] get; }
        /// <summary>
        /// Rect has a lower DispId (102) than PointCount (110) but comes after it. Its vtable slot
        /// follows its declared position, not its DispId, so the order here must match the native
        /// interface. The [In] attribute passes the index by value into native code.
        /// </summary>
        [DispId(0x66)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IPRORECT Rect([In] int Index);
        [DispId(0x67)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IPROPOINT Point([In] int Index);
        /// <summary>
        /// 0x80 is 128, the highest DispId on this interface.
        /// </summary>
        [DispId(0x80)]
        int UniqueID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x80)] get; }

    }
    /// <summary>
    /// The attributes are combined in one bracket but mean the same as the separate attributes on
    /// the interfaces above: a dual, non-extensible, dispatchable COM import.
    /// </summary>
    [Guid("6B76A069-5A83-46FC-99F1-913C3B7E9A8F"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), ComImport]
    internal interface IBackgroundZones
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Same default-member pattern as the other collections, though the index parameter is
        /// named lIndex and marked [In].
        /// </summary>
        [DispId(0), IndexerName("_Default")]
        IBackgroundZone this[[In] int lIndex] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] get; }
        [DispId(0x66)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66)] get; }
        [DispId(100)]
        IEngine Engine { [MethodImpl(MethodImplOptions.InternalCall), DispId(100)] get; }
        [DispId(0x65)]
        IDocument Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)] get; }

        /// <summary>
        /// Count is DispId 0x66 (102) and this method is 110 (0x6E). It is declared last, so it
        /// takes the final vtable slot after Document.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(110)]
        IBackgroundZone ItemByUniqueID([In] int ID);
    }
}
