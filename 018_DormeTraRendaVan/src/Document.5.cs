/*
 * Declares the managed delegate shapes for the Document object's native entry points, one delegate
 * per method. A delegate of this kind can be bound to an unmanaged function pointer and called
 * with the raw interface pointer as its first argument. Every delegate returns the native int
 * status unchanged, and nothing here turns a failing status into an exception. Strings go through
 * the NativeBstrMarshaler custom marshaler. Options travel as enums, 16-bit shorts, 32-bit ints,
 * raw IntPtr handles or Variant values, so each signature must match its native slot parameter for
 * parameter.
 */
namespace DormeTra.RendaVan {
	public partial class Document : CoClass {
		/// <summary>
		/// The two attributes repeated on every delegate here do two things. The first hides the
		/// type from IntelliSense. The second makes runtimes with Code Access Security skip the
		/// unmanaged-code permission stack walk on each call; runtimes without Code Access Security
		/// ignore it. Flags is an out int that the native side writes, and the int return is a
		/// separate status, so read Flags only after that status shows success.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int GetZoningFlagsDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, out int Flags);

		/// <summary>
		/// Pages is marked [In], so any change the native code makes to it is not copied back to
		/// the caller's Variant.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int ImagePreprocessDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant Pages);

		/// <summary>
		/// Bitmap is handed over as a bare IntPtr with no marshaling, so the runtime neither tracks
		/// nor pins the object behind it. The caller must keep that object alive until the call
		/// returns. Page comes back as a raw native pointer that the runtime does not wrap or
		/// count, so whoever receives it owns its lifetime.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int LoadBitmapDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] System.IntPtr Bitmap, [System.Runtime.InteropServices.In] int InsertPos, out System.IntPtr Page);

		/// <summary>
		/// The MarshalType string names the string marshaler by its full strong name, and the
		/// runtime resolves that name when it builds the marshaling stub. The assembly name,
		/// version and key token must therefore match the deployed marshaler assembly, or the call
		/// fails during marshaling before reaching native code. FileName, InsertPos, IMAGEINDEX and
		/// FirstPage are positional and must follow the native order exactly.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int LoadImageDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FileName, [System.Runtime.InteropServices.In] int InsertPos, [System.Runtime.InteropServices.In] int IMAGEINDEX, out System.IntPtr FirstPage);

		/// <summary>
		/// No UnmanagedFunctionPointer attribute is applied to any delegate here, so the platform
		/// default calling convention is used, which is stdcall on 32-bit Windows. A native routine
		/// declared with another convention would unbalance the stack on x86 rather than raise a
		/// managed error.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int LoadSettingsDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string SettingFile);

		/// <summary>
		/// Flags is a plain 32-bit int, the same type GetZoningFlagsDelegate writes out, so a value
		/// read there can be passed here without conversion. Flags must come before Pages, as the
		/// native signature expects.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int LocateZonesDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int Flags, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant Pages);

		/// <summary>
		/// The document name goes through a custom marshaler rather than the runtime's built-in
		/// string conversion. That marshaler, not the runtime, therefore decides how a null or
		/// empty name is converted.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int OpenDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string DocName);

		/// <summary>
		/// This call combines three marshaling kinds: Images goes as a Variant, OutputFileName
		/// through the custom string marshaler, and Converter as an untouched IntPtr. Converter
		/// must stay valid for the whole native call, because nothing on the managed side holds the
		/// object it points to.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int ProcessPagesDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant Images, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string OutputFileName, [System.Runtime.InteropServices.In] System.IntPtr Converter);

		/// <summary>
		/// This delegate has the same parameter shape as ImagePreprocessDelegate and
		/// LocateZonesDelegate's Pages argument. Even so, C# delegate types are not convertible to
		/// one another, so each native slot needs its own declared type.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int RecognizeDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant Pages);

		/// <summary>
		/// Unlike OpenDelegate, the document name here is a Variant and not a string. It is
		/// therefore converted by Variant marshaling, not by the custom string marshaler.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SaveDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant DocName);

