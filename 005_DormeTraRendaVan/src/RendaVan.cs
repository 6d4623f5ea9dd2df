/*
 * Declares the early-bound COM interfaces that .NET code uses to call a native component, plus one
 * public enum. IImageFiles is a collection whose Add, indexer and Create methods hand back
 * IImageFile objects. IImageFile works on the pages of one image, gives per-page IImageInfo, and
 * takes or returns IMemoryBitmap and IRemovedLines objects. ILinks is a second collection that
 * yields ILink items. Most of these interfaces expose an Engine property that leads back to
 * IEngine. Every member is an InternalCall stub: the runtime routes the call through COM to the
 * native object, and no managed state is kept here.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// The Guid must equal the IID the native server implements, because casting a COM object to
	/// this interface sends QueryInterface with it. With InterfaceIsDual, early-bound calls use
	/// vtable slots in declaration order after the IDispatch methods. Members therefore must not be
	/// reordered, inserted or removed, even though their DispIds are not sequential.
	/// </summary>
	[Guid("D9FA99ED-F738-4E77-9819-0D6203CB59E4")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	internal interface IImageFiles
	{
		/// <summary>
		/// DispId -4 is the standard enumeration id. The custom marshaler wraps the returned
		/// IEnumVARIANT as an IEnumerator, so a foreach over this interface works by pattern. Each
		/// item comes back as object and must be cast.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IEnumerator GetEnumerator();

		/// <summary>
		/// DispId 0 makes this the default member for late-bound callers. The native server decides
		/// which index value selects the first item; nothing here checks the range.
		/// </summary>
		[DispId(0)]
		IImageFile this[[In] int Index]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1)]
		int Count
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(2)]
		IEngine Engine
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The name crosses as a BSTR. The returned IImageFile is the handle for all later page
		/// work on that file.
		/// </summary>
		[DispId(50)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IImageFile Add([In] [MarshalAs(UnmanagedType.BStr)] string FileName);

		/// <summary>
		/// Item is marshaled as a VARIANT, so any boxed value can be passed. Which kinds the server
		/// accepts is up to the native side.
		/// </summary>
		[DispId(51)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Remove([In] [MarshalAs(UnmanagedType.Struct)] object Item);

		[DispId(52)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoveAll();

		[DispId(53)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IImageFile CreateImageFromBitmap([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] IMF_FORMAT Format, [In] IMemoryBitmap Bitmap);

		/// <summary>
		/// Page may be omitted and then defaults to 0.
		/// </summary>
		[DispId(54)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IImageFile CreateImageFromPage([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] IMF_FORMAT Format, [In] IImageFile Image, [In][Optional][DefaultParameterValue(0)] int Page);

		/// <summary>
		/// The three size properties carry DispIds 3, 5 and 4 in that order. Their vtable slots
		/// follow this declaration order, not the ids.
		/// </summary>
		[DispId(3)]
		IPROSIZE MaxPix
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(5)]
		IPROSIZE MaxInch
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(4)]
		IPROSIZE MinPix
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
	}

	/// <summary>
	/// Same Guid and vtable-order rule as IImageFiles. The Page defaults differ between methods:
	/// most queries and single-page operations default to 0, while SaveAs, the page-creation and
	/// insertion calls, Clear, Invert, Rotate, Transform, Convert2BW and Deskew3D default to -1.
	/// Check each signature before omitting Page.
	/// </summary>
	[Guid("C9C86523-DD02-4CF0-824F-D3BA7BDFCA1A")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	internal interface IImageFile
	{
		[DispId(1)]
		string FileName
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(2)]
		string Name
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// VariantBool marshals the value as a 2-byte VARIANT_BOOL rather than a 4-byte Win32 BOOL.
		/// Other bool members in this file use the same setting.
		/// </summary>
		[DispId(9)]
		bool AlwaysOpen
		{
			[DispId(9)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.VariantBool)]
			get;
			[DispId(9)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.VariantBool)]
			set;
		}

		[DispId(3)]
		int PageCount
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Format, Info, Paletted and GetPalette all default Page to 0 when the caller leaves it
		/// out.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IMF_FORMAT Format([In][Optional][DefaultParameterValue(0)] int Page);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IImageInfo Info([In][Optional][DefaultParameterValue(0)] int Page);

		[DispId(6)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Paletted([In][Optional][DefaultParameterValue(0)] int Page);

		/// <summary>
		/// The palette comes back as a VARIANT unwrapped to object, and SetPalette takes the same
		/// kind of value. The shape of that value is fixed by the native side, not here.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object GetPalette([In][Optional][DefaultParameterValue(0)] int Page);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetPalette([In] int Page, [In][MarshalAs(UnmanagedType.Struct)] object Palette);

		[DispId(10)]
		IEngine Engine
		{
			[DispId(10)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// If Page is omitted, -1 is passed rather than the 0 that the query methods use.
		/// </summary>
		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In] IMF_FORMAT Format, [In][Optional][DefaultParameterValue(-1)] int Page);

		/// <summary>
		/// The rectangle is passed by reference, so the caller needs a variable, not a literal.
		/// Page has no default here.
		/// </summary>
		[DispId(51)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SaveArea([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In] IMF_FORMAT Format, [In] int Page, [In] ref IPRORECT Rect);

		[DispId(52)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IMemoryBitmap CreateMemoryBitmap([In][Optional][DefaultParameterValue(0)] int Page);

		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IMemoryBitmap CreateMemoryBitmapArea([In] int Page, [In] ref IPRORECT Rect);

		/// <summary>
		/// Both optional arguments can be omitted. In that case Page is -1 and DstFormat is
		/// IMF_NATIVE.
		/// </summary>
		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void CreatePage([In] IImageInfo Info, [In][Optional][DefaultParameterValue(-1)] int Page, [In][Optional][DefaultParameterValue(IMF_FORMAT.IMF_NATIVE)] IMF_FORMAT DstFormat);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(55)]
		void CreatePageFromBitmap([In] IMemoryBitmap Bitmap, [In][Optional][DefaultParameterValue(-1)] int Page, [In][Optional][DefaultParameterValue(IMF_FORMAT.IMF_NATIVE)] IMF_FORMAT DstFormat);

		[DispId(56)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UpdatePageFromBitmap([In] IMemoryBitmap Bitmap, [In][Optional][DefaultParameterValue(0)] int Page, [In][Optional][DefaultParameterValue(IMF_FORMAT.IMF_NATIVE)] IMF_FORMAT DstFormat);

		/// <summary>
		/// SrcPage defaults to -1 and DstFormat to IMF_NATIVE. SrcImage can be any IImageFile
		/// obtained from the collection.
		/// </summary>
		[DispId(57)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AppendPage([In] IImageFile SrcImage, [In][Optional][DefaultParameterValue(-1)] int SrcPage, [In][Optional][DefaultParameterValue(IMF_FORMAT.IMF_NATIVE)] IMF_FORMAT DstFormat);

		[DispId(58)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void InsertPage([In] int Page, [In] IImageFile SrcImage, [In][Optional][DefaultParameterValue(-1)] int SrcPage, [In][Optional][DefaultParameterValue(IMF_FORMAT.IMF_NATIVE)] IMF_FORMAT DstFormat);

		/// <summary>
		/// Unlike AppendPage and InsertPage, SrcPage has no default here and must always be
		/// supplied.
		/// </summary>
		[DispId(59)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UpdatePage([In] int Page, [In] IImageFile SrcImage, [In] int SrcPage, [In][Optional][DefaultParameterValue(IMF_FORMAT.IMF_NATIVE)] IMF_FORMAT DstFormat);

		[DispId(60)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DeletePage([In] int Page);

		[DispId(61)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Pack();

		[DispId(62)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		bool IsBlank([In][Optional][DefaultParameterValue(0)] int Page);

		[DispId(63)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Clear([In] ref IPRORECT Rect, [In][Optional][DefaultParameterValue(-1)] int Page);

		[DispId(64)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Invert([In] ref IPRORECT Rect, [In][Optional][DefaultParameterValue(-1)] int Page);

		[DispId(65)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Rotate([In] IMG_ROTATE Rotation, [In][Optional][DefaultParameterValue(-1)] int Page);

		/// <summary>
		/// BitsPerPixel and the by-reference Size go first. Page defaults to -1, unlike
		/// TransformByPoints and TransformByMatrix, which default to 0.
		/// </summary>
		[DispId(66)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Transform([In] int BitsPerPixel, [In] ref IPROSIZE Size, [In][Optional][DefaultParameterValue(-1)] int Page);

		[DispId(67)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void TransformPalette([In] ref IPROSIZE Size, [In][Optional][DefaultParameterValue(-1)] int Page);

		/// <summary>
		/// Original and Transformed are marshaled as VARIANTs, so the point data crosses as boxed
		/// objects.
		/// </summary>
		[DispId(68)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void TransformByPoints([In][MarshalAs(UnmanagedType.Struct)] object Original, [In][MarshalAs(UnmanagedType.Struct)] object Transformed, [In] ref IPROSIZE Size, [In][Optional][DefaultParameterValue(0)] int Page);

		/// <summary>
		/// The eight coefficients are matched by position in the order M00, M01, M02, M10, M11,
		/// M12, M20, M21, so swapped arguments give a different transform without any error.
		/// </summary>
		[DispId(69)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void TransformByMatrix([In] double M00, [In] double M01, [In] double M02, [In] double M10, [In] double M11, [In] double M12, [In] double M20, [In] double M21, [In] ref IPROSIZE Size, [In][Optional][DefaultParameterValue(0)] int Page);

		/// <summary>
		/// When only Conversion is given, the call passes Brightness 50, Threshold 127, ResolEnh
		/// RE_NO and Page -1.
		/// </summary>
		[DispId(70)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Convert2BW([In] IMG_CONVERSION Conversion, [In][Optional][DefaultParameterValue(50)] int Brightness, [In][Optional][DefaultParameterValue(127)] int Threshold, [In][Optional][DefaultParameterValue(IMG_RESENH.RE_NO)] IMG_RESENH ResolEnh, [In][Optional][DefaultParameterValue(-1)] int Page);

		/// <summary>
		/// Slope is written through the out parameter, and the rotation value is returned
		/// separately. Slope is an int, the same type Deskew accepts.
		/// </summary>
		[DispId(71)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IMG_ROTATE DetectSkew(out int Slope, [In][Optional][DefaultParameterValue(0)] int Page);

		[DispId(72)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Deskew([In] int Slope, [In][Optional][DefaultParameterValue(0)] int Page);

		[DispId(73)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Deskew3D([In][Optional][DefaultParameterValue(-1)] int Page);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(74)]
		void Despeckle([In][Optional][DefaultParameterValue(0)] int Page);

		/// <summary>
		/// Rect is by reference and Page defaults to 0. The result is a separate IRemovedLines
		/// object.
		/// </summary>
		[DispId(75)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IRemovedLines RemoveLines([In] ref IPRORECT Rect, [In][Optional][DefaultParameterValue(0)] int Page);

		/// <summary>
		/// UniqueID is declared last despite its DispId of 11, and must stay last to keep its
		/// vtable slot.
		/// </summary>
		[DispId(11)]
		int UniqueID
		{
			[DispId(11)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}

	/// <summary>
	/// Width, Height, both DPI values and BitsPerPixel are read-write, while BytesPerLine is
	/// read-only. Instances come from IImageFile.Info and are passed back into CreatePage.
	/// </summary>
	[Guid("15747927-D009-4905-9C3D-70BB544B7B8B")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	internal interface IImageInfo
	{
		[DispId(1)]
		int Width
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(2)]
		int Height
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(3)]
		int DPIX
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(4)]
		int DPIY
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		/// <summary>
		/// BytesPerLine has only a getter, so it is computed or kept by the native object and
		/// cannot be set from here.
		/// </summary>
		[DispId(5)]
		int BytesPerLine
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(6)]
		int BitsPerPixel
		{
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
	}

	/// <summary>
	/// Read-only description of one link. Apart from Image, which takes an argument, every member
	/// is a getter.
	/// </summary>
	[Guid("191F9B23-B3B3-4A5E-8A10-ABF80292DD17")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	internal interface ILink
	{
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1)]
		string IID
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Capa is passed through as a raw int. Its bit meanings are not defined in this file.
		/// </summary>
		[DispId(3)]
		int Capa
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(4)]
		IEngine Engine
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The result is a COM IStream from System.Runtime.InteropServices.ComTypes. The Large flag
		/// crosses as a VARIANT_BOOL.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IStream Image([In][MarshalAs(UnmanagedType.VariantBool)] bool Large);

		[DispId(6)]
		string Description
		{
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

	/// <summary>
	/// Follows the same collection pattern as IImageFiles: DispId -4 enumeration, a default-member
	/// indexer, Count and Engine.
	/// </summary>
	[Guid("5223BD24-F6D0-4212-A93C-855238E0FF04")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	internal interface ILinks
	{
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();

		[DispId(0)]
		ILink this[[In] int Index]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1)]
		int Count
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(2)]
		IEngine Engine
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}


	// ReSharper disable once InconsistentNaming
	public enum IMAGEINDEX
	{
		/// <summary>
		/// The explicit -1 is set apart from the defined indexes. The next member, with no
		/// initializer, starts at 0.
		/// </summary>
		II_UNDEFINED = -1,
		II_BGLAYER,
		II_ORIGINAL,
		II_CURRENT,
		II_BW,
		II_OCR,
		II_THUMBNAIL,
		II_OUTPUT,
		II_HANDPRINT_BW,
		/// <summary>
		/// Implicit numbering makes II_BGLAYER 0 through II_HANDPRINT_BW 7, so II_SIZE is 8, equal
		/// to the number of members from 0 to 7. Inserting a member before it shifts every later
		/// value and changes II_SIZE.
		/// </summary>
		II_SIZE,
		/// <summary>
		/// The numbering jumps here, so II_RESERVED1 is 100 and II_RESERVED2 is 101, apart from the
		/// 0 to 8 run.
		/// </summary>
		II_RESERVED1 = 100,
		II_RESERVED2
	}
}
