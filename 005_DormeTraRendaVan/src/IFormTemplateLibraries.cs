/*
 * Declares the managed view of an unmanaged engine's COM object model: a collection of
 * form-template libraries, each library a collection of form templates, callback interfaces
 * reporting additions, removals and renames, and an image object with processing, rendering and
 * detection operations. None of these interfaces has managed code behind it; every call goes
 * through the runtime's COM wrapper to the engine. Libraries are reached through the collection's
 * Add or Open, and templates through a library's Add, indexer or ItemByUniqueID. For these
 * vtable-based imports, member order is the call layout, so moving, adding or deleting a member
 * shifts every later slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Dual interface, so the engine is reachable both through the vtable, in the declared member
    /// order, and through IDispatch by the DispId values; keep both in step with the engine's type
    /// library.
    /// </summary>
    [ComImport, Guid("79FDA105-7E06-4D58-A1CF-323EFB29086C"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IFormTemplateLibraries
    {
        /// <summary>
        /// DispId -4 is the standard enumerator id, and the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which lets foreach walk the libraries.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 is the default member, so late-bound callers reach this indexer without naming
        /// it.
        /// </summary>
        IFormTemplateLibrary this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            get;
        }

        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        /// <summary>
        /// Returns the engine that owns this collection, the same property type exposed by
        /// libraries and images.
        /// </summary>
        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        /// <summary>
        /// The name crosses as a BSTR, and the created library comes back as the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        IFormTemplateLibrary Add([In, MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// The argument is marshaled as a VARIANT, so the engine receives the boxed value's runtime
        /// type and decides what it identifies.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Item);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        void RemoveAll();

        /// <summary>
        /// The last three parameters are optional in C#; omitted ones are sent as null, null and
        /// false, with Editable converted to VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        IFormTemplateLibrary Open([In, MarshalAs(UnmanagedType.BStr)] string Library, [Optional, DefaultParameterValue(null), In] IDocument EmbeddingDocument, [Optional, DefaultParameterValue(null), In] ISettingManager SettingManager, [Optional, DefaultParameterValue(false), In, MarshalAs(UnmanagedType.VariantBool)] bool Editable);

        /// <summary>
        /// Looks a library up by a pointer-sized identifier of the same type as
        /// IFormTemplateLibrary.UniqueID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        IFormTemplateLibrary ItemByUniqueID([In] IntPtr ID);
    }

    /// <summary>
    /// Callback interface derived from IUnknown only, so calls are bound by vtable order and not by
    /// the DispIds shown.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation), Guid("9CB8C621-F4CF-49C1-A6D3-5EA2190F568A")]
    internal interface IFormTemplateLibrariesEvents
    {
        /// <summary>
        /// Each notification passes the library object together with its UniqueID, letting a
        /// listener match it against ItemByUniqueID results.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        void FireLibraryAdded([In] IFormTemplateLibrary FormTemplateLibrary, [In] IntPtr UniqueID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        void FireLibraryRemoved([In] IFormTemplateLibrary FormTemplateLibrary, [In] IntPtr UniqueID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(102)]
        void FireLibraryNameChanged([In] IFormTemplateLibrary FormTemplateLibrary, [In] IntPtr UniqueID, [In, MarshalAs(UnmanagedType.BStr)] string Name);
    }

    /// <summary>
    /// Holds the templates of one library and follows the same collection pattern as
    /// IFormTemplateLibraries: enumerator, default indexer, Count and Engine, plus persistence and
    /// matching.
    /// </summary>
    [ComImport, Guid("57468737-0167-48EE-9A8F-20FF2A10EE8C"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    internal interface IFormTemplateLibrary
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();

        IFormTemplate this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            get;
        }

        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        /// <summary>
        /// Pointer-sized identifier read through DispId 4; the same IntPtr type is what
        /// ItemByUniqueID and the event callbacks carry.
        /// </summary>
        IntPtr UniqueID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        /// <summary>
        /// Read-only here; the value is converted from VARIANT_BOOL.
        /// </summary>
        bool Editable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool Dirty
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        /// <summary>
        /// Name is the only property in this interface with both getter and setter, and both share
        /// DispId 6 as property get and put.
        /// </summary>
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Takes the same library string, embedding document and setting manager as
        /// IFormTemplateLibraries.Open, and the two optional arguments default to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        void Save([In, MarshalAs(UnmanagedType.BStr)] string Library, [Optional, DefaultParameterValue(null), In] IDocument EmbeddingDocument, [Optional, DefaultParameterValue(null), In] ISettingManager SettingManager);

        /// <summary>
        /// PageOrTemplateFile is sent as a VARIANT, so the engine decides from its runtime type how
        /// to use it; an omitted Folder is sent as the string "0".
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        IFormTemplate Add([In, MarshalAs(UnmanagedType.Struct)] object PageOrTemplateFile, [Optional, In, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("0")] string Folder);

        /// <summary>
        /// As with the collection's Remove, the argument crosses as a VARIANT and the engine
        /// interprets its type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object IndexOrFormTemplate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        IFormTemplate ItemByUniqueID([In] IntPtr ID);

        /// <summary>
        /// Only Page is required; omitted arguments arrive as "0" for Folder and Name and -1 for
        /// FirstPage and LastPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        IMatchingFormTemplates Match([In] IPage Page, [Optional, In, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("0")] string Folder, [Optional, In, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("0")] string Name, [Optional, DefaultParameterValue(-1), In] int FirstPage, [Optional, DefaultParameterValue(-1), In] int LastPage);
    }

    /// <summary>
    /// Also derived from IUnknown only, so these notifications are bound by their position in the
    /// vtable.
    /// </summary>
    [ComImport, Guid("E8B5F71A-4A2B-4805-8413-637A1431DA78"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    internal interface IFormTemplateLibraryEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        void FireTemplateAdded([In] IFormTemplate FormTemplate, [In] IntPtr UniqueID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        void FireTemplateRemoved([In] IFormTemplate FormTemplate, [In] IntPtr UniqueID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(102)]
        void FireTemplateNameChanged([In] IFormTemplate FormTemplate, [In] IntPtr UniqueID, [In, MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(103)]
        void FireTemplateFolderChanged([In] IFormTemplate FormTemplate, [In] IntPtr UniqueID, [In, MarshalAs(UnmanagedType.BStr)] string Folder);

        /// <summary>
        /// Unlike the other notifications, this one reports an int page value instead of a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(104)]
        void FireTemplatePageChanged([In] IFormTemplate FormTemplate, [In] IntPtr UniqueID, [In] int Page);
    }

    /// <summary>
    /// Dual interface for a single image: queries, conversions, geometry transforms, cleanup,
    /// detection and rendering to a device or to memory.
    /// </summary>
    [ComImport, Guid("41AABC25-15F4-4BE7-A93B-24F4170545F3"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IImage
    {
        /// <summary>
        /// Like Paletted, Palette and Render, the image selector is optional and defaults to
        /// IMAGEINDEX value 2 when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        IImageInfo ImageInfo([In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX Image);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Paletted([In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX Image);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Palette([In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX Image);

        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        IDocument Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
        }

        /// <summary>
        /// Write-only property, so the resolution can be set through this interface but not read
        /// back.
        /// </summary>
        IPROSIZE Resolution
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(75)]
            [param: In]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool MatchFileFormat([In] IMF_FORMAT ImgFileFormat);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        IMemoryBitmap GetToMemory([In] IMAGEINDEX Image, [In] ref IPRORECT Rect);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        IPROPOINT TransformCoordinates([In] IMAGEINDEX SrcImage, [In] ref IPROPOINT Point, [In] IMAGEINDEX DstImage);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsBlank();

        /// <summary>
        /// The skew is returned through the out parameter as an int, the same type that Deskew
        /// accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        IMG_ROTATE DetectSkew(out int Slope);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        void Deskew([In] int Slope);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        void Despeckle();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        void Invert([In] ref IPRORECT Rect);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        void Rotate([In] IMG_ROTATE Rotation);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        void Convert2BW([In] IMG_CONVERSION Conversion, [In, Optional, DefaultParameterValue(50)] int Brightness, [In, Optional, DefaultParameterValue(127)] int Threshold, [In, Optional, DefaultParameterValue((IMG_RESENH)0)] IMG_RESENH ResolEnh);

        /// <summary>
        /// Source and destination rectangles are passed by value, while the device context crosses
        /// as a raw pointer-sized handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        void Render([In] IntPtr DC, [In] IPRORECT SourceRect, [In] IPRORECT DestRect, [In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX Image);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        IMemoryBitmap RenderToMemory([In] IPRORECT SourceRect, [In] IPROSIZE DestSize, [In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX Image);

        /// <summary>
        /// Both results come back through out parameters; Source is a BSTR converted to a managed
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        void GetOrigin([MarshalAs(UnmanagedType.BStr)] out string Source, out int PageNamber);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        void DespeckleByMethod([In] ref IPRORECT Rect, [In] DESPECKLE_METHOD Method, [In] int Level);

        /// <summary>
        /// The regions and the result are SAFEARRAYs of records; the returned array has the element
        /// type RemovePunchHoles expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(70)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
        IPRORECT[] DetectPunchHoles([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] IPRORECT[] ROIs, [In] int MinDiameter, [In] int MaxDiameter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64)]
        void RemovePunchHoles([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] IPRORECT[] Holes);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65)]
        void RemoveBorders([In] int MaxWidth);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(66)]
        void AutoCrop([In] int LeftRightMargin, [In] int TopBottomMargin, [In] int Flags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(67)]
        void Erode([In] ERO_DIL_TYPE Type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(68)]
        void Dilate([In] ERO_DIL_TYPE Type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        void Convert([In] int BitsPerPixel, [In] int Flags);

        /// <summary>
        /// Color is a 32-bit OLE_COLOR value passed as an unsigned int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(71)]
        void Fill([In] ref IPRORECT Rect, [In, ComAliasName("stdole.OLE_COLOR")] uint Color, [In] FILLAREA_FLAGS Flags);

        /// <summary>
        /// Every rendering setting is explicit, with the Strict flag converted to VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(72)]
        IMemoryBitmap RenderToMemoryByParams([In] IPRORECT SourceRect, [In] IPROSIZE DestSize, [In] IMAGEINDEX Image, [In] IMG_STRETCHMODE StretchMode, [In] IMG_LINEORDER LineOrder, [In] IMG_RGBORDER RGBOrder, [In, MarshalAs(UnmanagedType.VariantBool)] bool Strict);

        /// <summary>
        /// Copy and Merge take target and source rectangles by reference, with a second IImage as
        /// the pixel source.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(73)]
        void Copy([In] ref IPRORECT RectTarget, [In] IImage ImageSource, [In] ref IPRORECT RectSource);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(74)]
        void Merge([In] ref IPRORECT RectTarget, [In] IImage ImageSource, [In] ref IPRORECT RectSource, [In, ComAliasName("stdole.OLE_COLOR")] uint Color);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(76)]
        IRemovedLines RemoveLines([In] ref IPRORECT Rect);

        /// <summary>
        /// Returns the located areas as a SAFEARRAY of rectangle records.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(77)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
        IPRORECT[] LocateHandWriting([In] ref IPRORECT Rect);
    }
}