		/// <summary>
		/// Format is passed as the underlying integer of the IMF_FORMAT enum. The five trailing
		/// Variants follow it in a fixed order that the native side reads by position: MultiPage,
		/// Range, NumberingBase, NumberingDigits, IMAGEINDEX. Swapping two of them still compiles,
		/// because they share one type, but the values land in the wrong parameters.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SaveImagesDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FileName, [System.Runtime.InteropServices.In] DormeTra.RendaVan.IMF_FORMAT Format, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant MultiPage, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant Range, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant NumberingBase, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant NumberingDigits, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant IMAGEINDEX);

		/// <summary>
		/// This delegate has the same shape as LoadSettingsDelegate, one setting-file string after
		/// the interface pointer, so the same marshaler rules apply to both.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SaveSettingsDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string SettingFile);

		/// <summary>
		/// UsedScanner is passed through as a raw pointer. FirstPage is returned the same way
		/// LoadImageDelegate returns it, as an unwrapped native pointer whose lifetime the receiver
		/// must handle.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int ScanImageDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] System.IntPtr UsedScanner, [System.Runtime.InteropServices.In] int InsertPos, out System.IntPtr FirstPage);

		/// <summary>
		/// The value is a 16-bit short. Declaring it as bool instead would, by default, marshal a
		/// 4-byte Win32 BOOL and change the width the native side reads, so the short type must be
		/// kept.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetActiveDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// The AutoZoning setters do not share one width. Column, Graphics and Table take a 32-bit
		/// int, while Form and FreeForm take a 16-bit short, so each must be called with its own
		/// declared type.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetAutoZoning_ColumnDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		/// <summary>
		/// A caller holding an int must cast it to short. In an unchecked context that cast
		/// truncates silently: 40000 becomes -25536, which is what the native side then receives.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetAutoZoning_FormDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetAutoZoning_FreeFormDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// The value is a 32-bit int like the Column setter's, and no managed range check happens
		/// before the call, so the value is passed exactly as given.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetAutoZoning_GraphicsDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetAutoZoning_TableDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		/// <summary>
		/// This setter takes the same IMG_CONVERSION enum as SetConversionDelegate, so both accept
		/// the same set of values by type.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetBinarizationDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.IMG_CONVERSION value);

		/// <summary>
		/// Brightness is a plain int passed unchecked. A managed caller gets no error for an
		/// out-of-range value unless the native status reports one.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetBrightnessDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		/// <summary>
		/// This threshold is a separate int from the brightness setter above. Each value goes
		/// through its own native call.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetBrightnessThresholdDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetCheckDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// The enum travels as its underlying integer. Changing IMG_CONVERSION's underlying type
		/// would change the width the native side reads for both this setter and
		/// SetBinarizationDelegate.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetConversionDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.IMG_CONVERSION value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetCorrectionDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// C# enums accept any value of their underlying type, so a cast number outside
		/// IMG_DECOMP's named members still passes through this delegate to native code.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDecompMethodDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.IMG_DECOMP value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDefaultFillingMethodDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.FILLINGMETHOD value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDefaultRecognitionModuleDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.RECOGNITIONMODULE value);

		/// <summary>
		/// This is the only setter with no argument besides the interface pointer. The int status
		/// is its only result.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDefaultsDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface);

		/// <summary>
		/// The value is an IMG_DESKEW enum passed by its integer value. As with the other enum
		/// setters, the enum's underlying type fixes the width on the native side.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDeskewDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.IMG_DESKEW value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDespeckleModeDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// Type selects which document property to set, and Value carries the text. The enum comes
		/// first and the string second, matching the native order.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDocumentPropertyDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.DOCUMENT_PROPERTY Type, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDownSampleDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// Red, Green and Blue are three separate ints read by position, not one packed color. A
		/// call with weights 30, 59 and 11 therefore passes them in exactly that order, and
		/// reordering the arguments swaps channels without any error.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetDropoutColorWeightsDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int Red, [System.Runtime.InteropServices.In] int Green, [System.Runtime.InteropServices.In] int Blue);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetFaxCorrectionDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// The filter is chosen here by a CHR_FILTER enum, while SetFilterPlusDelegate below takes
		/// a string. The two are distinct native entry points with different marshaling.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetFilterDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.CHR_FILTER value);

