/*
 * Declares managed views of a COM type library so .NET code can call into OCR zone-collection and
 * page objects through dual interfaces, and defines the plain structs that cross that boundary as
 * records. ComImport interfaces are bound by GUID to objects the COM side already exposes, and
 * calls go through vtable slots that follow each interface's declaration order. Rectangles travel
 * into page methods by ref, and character data returns as SAFEARRAYs of records. Members must
 * therefore keep their order, types and marshalling attributes exactly, or calls land in the wrong
 * slot or misread memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.CompilerServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Being dual, this interface can be reached both by vtable (slots in declaration order after
    /// the IDispatch methods) and by IDispatch through the DispIds. FNonExtensible tells late-bound
    /// callers that no members beyond these are added at run time.
    /// </summary>
    [ComImport, Guid("36E020E0-7C1C-4CC3-B027-9B7D6893AA98"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    internal interface IOCRZones
    {
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM; the custom marshaler wraps the returned IEnumVARIANT as an
        /// IEnumerator, which is what lets a foreach loop run over the collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, making this indexer the default member that late-bound callers
        /// reach with a plain index expression.
        /// </summary>
        [DispId(0)]
        IOCRZone this[[In] int __unnamed000]
        {
            get;
        }
        [DispId(102)]
        int Count
        {
            get;
        }
        [DispId(100)]
        IEngine Engine
        {
            get;
        }
        [DispId(101)]
        IDocument Document
        {
            get;
        }
        /// <summary>
        /// Looks a zone up by an int ID value rather than by the position the indexer takes.
        /// </summary>
        [DispId(110)]
        IOCRZone ItemByUniqueID([In] int ID);
    }

    /// <summary>
    /// Structs here cross COM as user-defined records, so field order, field types and their
    /// marshalling must match the type library's record layout. The Guid identifies the record when
    /// it sits inside a SAFEARRAY of VT_RECORD.
    /// </summary>
    [Guid("5DB72206-F009-49A8-8907-13F544010E28"), ComVisible(true)]
    public struct IPROCHARACTER
    {
        public int left;
        public int top;
        public int Width;
        public int Height;
        public int Code;
        public int BaseLine;
        public int Confidence;
        public int FontSize;
        public int Font;
        public int Data;
        public int Language;
        public int Language2;
        /// <summary>
        /// OLE_COLOR is an unsigned 32-bit value, hence uint; ComAliasName keeps the type-library
        /// alias visible to tools that read the metadata.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        public uint ForeColor;
        [ComAliasName("stdole.OLE_COLOR")]
        public uint BackColor;
        public int SpaceCount;
        public int SpaceType;
        /// <summary>
        /// The SAFEARRAY of VT_I2 (16-bit integers) and the SAFEARRAY of BSTR that follows make
        /// this struct non-blittable, so the interop marshaller must convert it rather than pin it.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I2)]
        public short[] Guesses;
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        public string[] Suggestions;
        /// <summary>
        /// VARIANT_BOOL is 16 bits with -1 for true, unlike the 4-byte Win32 BOOL that bool would
        /// marshal as by default.
        /// </summary>
        [MarshalAs(UnmanagedType.VariantBool)]
        public bool CertainWord;
        public int padding;
    }

    /// <summary>
    /// Fields run top before left here, the reverse of IPROCHARACTER, so set them by name rather
    /// than by position when building one. The eight byte fields for per-side style and width
    /// follow the five uint colors.
    /// </summary>
    [Guid("B8717440-B893-427E-ADDE-03E44F002365"), ComVisible(true)]
    public struct IPROFRAME
    {
        public int top;

        public int left;

        public int Width;

        public int Height;

        [ComAliasName("stdole.OLE_COLOR")]
        public uint BackColor;

        [ComAliasName("stdole.OLE_COLOR")]
        public uint leftcolor;

        [ComAliasName("stdole.OLE_COLOR")]
        public uint topcolor;

        [ComAliasName("stdole.OLE_COLOR")]
        public uint rightcolor;

        [ComAliasName("stdole.OLE_COLOR")]
        public uint bottomcolor;

        public byte leftstyle;

        public byte topstyle;

        public byte rightstyle;

        public byte bottomstyle;

        public byte leftwidth;

        public byte topwidth;

        public byte rightwidth;

        public byte bottomwidth;
    }

    /// <summary>
    /// Two int coordinates in the same order as the type library's point record.
    /// </summary>
    [Guid("7B4CB225-CE64-4B52-BFE7-33BB2BFAD6CF"), ComVisible(true)]
    public struct IPROPOINT
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// Passed by ref into SaveImageArea and DetectDropoutColorWeights and filled through out by
    /// RecommendUserZone. It stores origin plus size, so the right edge is left + Width; for
    /// example left 10 and Width 50 give a right edge of 60.
    /// </summary>
    [Guid("00C69B14-FF9E-4709-B197-8A87B9F57154"), ComVisible(true)]
    public struct IPRORECT
    {
        public int top;

        public int left;

        public int Width;

        public int Height;
    }

    /// <summary>
    /// Width and height as two ints, named cx and cy.
    /// </summary>
    [Guid("72E85A04-2465-4FA1-AF50-1D080D55C160"), ComVisible(true)]
    public struct IPROSIZE
    {
        public int cx;
        public int cy;
    }

    /// <summary>
    /// Dual interface for a page object; as with IOCRZones, the vtable follows declaration order
    /// even where the DispIds skip numbers.
    /// </summary>
    [ComImport, Guid("3570D2F2-C162-48E4-9B5B-67783F5969F4"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    internal interface IPage
    {
        [DispId(0)]
        int PageNumber
        {
            get;
        }

        /// <summary>
        /// The getter repeats the DispId and marshals the result as VARIANT_BOOL; every bool
        /// property in this interface follows the same pattern.
        /// </summary>
        [DispId(1)]
        bool Active
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        [DispId(2)]
        bool Preprocessed
        {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        [DispId(3)]
        bool Recognized
        {
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        [DispId(4)]
        IImage Image
        {
            get;
        }

        [DispId(5)]
        IUserZones UserZones
        {
            get;
        }

        [DispId(6)]
        IOCRZones OCRZones
        {
            get;
        }

        [DispId(7)]
        IStatistics Statistics
        {
            get;
        }

        [DispId(8)]
        IEngine Engine
        {
            get;
        }

        [DispId(9)]
        IDocument Document
        {
            get;
        }

        [DispId(10)]
        int FrameCount
        {
            get;
        }

        /// <summary>
        /// Both arguments are optional VARIANTs; when a C# caller omits them, the compiler passes
        /// Type.Missing, which marshals as the "parameter not found" VARIANT that COM treats as
        /// omitted.
        /// </summary>
        [DispId(11)]
        ICharacters Characters(
            [In]
            [MarshalAs(UnmanagedType.Struct)]
            [Optional]
            object OCRZoneIndex,
            [In]
            [MarshalAs(UnmanagedType.Struct)]
            [Optional]
            object CellNumber);
        /// <summary>
        /// Returns the same selection as Characters but as a SAFEARRAY of VT_RECORD, converted to
        /// an IPROCHARACTER[] whose element layout must match the struct exactly.
        /// </summary>
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
        IPROCHARACTER[] CharacterArray(
            [In]
            [MarshalAs(UnmanagedType.Struct)]
            [Optional]
            object OCRZoneIndex,
            [In]
            [MarshalAs(UnmanagedType.Struct)]
            [Optional]
            object CellNumber);
        [DispId(13)]
        bool Selected
        {
            [DispId(13)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [DispId(13)]
            [param: In]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }

        [DispId(14)]
        string Note
        {
            [DispId(14)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(14)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(15)]
        bool FindAdditionalZones
        {
            [DispId(15)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [DispId(15)]
            [param: In]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }

        /// <summary>
        /// When the last two arguments are omitted, the declared defaults II_CURRENT and false are
        /// supplied.
        /// </summary>
        [DispId(16)]
        void SaveImage([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] IMF_FORMAT Format, [In] [DefaultParameterValue(IMAGEINDEX.II_CURRENT)] [Optional] IMAGEINDEX IMAGEINDEX, [In] [DefaultParameterValue(false)] [Optional] [MarshalAs(UnmanagedType.VariantBool)] bool Append);
        /// <summary>
        /// Rect is passed by reference but marked In, so the callee is only meant to read it.
        /// </summary>
        [DispId(17)]
        void SaveImageArea([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] IMF_FORMAT Format, [In] ref IPRORECT Rect, [In] [DefaultParameterValue(IMAGEINDEX.II_CURRENT)] [Optional] IMAGEINDEX IMAGEINDEX, [In] [DefaultParameterValue(false)] [Optional] [MarshalAs(UnmanagedType.VariantBool)] bool Append);
        [DispId(18)]
        IRemovedLines RemoveLines();
        [DispId(19)]
        void ImagePreprocess();
        [DispId(20)]
        void ApplyPreprocessTemplate([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.VariantBool)] bool Embedded);
        [DispId(21)]
        void ApplyZoneTemplate([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.VariantBool)] bool Embedded);
        [DispId(22)]
        void ApplyFormTemplate([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.VariantBool)] bool Embedded);
        [DispId(23)]
        void SaveFormTemplate([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.VariantBool)] bool Embedded);
        /// <summary>
        /// Returns the recommended ZONETYPE for the point (x, y) and writes the suggested bounds
        /// into Rect through out.
        /// </summary>
        [DispId(24)]
        ZONETYPE RecommendUserZone([In] int x, [In] int y, out IPRORECT Rect);

        [DispId(25)]
        void LocateZones(
            [In]
            [DefaultParameterValue(0)]
            [Optional]
            int Flags);

        [DispId(26)]
        void CreateFormTemplate();
        [DispId(27)]
        void Recognize();
        /// <summary>
        /// Both arguments can be left out; the defaults are an empty file name and a null
        /// converter.
        /// </summary>
        [DispId(28)]
        void ConvertResults([In] [MarshalAs(UnmanagedType.BStr)] [Optional] [DefaultParameterValue("")] string FileName, [In] [Optional] [DefaultParameterValue(null)] IConverter Converter);
        /// <summary>
        /// The CD methods share a CD_TYPE plus Name key. CDCount and CDName allow enumeration by
        /// index, and CDSetData and CDGetData carry the payload as a VARIANT.
        /// </summary>
        [DispId(29)]
        void CDRemove([In] CD_TYPE Type, [In] [MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(30)]
        int CDCount([In] CD_TYPE Type);
        [DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CDName([In] CD_TYPE Type, [In] int Index);
        [DispId(32)]
        void CDSetData([In] CD_TYPE Type, [In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.Struct)] object Data);
        [DispId(33)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CDGetData([In] CD_TYPE Type, [In] [MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(34)]
        void CopyPage([In] IDocument Document, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object PageIndex);
        [DispId(35)]
        void MovePage([In] IDocument Document, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object PageIndex);
        [DispId(36)]
        void DetectFillingMethod();
        /// <summary>
        /// The three weights come back through out parameters, while Rect is read-only input
        /// selecting the area to examine.
        /// </summary>
        [DispId(37)]
        void DetectDropoutColorWeights(out int WRed, out int WGreen, out int WBlue, [In] ref IPRORECT Rect, [In] [DefaultParameterValue(IMAGEINDEX.II_CURRENT)] [Optional] IMAGEINDEX CSImgIndex);

        /// <summary>
        /// Returns the frame record for Index from the chosen image, which defaults to II_CURRENT.
        /// </summary>
        [DispId(38)]
        IPROFRAME GetFrameInfo(
            [In]
            int Index,
            [In]
            [DefaultParameterValue(IMAGEINDEX.II_CURRENT)]
            [Optional]
            IMAGEINDEX Image);
        [DispId(39)]
        void ConvertToDirectTXT([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] DTXTOUTPUTFORMATS Format);
        /// <summary>
        /// DispIds 40 and 41 are not used; IDispatch callers match on the id, but vtable callers
        /// depend only on position, so this property's slot comes right after ConvertToDirectTXT.
        /// </summary>
        [DispId(42)]
        bool KeepZoneOrder
        {
            [DispId(42)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [DispId(42)]
            [param: In]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }

        [DispId(43)]
        bool Bookmarked
        {
            [DispId(43)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [DispId(43)]
            [param: In]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }

        [DispId(44)]
        int State
        {
            get;
        }

        [DispId(45)]
        int UniqueID
        {
            get;
        }

        [DispId(46)]
        IBackgroundZones BackgroundZones
        {
            get;
        }

        [DispId(47)]
        IRealTimeZoneManager RealTimeZoneManager
        {
            get;
        }

        [DispId(48)]
        PREPROCINFO PreprocessInfo
        {
            get;
        }

        /// <summary>
        /// The SAFEARRAY of VT_I4 is mapped directly onto LANGUAGES enum values, so each element is
        /// read as one enum member.
        /// </summary>
        [DispId(49)]
        LANGUAGES[] Language
        {
            [DispId(49)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
            get;
        }

        [DispId(50)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CheckFormTemplate();
        /// <summary>
        /// Returned as a SAFEARRAY of VT_RECORD; DOCCLASSIFICATIONINFO must match that record
        /// layout.
        /// </summary>
        [DispId(51)]
        DOCCLASSIFICATIONINFO[] ClassificationInfo
        {
            [DispId(51)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
            get;
        }

        /// <summary>
        /// Returns the project name as a BSTR and reports the confidence and class count through
        /// out parameters.
        /// </summary>
        [DispId(52)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassificationProject(
            out int Confidence,
            out int ClassCount);
        /// <summary>
        /// Returns the applied template name and reports its confidence and the page number through
        /// out parameters.
        /// </summary>
        [DispId(53)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAppliedTemplate(
            out int Confidence,
            out int PageNumber);
    }
}
