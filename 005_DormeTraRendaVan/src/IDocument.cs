/*
 * Declares the managed view of a dual COM interface through which the program drives a document
 * object that lives in an unmanaged component. Through it the program reads the document's related
 * objects and state, sets image-cleanup, zoning and recognition options, and runs operations that
 * load, preprocess, recognize, convert and save. No managed code implements it: the runtime wraps
 * the COM object and forwards each member through the vtable, in declaration order, or through
 * IDispatch by its DispId. Marshaling attributes fix each value's wire form, such as BSTR for
 * strings, VARIANT_BOOL for flags and VARIANT for loosely typed arguments. A failing HRESULT from
 * any call surfaces as a COMException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan {
    /// <summary>
    /// ComImport with the GUID below means that casting a runtime callable wrapper to this
    /// interface performs QueryInterface for that IID, so a wrong GUID makes every such cast throw
    /// InvalidCastException. Because the interface is dual, early-bound calls use vtable slots
    /// taken from the order of the declarations, with each get accessor before its set. Reordering,
    /// removing or inserting members shifts every later slot and sends calls to the wrong native
    /// function.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("9CB0FF63-5E64-434D-B73C-8CA34E22670B")]
    internal interface IDocument
    {
        /// <summary>
        /// DispId 0 is DISPID_VALUE, so a late-bound caller that invokes the object's default
        /// member reaches this getter. The engine comes back as a wrapped COM interface, not a
        /// managed object.
        /// </summary>
        [DispId(0)]
        IEngine Engine { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0)] get; }
        /// <summary>
        /// The BSTR result is copied into a managed string and freed by the marshaler, so the
        /// caller never owns unmanaged memory. There is no setter, so the name can only change
        /// through the component's own operations.
        /// </summary>
        [DispId(1)]
        string FileName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1)][return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// VariantBool maps the 16-bit VARIANT_BOOL, where true is -1 and false is 0, to a .NET
        /// bool. Without it the default would be a 4-byte Win32 BOOL, which mismatches the native
        /// signature.
        /// </summary>
        [DispId(2)]
        bool Modified { [MethodImpl(MethodImplOptions.InternalCall)][DispId(2)][return: MarshalAs(UnmanagedType.VariantBool)] get; }
        /// <summary>
        /// Pages and ActivePage are read-only here, so assigning either is a compile error. Each
        /// read returns an interface wrapper owned by the runtime's reference counting.
        /// </summary>
        [DispId(3)]
        IPages Pages { [MethodImpl(MethodImplOptions.InternalCall)][DispId(3)] get; }
        [DispId(4)]
        IPage ActivePage { [MethodImpl(MethodImplOptions.InternalCall)][DispId(4)] get; }
        [DispId(5)]
        IRecognitionLanguages RecognitionLanguages { [MethodImpl(MethodImplOptions.InternalCall)][DispId(5)] get; }
        [DispId(6)]
        IBarcodeTypes BarcodeTypes { [MethodImpl(MethodImplOptions.InternalCall)][DispId(6)] get; }
        [DispId(7)]
        IVerticalDictionaries VerticalDictionaries { [MethodImpl(MethodImplOptions.InternalCall)][DispId(7)] get; }
        [DispId(8)]
        IWFHandler WFHandler { [MethodImpl(MethodImplOptions.InternalCall)][DispId(8)] get; }
        /// <summary>
        /// Enum-typed properties cross as their underlying integer. C# lets an enum hold values
        /// outside its named members, and such a value is forwarded unchanged, so only the
        /// component can reject it.
        /// </summary>
        [DispId(9)]
        IMG_CONVERSION Conversion { [MethodImpl(MethodImplOptions.InternalCall)][DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(9)][param: In] set; }
        /// <summary>
        /// Brightness and BrightnessThreshold are plain ints with no range check on this side. A
        /// value such as 1000 or -5 reaches the component exactly as given.
        /// </summary>
        [DispId(10)]
        int Brightness { [MethodImpl(MethodImplOptions.InternalCall)][DispId(10)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(10)][param: In] set; }
        [DispId(11)]
        int BrightnessThreshold { [MethodImpl(MethodImplOptions.InternalCall)][DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(11)][param: In] set; }
        [DispId(12)]
        IMG_CONVERSION Binarization { [MethodImpl(MethodImplOptions.InternalCall)][DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(12)][param: In] set; }
        [DispId(13)]
        IMG_INVERT Inversion { [MethodImpl(MethodImplOptions.InternalCall)][DispId(13)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(13)][param: In] set; }
        [DispId(14)]
        IMG_RESENH ResEnhancement { [MethodImpl(MethodImplOptions.InternalCall)][DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(14)][param: In] set; }
        /// <summary>
        /// The [param: In, MarshalAs(VariantBool)] on the setter turns true into -1 before the
        /// call. Each bool setter in this interface repeats it, and dropping it would change the
        /// argument's width.
        /// </summary>
        [DispId(15)]
        bool FaxCorrection { [MethodImpl(MethodImplOptions.InternalCall)][DispId(15)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(15)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(16)]
        bool DownSample { [MethodImpl(MethodImplOptions.InternalCall)][DispId(16)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(16)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(17)]
        IMG_ROTATE Rotation { [MethodImpl(MethodImplOptions.InternalCall)][DispId(17)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(17)][param: In] set; }
        [DispId(18)]
        bool DespeckleMode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(18)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(18)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(19)]
        IMG_DESKEW Deskew { [MethodImpl(MethodImplOptions.InternalCall)][DispId(19)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(19)][param: In] set; }
        [DispId(20)]
        int Slope { [MethodImpl(MethodImplOptions.InternalCall)][DispId(20)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(20)][param: In] set; }
        [DispId(21)]
        IMG_DECOMP DecompMethod { [MethodImpl(MethodImplOptions.InternalCall)][DispId(21)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(21)][param: In] set; }
        [DispId(22)]
        bool NongriddedTableDetect { [MethodImpl(MethodImplOptions.InternalCall)][DispId(22)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(22)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        /// <summary>
        /// The column, table and graphics auto-zoning settings are ints, while AutoZoning_Form and
        /// AutoZoning_FreeForm are VARIANT_BOOL flags. Assigning through the wrong type fails at
        /// compile time, not at run time.
        /// </summary>
        [DispId(23)]
        int AutoZoning_Column { [MethodImpl(MethodImplOptions.InternalCall)][DispId(23)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(23)][param: In] set; }
        [DispId(24)]
        int AutoZoning_Table { [MethodImpl(MethodImplOptions.InternalCall)][DispId(24)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(24)][param: In] set; }
        [DispId(25)]
        int AutoZoning_Graphics { [MethodImpl(MethodImplOptions.InternalCall)][DispId(25)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(25)][param: In] set; }
        [DispId(26)]
        bool AutoZoning_Form { [MethodImpl(MethodImplOptions.InternalCall)][DispId(26)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(26)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(27)]
        bool MORFax { [MethodImpl(MethodImplOptions.InternalCall)][DispId(27)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(27)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(28)]
        FILLINGMETHOD DefaultFillingMethod { [MethodImpl(MethodImplOptions.InternalCall)][DispId(28)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(28)][param: In] set; }
        /// <summary>
        /// In the string setters a null string is sent as a null BSTR and an empty string as a
        /// zero-length BSTR. These are distinct values to native code.
        /// </summary>
        [DispId(29)]
        string LanguagePlus { [MethodImpl(MethodImplOptions.InternalCall)][DispId(29)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(29)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(30)]
        CHR_FILTER Filter { [MethodImpl(MethodImplOptions.InternalCall)][DispId(30)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(30)][param: In] set; }
        [DispId(31)]
        string FilterPlus { [MethodImpl(MethodImplOptions.InternalCall)][DispId(31)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(31)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(32)]
        HNR_STYLE HNRStyle { [MethodImpl(MethodImplOptions.InternalCall)][DispId(32)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(32)][param: In] set; }
        [DispId(33)]
        int HNRBoxHeight { [MethodImpl(MethodImplOptions.InternalCall)][DispId(33)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(33)][param: In] set; }
        [DispId(34)]
        int HNRBoxWidth { [MethodImpl(MethodImplOptions.InternalCall)][DispId(34)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(34)][param: In] set; }
        [DispId(35)]
        int HNRBoxSpace { [MethodImpl(MethodImplOptions.InternalCall)][DispId(35)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(35)][param: In] set; }
        [DispId(36)]
        bool HNRSpaceIncluded { [MethodImpl(MethodImplOptions.InternalCall)][DispId(36)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(36)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(37)]
        RMTRADEOFF TradeOff { [MethodImpl(MethodImplOptions.InternalCall)][DispId(37)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(37)][param: In] set; }
        [DispId(38)]
        bool OMRFill { [MethodImpl(MethodImplOptions.InternalCall)][DispId(38)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(38)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(39)]
        OMR_FRAME OMRFrame { [MethodImpl(MethodImplOptions.InternalCall)][DispId(39)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(39)][param: In] set; }
        [DispId(40)]
        OMR_SENSE OMRSensitivity { [MethodImpl(MethodImplOptions.InternalCall)][DispId(40)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(40)][param: In] set; }
        [DispId(41)]
        bool Check { [MethodImpl(MethodImplOptions.InternalCall)][DispId(41)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(41)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(42)]
        bool Correction { [MethodImpl(MethodImplOptions.InternalCall)][DispId(42)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(42)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(43)]
        LANGUAGES SpellLanguage { [MethodImpl(MethodImplOptions.InternalCall)][DispId(43)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(43)][param: In] set; }
        [DispId(44)]
        RECOGNITIONMODULE DefaultRecognitionModule { [MethodImpl(MethodImplOptions.InternalCall)][DispId(44)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(44)][param: In] set; }
        [DispId(45)]
        string MissingSymbol { [MethodImpl(MethodImplOptions.InternalCall)][DispId(45)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(45)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(46)]
        string RejectionSymbol { [MethodImpl(MethodImplOptions.InternalCall)][DispId(46)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(46)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// IntPtr is pointer-sized, 4 bytes in a 32-bit process and 8 in a 64-bit one. It carries a
        /// native handle value, and nothing here keeps the window it refers to alive.
        /// </summary>
        [DispId(47)]
        IntPtr WindowHandle { [MethodImpl(MethodImplOptions.InternalCall)][DispId(47)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(47)][param: In] set; }
        [DispId(48)]
        bool LookForHeaderFooter { [MethodImpl(MethodImplOptions.InternalCall)][DispId(48)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(48)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(49)]
        bool LookForHyperlinks { [MethodImpl(MethodImplOptions.InternalCall)][DispId(49)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(49)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(50)]
        bool KeepOriginalImage { [MethodImpl(MethodImplOptions.InternalCall)][DispId(50)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(50)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        /// <summary>
        /// The thread count is forwarded unchecked, so zero or negative values reach the component
        /// unchanged.
        /// </summary>
        [DispId(51)]
        int OCRThreadCount { [MethodImpl(MethodImplOptions.InternalCall)][DispId(51)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(51)][param: In] set; }
        [DispId(52)]
        RETAINCOLOR RetainColors { [MethodImpl(MethodImplOptions.InternalCall)][DispId(52)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(52)][param: In] set; }
        [DispId(53)]
        bool KeepOCRImage { [MethodImpl(MethodImplOptions.InternalCall)][DispId(53)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(53)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        /// <summary>
        /// Open takes a single BSTR path. Any failure the component reports is raised as a
        /// COMException rather than returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(54)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string DocName);
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(55)]
        void Close();
        /// <summary>
        /// UnmanagedType.Struct sends the object as a VARIANT. If a C# caller omits it,
        /// Type.Missing is passed, which interop marshals as VT_ERROR with DISP_E_PARAMNOTFOUND,
        /// the COM marker for an argument not supplied. Passing null instead sends VT_EMPTY, which
        /// is a different value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(56)]
        void Save([In, Optional, MarshalAs(UnmanagedType.Struct)] object DocName);
        /// <summary>
        /// SetDefaults, LoadSettings and SaveSettings work on the same settings surface exposed by
        /// the properties above. The two file methods take a BSTR path each.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(57)]
        void SetDefaults();
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(58)]
        void LoadSettings([In, MarshalAs(UnmanagedType.BStr)] string SettingFile);
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(59)]
        void SaveSettings([In, MarshalAs(UnmanagedType.BStr)] string SettingFile);
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(60)]
        void ClearModified();
        /// <summary>
        /// DefaultParameterValue supplies "" and -1 for C# callers who omit the arguments. These
        /// defaults are baked into each call site at compile time, so changing them here affects
        /// callers only after they are rebuilt. The loaded image comes back as an IPage wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(61)]
        IPage LoadImage(
            [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string FileName,
            [In, Optional, DefaultParameterValue(-1)] int InsertPos,
            [In, Optional, DefaultParameterValue(-1)] int IMAGEINDEX
        );
        /// <summary>
        /// A managed object passed as UsedScanner goes out through a COM callable wrapper, while an
        /// existing COM object passes its interface pointer. Omitting InsertPos sends -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(62)]
        IPage ScanImage([In] IScanner UsedScanner, [In, Optional, DefaultParameterValue(-1)] int InsertPos);
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(63)]
        IPage LoadBitmap([In] IMemoryBitmap Bitmap, [In, Optional, DefaultParameterValue(-1)] int InsertPos);
        /// <summary>
        /// The five trailing VARIANTs are positional. To set IMAGEINDEX alone, use a named
        /// argument; each skipped argument then arrives as the not-supplied marker rather than
        /// VT_EMPTY.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(64)]
        void SaveImages(
            [In, MarshalAs(UnmanagedType.BStr)] string FileName,
            [In] IMF_FORMAT Format,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object MultiPage,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object Range,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object NumberingBase,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object NumberingDigits,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object IMAGEINDEX
        );
        /// <summary>
        /// Leaving Pages out sends the not-supplied marker, so the component, not this code, picks
        /// which pages are processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(65)]
        void ImagePreprocess([In, Optional, MarshalAs(UnmanagedType.Struct)] object Pages);
        /// <summary>
        /// SetPreprocessTemplate and GetPreprocessTemplate form a pair. The getter returns both
        /// values through out parameters, converting the BSTR and VARIANT_BOOL back to a managed
        /// string and bool after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(66)]
        void SetPreprocessTemplate(
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool Embedded
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(67)]
        void GetPreprocessTemplate(
            [MarshalAs(UnmanagedType.BStr)] out string Name,
            [MarshalAs(UnmanagedType.VariantBool)] out bool Embedded
        );
        /// <summary>
        /// Name and Embedded are required here, and only the trailing Pages VARIANT may be omitted.
        /// The same three-argument shape recurs in the zone and form template methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(68)]
        void ApplyPreprocessTemplate(
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool Embedded,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object Pages
        );
        /// <summary>
        /// Flags is a plain int defaulting to 0 at the call site. Combining values is the caller's
        /// job, because nothing here checks the bits.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(69)]
        void LocateZones(
            [In, Optional, DefaultParameterValue((int)0)] int Flags,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object Pages
        );
        /// <summary>
        /// The CD methods address entries by a CD_TYPE plus a name or an index. Import and export
        /// each take the entry name and a separate BSTR file path.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(70)]
        void CDImport(
            [In] CD_TYPE Type,
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.BStr)] string FileName
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(71)]
        void CDExport(
            [In] CD_TYPE Type,
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.BStr)] string FileName
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(72)]
        void CDRemove(
            [In] CD_TYPE Type,
            [In, MarshalAs(UnmanagedType.BStr)] string Name
        );
        /// <summary>
        /// To enumerate entries, call CDCount for a Type and pass indexes for that same Type to
        /// CDName or CDNameEx. The index is forwarded unchecked, and its valid range is decided by
        /// the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(73)]
        int CDCount([In] CD_TYPE Type);
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(74)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CDName(
            [In] CD_TYPE Type,
            [In] int Index
        );
        /// <summary>
        /// Data is a required VARIANT. A string goes as VT_BSTR, a managed array as a SAFEARRAY and
        /// null as VT_EMPTY.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(75)]
        void CDSetData(
            [In] CD_TYPE Type,
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.Struct)] object Data
        );
        /// <summary>
        /// The returned VARIANT is unpacked to an object. For example, VT_BSTR becomes a string, a
        /// SAFEARRAY becomes a managed array and VT_EMPTY becomes null, so callers must check the
        /// runtime type before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(76)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CDGetData(
            [In] CD_TYPE Type,
            [In, MarshalAs(UnmanagedType.BStr)] string Name
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(77)]
        void ApplyZoneTemplate(
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool Embedded,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object Pages
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(78)]
        void ApplyFormTemplate(
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool Embedded,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object Pages
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(79)]
        void SetTrainingData(
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool Embedded
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(80)]
        void GetTrainingData(
            [MarshalAs(UnmanagedType.BStr)] out string Name,
            [MarshalAs(UnmanagedType.VariantBool)] out bool Embedded
        );
        /// <summary>
        /// SectionName comes back as a VARIANT unpacked to an object, next to the BSTR name and
        /// VARIANT_BOOL flag, so its runtime type needs the same checking as CDGetData's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(81)]
        void GetUserDictionary(
            [MarshalAs(UnmanagedType.BStr)] out string Name,
            [MarshalAs(UnmanagedType.VariantBool)] out bool Embedded,
            [Optional, MarshalAs(UnmanagedType.Struct)] out object SectionName
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(82)]
        void SetUserDictionary(
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool Embedded,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object SectionName
        );
        /// <summary>
        /// Recognize takes the same optional Pages VARIANT as the preprocessing methods. Omitting
        /// it and passing null send different values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(83)]
        void Recognize([In, Optional, MarshalAs(UnmanagedType.Struct)] object Pages);
        /// <summary>
        /// Omitting Converter passes a null interface pointer, and omitting FileName passes an
        /// empty BSTR. Both defaults are fixed at compile time in the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(84)]
        void ConvertResults(
            [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string FileName,
            [In, Optional, DefaultParameterValue(null)] IConverter Converter,
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object Pages
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(85)]
        void ExecuteWorkflow([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// The three weights are plain ints forwarded without range checks. GetDropoutColorWeights
        /// returns them through out parameters in the same red, green, blue order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(86)]
        void SetDropoutColorWeights(
            [In] int Red,
            [In] int Green,
            [In] int Blue
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(87)]
        void GetDropoutColorWeights(
            out int Red,
            out int Green,
            out int Blue
        );
        /// <summary>
        /// ComAliasName only records the stdole.OLE_COLOR type-library alias and does not change
        /// marshaling. The color crosses as a 32-bit unsigned value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(88)]
        void SetThumbnailImgInfo(
            [In] IImageInfo Info,
            [In, ComAliasName("stdole.OLE_COLOR")] uint Color
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(89)]
        void GetThumbnailImgInfo(
            out IImageInfo Info,
            [ComAliasName("stdole.OLE_COLOR")] out uint Color
        );
        /// <summary>
        /// Unlike the other page-taking methods, ProcessPages puts its optional Images VARIANT
        /// first. Positional callers who skip it must therefore use named arguments for the later
        /// parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(90)]
        void ProcessPages(
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object Images,
            [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string OutputFileName,
			[In, Optional, DefaultParameterValue(null)] IConverter Converter
        );
        /// <summary>
        /// SetZoneTemplate and GetZoneTemplate mirror the preprocess-template pair in shape and
        /// marshaling, storing and reading a name with an Embedded flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(93)]
        void SetZoneTemplate(
            [In, MarshalAs(UnmanagedType.BStr)] string Name,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool Embedded
        );
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(94)]
        void GetZoneTemplate(
            [MarshalAs(UnmanagedType.BStr)] out string Name,
            [MarshalAs(UnmanagedType.VariantBool)] out bool Embedded
        );
        /// <summary>
        /// DispIds need not be contiguous, and each must equal the number the component assigns,
        /// because late-bound calls look members up by it. Vtable slots still follow declaration
        /// order, not these numbers.
        /// </summary>
        [DispId(96)]
        string WorkingFileName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(96)][return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Two out BSTRs return both the entry name and a full path for an index. The index follows
        /// the same range rule as CDName.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(97)]
        void CDNameEx(
            [In] CD_TYPE Type,
            [In] int Index,
            [MarshalAs(UnmanagedType.BStr)] out string Name,
            [MarshalAs(UnmanagedType.BStr)] out string FullPath
        );
        /// <summary>
        /// Title is read and written as a BSTR, with the same null versus empty distinction as the
        /// other string setters.
        /// </summary>
        [DispId(98)]
        string Title { [MethodImpl(MethodImplOptions.InternalCall)][DispId(98)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(98)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// EnableUIMode takes a VARIANT_BOOL argument, so true crosses as -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(99)]
        void EnableUIMode([In, MarshalAs(UnmanagedType.VariantBool)] bool Enable);
        [DispId(100)]
        bool Active { [MethodImpl(MethodImplOptions.InternalCall)][DispId(100)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(100)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(101)]
        ISettingManager SettingManager { [MethodImpl(MethodImplOptions.InternalCall)][DispId(101)] get; }
        /// <summary>
        /// UniqueID is read-only. Nothing on this side checks that two documents return different
        /// values.
        /// </summary>
        [DispId(102)]
        int UniqueID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(102)] get; }
        [DispId(103)]
        LANGUAGES UILang { [MethodImpl(MethodImplOptions.InternalCall)][DispId(103)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(103)][param: In] set; }
        [DispId(108)]
        IStatistics Statistics { [MethodImpl(MethodImplOptions.InternalCall)][DispId(108)] get; }
        /// <summary>
        /// WordList is a required VARIANT, so a managed string array is sent as a SAFEARRAY. Page,
        /// Position and WordEnvLen are forwarded unchecked. The result is an ISearchText wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(109)]
        ISearchText GetFindText(
            [In] int Page,
            [In] int Position,
            [In, MarshalAs(UnmanagedType.Struct)] object WordList,
            [In] FINDTEXTFLAG Flags,
            [In] int WordEnvLen
        );
        /// <summary>
        /// GetDocumentProperty and SetDocumentProperty are keyed by a DOCUMENT_PROPERTY enum and
        /// carry every value as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(112)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentProperty([In] DOCUMENT_PROPERTY Type);
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(113)]
        void SetDocumentProperty(
            [In] DOCUMENT_PROPERTY Type,
            [In, MarshalAs(UnmanagedType.BStr)] string Value
        );
        /// <summary>
        /// ZoningFlags is a plain int like LocateZones' Flags parameter, and its bits are not
        /// validated here.
        /// </summary>
        [DispId(114)]
        int ZoningFlags { [MethodImpl(MethodImplOptions.InternalCall)][DispId(114)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(114)][param: In] set; }
        [DispId(115)]
        bool LegalPleading { [MethodImpl(MethodImplOptions.InternalCall)][DispId(115)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(115)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(116)]
        bool SingleLanguageDetection { [MethodImpl(MethodImplOptions.InternalCall)][DispId(116)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(116)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        /// <summary>
        /// CleanBuffers takes no arguments and returns nothing, so its only observable failure is a
        /// COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][DispId(117)]
        void CleanBuffers();
        [DispId(118)]
        bool FindBarZones { [MethodImpl(MethodImplOptions.InternalCall)][DispId(118)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(118)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
        /// <summary>
        /// New members must be appended after this one so that every existing vtable slot keeps its
        /// position.
        /// </summary>
        [DispId(119)]
        bool AutoZoning_FreeForm { [MethodImpl(MethodImplOptions.InternalCall)][DispId(119)][return: MarshalAs(UnmanagedType.VariantBool)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(119)][param: In, MarshalAs(UnmanagedType.VariantBool)] set; }
    }
}