		/// <summary>
		/// This string goes through the same custom marshaler and strong-name lookup as every other
		/// string parameter in this class.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetFilterPlusDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetFindBarZonesDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// HNR box height, space and width are each set by their own int call, so changing all
		/// three takes three separate native calls, each returning its own status.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetHNRBoxHeightDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetHNRBoxSpaceDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetHNRBoxWidthDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		/// <summary>
		/// The value is a 16-bit short like the other on/off-style setters, while the related box
		/// dimensions are 32-bit ints.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetHNRSpaceIncludedDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// HNR_STYLE is passed by its underlying integer value.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetHNRStyleDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.HNR_STYLE value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetInversionDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.IMG_INVERT value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetKeepOCRImageDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// This setter is a separate short-valued call from SetKeepOCRImageDelegate, and each is
		/// set independently.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetKeepOriginalImageDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// The value is a string, unlike the enum-typed SetSpellLanguageDelegate and
		/// SetUILangDelegate, so it goes through the custom string marshaler.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetLanguagePlusDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetLegalPleadingDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetLookForHeaderFooterDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetLookForHyperlinksDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetMORFaxDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// The symbol is passed as a string through the custom marshaler, so how a multi-character
		/// or empty value is converted is up to that marshaler.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetMissingSymbolDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetNongriddedTableDetectDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// The thread count is a 32-bit int passed without managed validation, so zero or negative
		/// values reach native code unchanged.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetOCRThreadCountDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetOMRFillDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// The value is an OMR_FRAME enum passed by its integer value. SetOMRFillDelegate and
		/// SetOMRSensitivityDelegate are separate calls with their own types.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetOMRFrameDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.OMR_FRAME value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetOMRSensitivityDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.OMR_SENSE value);

		/// <summary>
		/// This delegate shares its shape, a name string followed by a short Embedded, with
		/// SetTrainingDataDelegate. Keep the parameter order, because the native side reads them by
		/// position.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetPreprocessTemplateDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name, [System.Runtime.InteropServices.In] short Embedded);

		/// <summary>
		/// This has the same string-marshaling shape as SetMissingSymbolDelegate but binds to a
		/// different native slot.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetRejectionSymbolDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetResEnhancementDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.IMG_RESENH value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetRetainColorsDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.RETAINCOLOR value);

		/// <summary>
		/// IMG_ROTATE is passed by its underlying integer value, like the other image-setting enums
		/// in this class.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetRotationDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.IMG_ROTATE value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetSingleLanguageDetectionDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] short value);

		/// <summary>
		/// Slope is a plain int with no managed range check.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetSlopeDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] int value);

		/// <summary>
		/// SetSpellLanguageDelegate and SetUILangDelegate take the same LANGUAGES enum, so both
		/// receive the same integer for a given member.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetSpellLanguageDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.LANGUAGES value);

		/// <summary>
		/// ComAliasName only records stdole.OLE_COLOR as metadata. The color is marshaled as a
		/// plain 32-bit unsigned value, and Info is passed as a raw pointer the caller must keep
		/// valid for the call.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetThumbnailImgInfoDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] System.IntPtr Info, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.ComAliasName("stdole.OLE_COLOR")] uint Color);

		/// <summary>
		/// The title is sent through the custom string marshaler, so the marshaler assembly named
		/// in MarshalType must be loadable for this call to run.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetTitleDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string value);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetTradeOffDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.RMTRADEOFF value);

		/// <summary>
		/// The shape matches SetPreprocessTemplateDelegate: a name string, then a 16-bit short
		/// Embedded.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetTrainingDataDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name, [System.Runtime.InteropServices.In] short Embedded);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetUILangDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] DormeTra.RendaVan.LANGUAGES value);

		/// <summary>
		/// SectionName is a Variant, so unlike Name it bypasses the custom string marshaler and
		/// goes through Variant marshaling. The three arguments must stay in this order.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetUserDictionaryDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name, [System.Runtime.InteropServices.In] short Embedded, [System.Runtime.InteropServices.In] DormeTra.RendaVan.NativeMarshalers.Variant SectionName);

		/// <summary>
		/// The handle is pointer-sized, 4 bytes in a 32-bit process and 8 in a 64-bit one, so it
		/// must stay IntPtr rather than int for the native side to receive the full value.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal delegate int SetWindowHandleDelegate([System.Runtime.InteropServices.In] System.IntPtr pInterface, [System.Runtime.InteropServices.In] System.IntPtr value);
	}
}
