/*
 * Wraps one native page interface pointer as a managed object and forwards every public member to
 * a function in that interface's virtual table. The constructor reads the table slot by slot into
 * typed delegate fields, in a fixed order. Each public method or property then converts its
 * managed arguments, calls the matching delegate with the stored pointer, and passes the returned
 * HRESULT to Marshal.ThrowExceptionForHR, so native failures arrive as exceptions. Arguments cross
 * in fixed forms: bools as 16-bit 0/-1, optional objects as Variant, and strings and arrays
 * through named custom marshalers. Returned interface pointers become new wrapper objects, or null
 * for IntPtr.Zero. Equality and hashing both go through the native UniqueID.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// Managed proxy over the interface pointer stored in pInterface by the constructor. Apart from
	/// that pointer and the delegate table, it holds no state and caches nothing, so every property
	/// read and every method call goes back to native code.
	/// </summary>
	public class Page : CoClass
	{
		// v-table
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal VTable vtable = new VTable(); // must be initialized (not null) so that we can set it in the ctor
		/// <summary>
		/// Overrides the base accessor so that code in CoClass works with the same vtable instance
		/// that this class's constructor filled.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override VTable VTable { get { return vtable; } }
		/// <summary>
		/// Each p-prefixed field below holds a delegate bound to one native function slot. The
		/// constructor assigns all of them, and its ReadFunction calls follow the same order as
		/// these declarations. Each delegate takes the raw interface pointer as its first argument
		/// and returns an HRESULT.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetPageNumberDelegate pGetPageNumber;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetActiveDelegate pGetActive;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetPreprocessedDelegate pGetPreprocessed;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetRecognizedDelegate pGetRecognized;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetImageDelegate pGetImage;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetUserZonesDelegate pGetUserZones;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetOCRZonesDelegate pGetOCRZones;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetStatisticsDelegate pGetStatistics;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetEngineDelegate pGetEngine;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetDocumentDelegate pGetDocument;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetFrameCountDelegate pGetFrameCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CharactersDelegate pCharacters;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CharacterArrayDelegate pCharacterArray;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetSelectedDelegate pSetSelected;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetSelectedDelegate pGetSelected;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetNoteDelegate pSetNote;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetNoteDelegate pGetNote;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetFindAdditionalZonesDelegate pSetFindAdditionalZones;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetFindAdditionalZonesDelegate pGetFindAdditionalZones;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SaveImageDelegate pSaveImage;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SaveImageAreaDelegate pSaveImageArea;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal RemoveLinesDelegate pRemoveLines;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImagePreprocessDelegate pImagePreprocess;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ApplyPreprocessTemplateDelegate pApplyPreprocessTemplate;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ApplyZoneTemplateDelegate pApplyZoneTemplate;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ApplyFormTemplateDelegate pApplyFormTemplate;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SaveFormTemplateDelegate pSaveFormTemplate;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal RecommendUserZoneDelegate pRecommendUserZone;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal LocateZonesDelegate pLocateZones;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CreateFormTemplateDelegate pCreateFormTemplate;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal RecognizeDelegate pRecognize;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ConvertResultsDelegate pConvertResults;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CDRemoveDelegate pCDRemove;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CDCountDelegate pCDCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CDNameDelegate pCDName;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CDSetDataDelegate pCDSetData;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CDGetDataDelegate pCDGetData;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CopyPageDelegate pCopyPage;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal MovePageDelegate pMovePage;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DetectFillingMethodDelegate pDetectFillingMethod;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DetectDropoutColorWeightsDelegate pDetectDropoutColorWeights;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetFrameInfoDelegate pGetFrameInfo;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ConvertToDirectTXTDelegate pConvertToDirectTXT;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetKeepZoneOrderDelegate pGetKeepZoneOrder;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetKeepZoneOrderDelegate pSetKeepZoneOrder;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetBookmarkedDelegate pGetBookmarked;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetBookmarkedDelegate pSetBookmarked;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetStateDelegate pGetState;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetUniqueIDDelegate pGetUniqueID;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetBackgroundZonesDelegate pGetBackgroundZones;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetRealTimeZoneManagerDelegate pGetRealTimeZoneManager;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetPreprocessInfoDelegate pGetPreprocessInfo;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetLanguageDelegate pGetLanguage;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CheckFormTemplateDelegate pCheckFormTemplate;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetClassificationInfoDelegate pGetClassificationInfo;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetClassificationProjectDelegate pGetClassificationProject;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetAppliedTemplateDelegate pGetAppliedTemplate;

		/// <summary>
		/// Builds the delegate table for ptrinterface. Each ReadFunction call takes the slot at ptr
		/// and moves ptr past it, so the order of the lines below is the contract with the native
		/// layout. Inserting, removing or swapping one line binds every later delegate to the wrong
		/// native function, and calling a function through the wrong signature has undefined
		/// results. When addref is true, one reference is added for this wrapper. The child
		/// wrappers created in this class all pass false.
		/// </summary>
		[SecuritySafeCritical]
		internal Page(IntPtr ptrinterface, bool addref)
		{
			// This pointer is stored first. Every wrapper member later passes this same value as
			// the first argument of its native call.
			pInterface = ptrinterface;
			// Initialize receives the interface pointer and returns the address ptr, and the reads
			// below start from that address.
			IntPtr ptr = vtable.Initialize(pInterface, false);
			// The first slot read binds the page-number getter. Every later assignment depends on
			// this one staying first.
			pGetPageNumber = vtable.ReadFunction<GetPageNumberDelegate>(ref ptr);
			pGetActive = vtable.ReadFunction<GetActiveDelegate>(ref ptr);
			pGetPreprocessed = vtable.ReadFunction<GetPreprocessedDelegate>(ref ptr);
			pGetRecognized = vtable.ReadFunction<GetRecognizedDelegate>(ref ptr);
			pGetImage = vtable.ReadFunction<GetImageDelegate>(ref ptr);
			pGetUserZones = vtable.ReadFunction<GetUserZonesDelegate>(ref ptr);
			pGetOCRZones = vtable.ReadFunction<GetOCRZonesDelegate>(ref ptr);
			pGetStatistics = vtable.ReadFunction<GetStatisticsDelegate>(ref ptr);
			pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref ptr);
			pGetDocument = vtable.ReadFunction<GetDocumentDelegate>(ref ptr);
			pGetFrameCount = vtable.ReadFunction<GetFrameCountDelegate>(ref ptr);
			pCharacters = vtable.ReadFunction<CharactersDelegate>(ref ptr);
			pCharacterArray = vtable.ReadFunction<CharacterArrayDelegate>(ref ptr);
			pSetSelected = vtable.ReadFunction<SetSelectedDelegate>(ref ptr);
			pGetSelected = vtable.ReadFunction<GetSelectedDelegate>(ref ptr);
			pSetNote = vtable.ReadFunction<SetNoteDelegate>(ref ptr);
			pGetNote = vtable.ReadFunction<GetNoteDelegate>(ref ptr);
			pSetFindAdditionalZones = vtable.ReadFunction<SetFindAdditionalZonesDelegate>(ref ptr);
			pGetFindAdditionalZones = vtable.ReadFunction<GetFindAdditionalZonesDelegate>(ref ptr);
			pSaveImage = vtable.ReadFunction<SaveImageDelegate>(ref ptr);
			pSaveImageArea = vtable.ReadFunction<SaveImageAreaDelegate>(ref ptr);
			pRemoveLines = vtable.ReadFunction<RemoveLinesDelegate>(ref ptr);
			pImagePreprocess = vtable.ReadFunction<ImagePreprocessDelegate>(ref ptr);
			pApplyPreprocessTemplate = vtable.ReadFunction<ApplyPreprocessTemplateDelegate>(ref ptr);
			pApplyZoneTemplate = vtable.ReadFunction<ApplyZoneTemplateDelegate>(ref ptr);
			pApplyFormTemplate = vtable.ReadFunction<ApplyFormTemplateDelegate>(ref ptr);
			pSaveFormTemplate = vtable.ReadFunction<SaveFormTemplateDelegate>(ref ptr);
			pRecommendUserZone = vtable.ReadFunction<RecommendUserZoneDelegate>(ref ptr);
			pLocateZones = vtable.ReadFunction<LocateZonesDelegate>(ref ptr);
			pCreateFormTemplate = vtable.ReadFunction<CreateFormTemplateDelegate>(ref ptr);
			pRecognize = vtable.ReadFunction<RecognizeDelegate>(ref ptr);
			pConvertResults = vtable.ReadFunction<ConvertResultsDelegate>(ref ptr);
			pCDRemove = vtable.ReadFunction<CDRemoveDelegate>(ref ptr);
			pCDCount = vtable.ReadFunction<CDCountDelegate>(ref ptr);
			pCDName = vtable.ReadFunction<CDNameDelegate>(ref ptr);
			pCDSetData = vtable.ReadFunction<CDSetDataDelegate>(ref ptr);
			pCDGetData = vtable.ReadFunction<CDGetDataDelegate>(ref ptr);
			pCopyPage = vtable.ReadFunction<CopyPageDelegate>(ref ptr);
			pMovePage = vtable.ReadFunction<MovePageDelegate>(ref ptr);
			pDetectFillingMethod = vtable.ReadFunction<DetectFillingMethodDelegate>(ref ptr);
			pDetectDropoutColorWeights = vtable.ReadFunction<DetectDropoutColorWeightsDelegate>(ref ptr);
			pGetFrameInfo = vtable.ReadFunction<GetFrameInfoDelegate>(ref ptr);
			pConvertToDirectTXT = vtable.ReadFunction<ConvertToDirectTXTDelegate>(ref ptr);
			pGetKeepZoneOrder = vtable.ReadFunction<GetKeepZoneOrderDelegate>(ref ptr);
			pSetKeepZoneOrder = vtable.ReadFunction<SetKeepZoneOrderDelegate>(ref ptr);
			pGetBookmarked = vtable.ReadFunction<GetBookmarkedDelegate>(ref ptr);
			pSetBookmarked = vtable.ReadFunction<SetBookmarkedDelegate>(ref ptr);
			pGetState = vtable.ReadFunction<GetStateDelegate>(ref ptr);
			pGetUniqueID = vtable.ReadFunction<GetUniqueIDDelegate>(ref ptr);
			pGetBackgroundZones = vtable.ReadFunction<GetBackgroundZonesDelegate>(ref ptr);
			// This slot is read like every other one, so that the reads after it still land on
			// their own slots.
			pGetRealTimeZoneManager = vtable.ReadFunction<GetRealTimeZoneManagerDelegate>(ref ptr);
			pGetPreprocessInfo = vtable.ReadFunction<GetPreprocessInfoDelegate>(ref ptr);
			pGetLanguage = vtable.ReadFunction<GetLanguageDelegate>(ref ptr);
			pCheckFormTemplate = vtable.ReadFunction<CheckFormTemplateDelegate>(ref ptr);
			pGetClassificationInfo = vtable.ReadFunction<GetClassificationInfoDelegate>(ref ptr);
			pGetClassificationProject = vtable.ReadFunction<GetClassificationProjectDelegate>(ref ptr);
			pGetAppliedTemplate = vtable.ReadFunction<GetAppliedTemplateDelegate>(ref ptr);
			// AddRef runs only after all slots are bound, and only when the caller asked for it.
			// With false, this constructor adds no reference, and the count stays where the caller
			// left it.
			if (addref)
				vtable.pAddRef(pInterface);
		}

		// LOW LEVEL PROXY CODE, COCLASS
		// IPROPAGE
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetPageNumberDelegate([In] IntPtr pInterface, out Int32 Number);
		/// <summary>
		/// Boolean getters such as this one receive a 16-bit value. The matching properties treat
		/// exactly -1 (~0) as true and every other value as false.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetActiveDelegate([In] IntPtr pInterface, [Out] out Int16 Active);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetPreprocessedDelegate([In] IntPtr pInterface, [Out] out Int16 Preprocessed);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetRecognizedDelegate([In] IntPtr pInterface, [Out] out Int16 Recognized);
		/// <summary>
		/// Getters that return another interface hand back a raw pointer. The public wrapper turns
		/// IntPtr.Zero into null and any other value into a new wrapper object.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetImageDelegate([In] IntPtr pInterface, [Out] out IntPtr Image);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetUserZonesDelegate([In] IntPtr pInterface, [Out] out IntPtr UserZones);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetOCRZonesDelegate([In] IntPtr pInterface, [Out] out IntPtr OCRZones);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetStatisticsDelegate([In] IntPtr pInterface, [Out] out IntPtr Statistics);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetEngineDelegate([In] IntPtr pInterface, [Out] out IntPtr Engine);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetDocumentDelegate([In] IntPtr pInterface, [Out] out IntPtr Document);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetFrameCountDelegate([In] IntPtr pInterface, [Out] out Int32 FrameCount);
		/// <summary>
		/// Both index arguments pass the managed Variant type that the wrapper builds with
		/// Variant.ToVariant. The characters come back as a raw interface pointer.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CharactersDelegate([In] IntPtr pInterface, [In] Variant OCRZoneIndex, [In] Variant CellNumber, [Out] out IntPtr Characters);
		/// <summary>
		/// The character array comes back through the custom marshaler named in MarshalType. That
		/// name is resolved by type name at run time, so renaming or moving the marshaler class
		/// breaks this call.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CharacterArrayDelegate([In] IntPtr pInterface, [In] Variant OCRZoneIndex, [In] Variant CellNumber, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.IPROCHARACTERArrayMarshaler")] out IPROCHARACTER[] CharacterArray);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int SetSelectedDelegate([In] IntPtr pInterface, [In] Int16 value);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetSelectedDelegate([In] IntPtr pInterface, [Out] out Int16 Selected);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int SetNoteDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String value);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetNoteDelegate([In] IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out String Note);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int SetFindAdditionalZonesDelegate([In] IntPtr pInterface, [In] Int16 value);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetFindAdditionalZonesDelegate([In] IntPtr pInterface, [Out] out Int16 Find);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int SaveImageDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String FileName, [In] IMF_FORMAT Format, [In] IMAGEINDEX IMAGEINDEX, [In] Int16 Append);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int SaveImageAreaDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String FileName, [In] IMF_FORMAT Format, [In] ref IPRORECT Rect, [In] IMAGEINDEX IMAGEINDEX, [In] Int16 Append);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int RemoveLinesDelegate([In] IntPtr pInterface, [Out] out IntPtr RemovedLines);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int ImagePreprocessDelegate([In] IntPtr pInterface);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int ApplyPreprocessTemplateDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String Name, [In] Int16 Embedded);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int ApplyZoneTemplateDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String Name, [In] Int16 Embedded);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int ApplyFormTemplateDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String Name, [In] Int16 Embedded);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int SaveFormTemplateDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String Name, [In] Int16 Embedded);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int RecommendUserZoneDelegate([In] IntPtr pInterface, [In] Int32 x, [In] Int32 y, [Out] out IPRORECT Rect, [Out] out ZONETYPE ZONETYPE);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int LocateZonesDelegate([In] IntPtr pInterface, [In] Int32 Flags);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CreateFormTemplateDelegate([In] IntPtr pInterface);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int RecognizeDelegate([In] IntPtr pInterface);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int ConvertResultsDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String FileName, [In] IntPtr Converter);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CDRemoveDelegate([In] IntPtr pInterface, [In] CD_TYPE Type, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String Name);
		/// <summary>
		/// Each CD call is keyed by a CD_TYPE and, except for the count and the indexed name, by a
		/// string name.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CDCountDelegate([In] IntPtr pInterface, [In] CD_TYPE Type, [Out] out Int32 Count);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CDNameDelegate([In] IntPtr pInterface, [In] CD_TYPE Type, [In] Int32 Index, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out String Name);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CDSetDataDelegate([In] IntPtr pInterface, [In] CD_TYPE Type, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String Name, [In] Variant Data);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CDGetDataDelegate([In] IntPtr pInterface, [In] CD_TYPE Type, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String Name, [Out] out Variant Data);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CopyPageDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Variant PageIndex);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int MovePageDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Variant PageIndex);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int DetectFillingMethodDelegate([In] IntPtr pInterface);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int DetectDropoutColorWeightsDelegate([In] IntPtr pInterface, out Int32 WRed, out Int32 WGreen, out Int32 WBlue, [In] ref IPRORECT Rect, [In] IMAGEINDEX CSImgIndex);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetFrameInfoDelegate([In] IntPtr pInterface, [In] Int32 Index, [In] IMAGEINDEX Image, out IPROFRAME FrameInfo);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int ConvertToDirectTXTDelegate([In] IntPtr pInterface, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String FileName, [In] DTXTOUTPUTFORMATS Format);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetKeepZoneOrderDelegate([In] IntPtr pInterface, [Out] out Int16 Keep);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int SetKeepZoneOrderDelegate([In] IntPtr pInterface, [In] Int16 value);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetBookmarkedDelegate([In] IntPtr pInterface, [Out] out Int16 Bookmark);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int SetBookmarkedDelegate([In] IntPtr pInterface, [In] Int16 value);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetStateDelegate([In] IntPtr pInterface, [Out] out Int32 Flags);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetUniqueIDDelegate([In] IntPtr pInterface, [Out] out Int32 UniqueID);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetBackgroundZonesDelegate([In] IntPtr pInterface, [Out] out IntPtr BackgroundZones);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetRealTimeZoneManagerDelegate();
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetPreprocessInfoDelegate([In] IntPtr pInterface, out PREPROCINFO Info);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetLanguageDelegate([In] IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out LANGUAGES[] Language);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int CheckFormTemplateDelegate([In] IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out String XML);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetClassificationInfoDelegate([In] IntPtr pInterface, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DOCCLASSIFICATIONINFOArrayMarshaler")] out DOCCLASSIFICATIONINFO[] Info);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetClassificationProjectDelegate([In] IntPtr pInterface, [Out] out Int32 Confidence, [Out] out Int32 ClassCount, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out String Project);
		[SuppressUnmanagedCodeSecurity]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal delegate int GetAppliedTemplateDelegate([In] IntPtr pInterface, [Out] out Int32 Confidence, [Out] out Int32 PageNumber, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out String Template);
		// coclass proxy code
		[SecuritySafeCritical]
		public void GetImage([Out] out Image Image)
		{
			// The native getter writes an interface pointer into arg_0. The HRESULT is checked
			// before arg_0 is used, so a failure throws and Image is never built from it.
			IntPtr arg_0;
			// ThrowExceptionForHR does nothing for success codes (zero or positive) and throws a
			// mapped exception for failure codes (negative). Every wrapper in this class relies on
			// this.
			Marshal.ThrowExceptionForHR(this.pGetImage(pInterface, out arg_0));
			// IntPtr.Zero yields null. Any other pointer is wrapped in a new Image with addref
			// false, so this call adds no reference of its own. Each call creates a separate
			// wrapper, even for the same native object.
			Image = ((arg_0 == IntPtr.Zero) ? null : new Image(arg_0, false));
		}
		[SecuritySafeCritical]
		public void GetUserZones([Out] out UserZones UserZones)
		{
			IntPtr arg_0;
			Marshal.ThrowExceptionForHR(this.pGetUserZones(pInterface, out arg_0));
			// Same steps as GetImage: zero becomes null, and any other pointer becomes a fresh
			// UserZones wrapper with no added reference.
			UserZones = ((arg_0 == IntPtr.Zero) ? null : new UserZones(arg_0, false));
		}

		[SecuritySafeCritical]
		public void GetOCRZones([Out] out OCRZones OCRZones)
		{
			IntPtr arg_0;
			Marshal.ThrowExceptionForHR(this.pGetOCRZones(pInterface, out arg_0));
			OCRZones = ((arg_0 == IntPtr.Zero) ? null : new OCRZones(arg_0, false));
		}

		[SecuritySafeCritical]
		public void GetStatistics([Out] out Statistics Statistics)
		{
			IntPtr arg_0;
			Marshal.ThrowExceptionForHR(this.pGetStatistics(pInterface, out arg_0));
			// Same null-or-wrap rule as the other object getters. Engine, Document, RemovedLines
			// and BackgroundZones below follow it too.
			Statistics = ((arg_0 == IntPtr.Zero) ? null : new Statistics(arg_0, false));
		}

		[SecuritySafeCritical]
		public void GetEngine([Out] out Engine Engine)
		{
			IntPtr arg_0;
			Marshal.ThrowExceptionForHR(this.pGetEngine(pInterface, out arg_0));
			Engine = ((arg_0 == IntPtr.Zero) ? null : new Engine(arg_0, false));
		}

		[SecuritySafeCritical]
		public void GetDocument([Out] out Document Document)
		{
			IntPtr arg_0;
			Marshal.ThrowExceptionForHR(this.pGetDocument(pInterface, out arg_0));
			Document = ((arg_0 == IntPtr.Zero) ? null : new Document(arg_0, false));
		}

		[SecuritySafeCritical]
		public void Characters([In, Optional] object OCRZoneIndex, [In, Optional] object CellNumber, [Out] out Characters Characters)
		{
			// Both optional indexes are converted to Variants. When a C# caller omits them, the
			// parameters hold Type.Missing, and ToVariant receives that like any other object.
			Variant arg_0 = Variant.ToVariant(OCRZoneIndex);
			Variant arg_1 = Variant.ToVariant(CellNumber);
			IntPtr arg_2;
			Marshal.ThrowExceptionForHR(this.pCharacters(pInterface, arg_0, arg_1, out arg_2));
			// The Variants are cleared only after the native call has returned, because native
			// code reads them during the call.
			arg_0.Clear();
			arg_1.Clear();
			// The result follows the same zero-or-wrap rule as the other getters.
			Characters = ((arg_2 == IntPtr.Zero) ? null : new Characters(arg_2, false));
		}

		[SecuritySafeCritical]
		public IPROCHARACTER[] CharacterArray([In, Optional]
										   object OCRZoneIndex, [In, Optional] object CellNumber)
		{
			// Handles the Variants the same way as Characters. The result, however, is an array
			// built by the custom marshaler, not a wrapper, so there is no pointer check here.
			Variant arg_0 = Variant.ToVariant(OCRZoneIndex);
			Variant arg_1 = Variant.ToVariant(CellNumber);
			IPROCHARACTER[] arg_2;
			Marshal.ThrowExceptionForHR(this.pCharacterArray(pInterface, arg_0, arg_1, out arg_2));
			arg_0.Clear();
			arg_1.Clear();
			return arg_2;
		}

		[SecuritySafeCritical]
		public void SaveImage([In] string FileName, [In] IMF_FORMAT Format, [In]
								IMAGEINDEX IMAGEINDEX = IMAGEINDEX.II_CURRENT, [In] bool Append = false)
		{
			// Append maps true to (short)~0, which is -1, and false to 0. For example,
			// SaveImage(name, fmt, IMAGEINDEX.II_CURRENT, true) sends -1. When omitted, IMAGEINDEX
			// defaults to II_CURRENT.
			Marshal.ThrowExceptionForHR(this.pSaveImage(pInterface, FileName, Format, IMAGEINDEX, Append ? (short)~0 : (short)0));
		}

		[SecuritySafeCritical]
		public void SaveImageArea([In] string FileName, [In] IMF_FORMAT Format, [In] ref IPRORECT Rect, [In]
									IMAGEINDEX IMAGEINDEX = IMAGEINDEX.II_CURRENT, [In] bool Append = false)
		{
			// Uses the same flag mapping as SaveImage. Rect is passed straight through by
			// reference, so C# requires the caller's variable to be definitely assigned.
			Marshal.ThrowExceptionForHR(this.pSaveImageArea(pInterface, FileName, Format, ref Rect, IMAGEINDEX, Append ? (short)~0 : (short)0));
		}

		[SecuritySafeCritical]
		public void RemoveLines([Out] out RemovedLines RemovedLines)
		{
			IntPtr arg_0;
			Marshal.ThrowExceptionForHR(this.pRemoveLines(pInterface, out arg_0));
			RemovedLines = ((arg_0 == IntPtr.Zero) ? null : new RemovedLines(arg_0, false));
		}

		[SecuritySafeCritical]
		public void ImagePreprocess()
		{
			// The call takes no argument besides the interface pointer. A failure HRESULT becomes
			// an exception here.
			Marshal.ThrowExceptionForHR(this.pImagePreprocess(pInterface));
		}

		[SecuritySafeCritical]
		public void ApplyPreprocessTemplate([In] string Name, [In] bool Embedded)
		{
			// Embedded goes through the same -1/0 mapping as every bool argument in this class.
			// The template name is passed through the string marshaler as given.
			Marshal.ThrowExceptionForHR(this.pApplyPreprocessTemplate(pInterface, Name, Embedded ? (short)~0 : (short)0));
		}

		[SecuritySafeCritical]
		public void ApplyZoneTemplate([In] string Name, [In] bool Embedded)
		{
			Marshal.ThrowExceptionForHR(this.pApplyZoneTemplate(pInterface, Name, Embedded ? (short)~0 : (short)0));
		}

		[SecuritySafeCritical]
		public void ApplyFormTemplate([In] string Name, [In] bool Embedded)
		{
			Marshal.ThrowExceptionForHR(this.pApplyFormTemplate(pInterface, Name, Embedded ? (short)~0 : (short)0));
		}

		[SecuritySafeCritical]
		public void SaveFormTemplate([In] string Name, [In] bool Embedded)
		{
			// Shares its delegate shape with the three Apply methods above: a name plus a 16-bit
			// Embedded flag.
			Marshal.ThrowExceptionForHR(this.pSaveFormTemplate(pInterface, Name, Embedded ? (short)~0 : (short)0));
		}

		[SecuritySafeCritical]
		public ZONETYPE RecommendUserZone([In] int x, [In] int y, [Out] out IPRORECT Rect)
		{
			ZONETYPE retVal;
			// The native call fills both Rect and retVal. If it reports failure, the exception
			// propagates and the caller never reads either value.
			Marshal.ThrowExceptionForHR(this.pRecommendUserZone(pInterface, x, y, out Rect, out retVal));
			return retVal;
		}

		[SecuritySafeCritical]
		public void LocateZones([In]
								 int Flags = 0)
		{
			// Flags defaults to 0 when omitted and is passed on unchanged.
			Marshal.ThrowExceptionForHR(this.pLocateZones(pInterface, Flags));
		}
		
		[SecuritySafeCritical]
		public void CreateFormTemplate()
		{
			Marshal.ThrowExceptionForHR(this.pCreateFormTemplate(pInterface));
		}
		
		[SecuritySafeCritical]
		public void Recognize()
		{
			// Like CreateFormTemplate and ImagePreprocess, this call returns nothing but its
			// HRESULT.
			Marshal.ThrowExceptionForHR(this.pRecognize(pInterface));
		}

		[SecuritySafeCritical]
		public void ConvertResults([In]
									string FileName = "", [In] Converter Converter = null)
		{
			// A null Converter is sent as IntPtr.Zero. Otherwise its raw pInterface is passed as
			// is, with no reference added here. FileName defaults to the empty string and is
			// passed unchanged.
			Marshal.ThrowExceptionForHR(this.pConvertResults(pInterface, FileName, Converter == null ? IntPtr.Zero : Converter.pInterface));
		}

		[SecuritySafeCritical]
		public void CDRemove([In] CD_TYPE Type, [In] string Name)
		{
			// Removes the entry for this type and name. Any failure the native side reports
			// surfaces as an exception.
			Marshal.ThrowExceptionForHR(this.pCDRemove(pInterface, Type, Name));
		}

		[SecuritySafeCritical]
		public Int32 CDCount([In] CD_TYPE Type)
		{
			Int32 retVal;
			// Returns the count exactly as native code writes it. No range check happens in this
			// class.
			Marshal.ThrowExceptionForHR(this.pCDCount(pInterface, Type, out retVal));
			return retVal;
		}

		[SecuritySafeCritical]
		public string CDName([In] CD_TYPE Type, [In] Int32 Index)
		{
			String retVal;
			// Index goes straight to native code without a check against CDCount. The native side
			// decides what an out-of-range index does, and a failure HRESULT becomes an exception.
			Marshal.ThrowExceptionForHR(this.pCDName(pInterface, Type, Index, out retVal));
			return retVal;
		}

		[SecuritySafeCritical]
		public void CDSetData([In] CD_TYPE Type, [In] string Name, [In] object Data)
		{
			// Data is converted into a Variant for the call and cleared once the call has
			// returned.
			Variant arg_0 = Variant.ToVariant(Data);
			Marshal.ThrowExceptionForHR(this.pCDSetData(pInterface, Type, Name, arg_0));
			arg_0.Clear();
		}

		[SecuritySafeCritical]
		public object CDGetData([In] CD_TYPE Type, [In] string Name)
		{
			Variant arg_0;
			// The native call writes its result into arg_0. That only happens on success, because
			// the HRESULT check throws first otherwise.
			Marshal.ThrowExceptionForHR(this.pCDGetData(pInterface, Type, Name, out arg_0));
			// ToObject runs before Clear, so the managed value is taken out while the Variant
			// still holds it. Swapping these two lines would return the contents of a cleared
			// Variant.
			object retVal = arg_0.ToObject();
			arg_0.Clear();
			return retVal;
		}

		[SecuritySafeCritical]
		public void CopyPage([In] Document Document, [In, Optional]
							  object PageIndex)
		{
			Variant arg_1 = Variant.ToVariant(PageIndex);
			// A null Document is sent as IntPtr.Zero. The optional page index travels as a Variant
			// and is Type.Missing when omitted.
			Marshal.ThrowExceptionForHR(this.pCopyPage(pInterface, Document == null ? IntPtr.Zero : Document.pInterface, arg_1));
			arg_1.Clear();
		}

		[SecuritySafeCritical]
		public void MovePage([In] Document Document, [In, Optional]
							  object PageIndex)
		{
			Variant arg_1 = Variant.ToVariant(PageIndex);
			// Converts its arguments the same way as CopyPage. Only the native slot differs.
			Marshal.ThrowExceptionForHR(this.pMovePage(pInterface, Document == null ? IntPtr.Zero : Document.pInterface, arg_1));
			arg_1.Clear();
		}

		[SecuritySafeCritical]
		public void DetectFillingMethod()
		{
			// The call takes no argument besides the interface pointer, and any failure becomes an
			// exception.
			Marshal.ThrowExceptionForHR(this.pDetectFillingMethod(pInterface));
		}

		[SecuritySafeCritical]
		public void DetectDropoutColorWeights([Out] out Int32 WRed, [Out] out Int32 WGreen, [Out] out Int32 WBlue, [In] ref IPRORECT Rect, [In]
												IMAGEINDEX CSImgIndex = IMAGEINDEX.II_CURRENT)
		{
			// Native code writes the three weights. Rect is passed by reference, and CSImgIndex
			// defaults to II_CURRENT.
			Marshal.ThrowExceptionForHR(this.pDetectDropoutColorWeights(pInterface, out WRed, out WGreen, out WBlue, ref Rect, CSImgIndex));
		}

		[SecuritySafeCritical]
		public IPROFRAME GetFrameInfo([In] Int32 Index, [In]
									   IMAGEINDEX Image = IMAGEINDEX.II_CURRENT)
		{
			IPROFRAME retVal;
			// Index is passed straight through, with no check against FrameCount here. The frame
			// data comes back through the out struct.
			Marshal.ThrowExceptionForHR(this.pGetFrameInfo(pInterface, Index, Image, out retVal));
			return retVal;
		}

		[SecuritySafeCritical]
		public void ConvertToDirectTXT([In] string FileName, [In] DTXTOUTPUTFORMATS Format)
		{
			// The file name goes through the string marshaler. The format enum is passed
			// unchanged.
			Marshal.ThrowExceptionForHR(this.pConvertToDirectTXT(pInterface, FileName, Format));
		}

		/// <summary>
		/// Two Page wrappers are equal when their native UniqueID values match. A null or non-Page
		/// obj returns false before any native call. Otherwise both sides are read from native
		/// code, and a failure HRESULT from either side throws out of Equals.
		/// </summary>
		[SecuritySafeCritical]
		public override bool Equals(object obj)
		{
			// "==" won't work; the variables are pointing to a different Page instance
			if (!(obj is Page objP) || objP.UniqueID != UniqueID)
				return false;
			return true;
		}

		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			// Uses the same UniqueID as Equals, so equal pages hash alike. The value is fetched
			// from native code on every call rather than stored.
			return UniqueID;
		}

		[SecuritySafeCritical]
		public void GetBackgroundZones([Out] out BackgroundZones BackgroundZones)
		{
			IntPtr arg_0;
			Marshal.ThrowExceptionForHR(this.pGetBackgroundZones(pInterface, out arg_0));
			// Uses the same null-or-wrap rule as GetImage.
			BackgroundZones = ((arg_0 == IntPtr.Zero) ? null : new BackgroundZones(arg_0, false));
		}

		[SecuritySafeCritical]
		public string CheckFormTemplate()
		{
			String retVal;
			// Returns the string written by the native call, which the delegate names XML, through
			// the custom string marshaler.
			Marshal.ThrowExceptionForHR(this.pCheckFormTemplate(pInterface, out retVal));
			return retVal;
		}

		[SecuritySafeCritical]
		public string GetClassificationProject([Out] out Int32 Confidence, [Out] out Int32 ClassCount)
		{
			String retVal;
			// Confidence and ClassCount go straight into the caller's out variables. The project
			// string is the return value.
			Marshal.ThrowExceptionForHR(this.pGetClassificationProject(pInterface, out Confidence, out ClassCount, out retVal));
			return retVal;
		}

		[SecuritySafeCritical]
		public string GetAppliedTemplate([Out] out Int32 Confidence, [Out] out Int32 PageNumber)
		{
			String retVal;
			// Same shape as GetClassificationProject: two integers go out through parameters, and
			// the template name is returned.
			Marshal.ThrowExceptionForHR(this.pGetAppliedTemplate(pInterface, out Confidence, out PageNumber, out retVal));
			return retVal;
		}

		// IPROPAGE
		public int PageNumber
		{
			[SecuritySafeCritical]
			get
			{
				// Read from native code on each access. Nothing is cached.
				int retVal;
				Marshal.ThrowExceptionForHR(pGetPageNumber(pInterface, out retVal));
				return retVal;
			}
		}

		public bool Active
		{
			[SecuritySafeCritical]
			get
			{
				short retVal;
				Marshal.ThrowExceptionForHR(pGetActive(pInterface, out retVal));
				// Only exactly -1 (~0) reads as true. Zero and any other value, such as 1, read as
				// false.
				return (retVal == ~0);
			}
		}

		public bool Preprocessed
		{
			[SecuritySafeCritical]
			get
			{
				short retVal;
				Marshal.ThrowExceptionForHR(pGetPreprocessed(pInterface, out retVal));
				// Uses the same strict -1 test as Active.
				return (retVal == ~0);
			}
		}

		public bool Recognized
		{
			[SecuritySafeCritical]
			get
			{
				short retVal;
				Marshal.ThrowExceptionForHR(pGetRecognized(pInterface, out retVal));
				return (retVal == ~0);
			}
		}

		public bool Selected
		{
			[SecuritySafeCritical]
			get
			{
				short retVal;
				Marshal.ThrowExceptionForHR(pGetSelected(pInterface, out retVal));
				return (retVal == ~0);
			}
			[SecuritySafeCritical]
			set
			{
				// (value ? ~0 : 0) is an int that is cast to short, so true sends -1 and false
				// sends 0. The getter above reads it back with the matching -1 test.
				Marshal.ThrowExceptionForHR(pSetSelected(pInterface, (short)(value ? ~0 : 0)));
			}
		}

		public string Note
		{
			[SecuritySafeCritical]
			get
			{
				String retVal;
				// The note string comes back through the custom string marshaler.
				Marshal.ThrowExceptionForHR(pGetNote(pInterface, out retVal));
				return retVal;
			}
			[SecuritySafeCritical]
			set
			{
				// value is handed to the custom string marshaler and sent to native code.
				Marshal.ThrowExceptionForHR(pSetNote(pInterface, value));
			}
		}

		public bool FindAdditionalZones
		{
			[SecuritySafeCritical]
			get
			{
				short retVal;
				Marshal.ThrowExceptionForHR(pGetFindAdditionalZones(pInterface, out retVal));
				return (retVal == ~0);
			}
			[SecuritySafeCritical]
			set
			{
				// Uses the same -1/0 mapping as the Selected setter.
				Marshal.ThrowExceptionForHR(pSetFindAdditionalZones(pInterface, (short)(value ? ~0 : 0)));
			}
		}

		public int FrameCount
		{
			[SecuritySafeCritical]
			get
			{
				int retVal;
				// Returns the frame count as written by the native getter, on each access.
				Marshal.ThrowExceptionForHR(pGetFrameCount(pInterface, out retVal));
				return retVal;
			}
		}

		public bool KeepZoneOrder
		{
			[SecuritySafeCritical]
			get
			{
				short retVal;
				Marshal.ThrowExceptionForHR(pGetKeepZoneOrder(pInterface, out retVal));
				return (retVal == ~0);
			}
			[SecuritySafeCritical]
			set
			{
				// Uses the same -1/0 mapping as every other bool setter here.
				Marshal.ThrowExceptionForHR(pSetKeepZoneOrder(pInterface, (short)(value ? ~0 : 0)));
			}
		}

		public bool Bookmarked
		{
			[SecuritySafeCritical]
			get
			{
				short retVal;
				Marshal.ThrowExceptionForHR(pGetBookmarked(pInterface, out retVal));
				// Uses the same strict -1 test as the other bool getters.
				return (retVal == ~0);
			}
			[SecuritySafeCritical]
			set
			{
				Marshal.ThrowExceptionForHR(pSetBookmarked(pInterface, (short)(value ? ~0 : 0)));
			}
		}

		public int State
		{
			[SecuritySafeCritical]
			get
			{
				int retVal;
				// Returned as the raw int that the delegate calls Flags. This class does not
				// decode its bits.
				Marshal.ThrowExceptionForHR(pGetState(pInterface, out retVal));
				return retVal;
			}
		}

		public int UniqueID
		{
			[SecuritySafeCritical]
			get
			{
				int retVal;
				// Equals and GetHashCode both call this getter, so every comparison or hash makes
				// at least one native call.
				Marshal.ThrowExceptionForHR(pGetUniqueID(pInterface, out retVal));
				return retVal;
			}
		}

		public PREPROCINFO PreprocessInfo
		{
			[SecuritySafeCritical]
			get
			{
				PREPROCINFO retVal;
				// The struct is filled by the native call through out.
				Marshal.ThrowExceptionForHR(pGetPreprocessInfo(pInterface, out retVal));
				return retVal;
			}
		}

		public LANGUAGES[] Language
		{
			[SecuritySafeCritical]
			get
			{
				LANGUAGES[] retVal;
				// The array is built by the safe-array custom marshaler from the native result.
				Marshal.ThrowExceptionForHR(pGetLanguage(pInterface, out retVal));
				return retVal;
			}
		}

		public DOCCLASSIFICATIONINFO[] ClassificationInfo
		{
			[SecuritySafeCritical]
			get
			{
				DOCCLASSIFICATIONINFO[] retVal;
				// The array is built by the custom marshaler named on the delegate.
				Marshal.ThrowExceptionForHR(pGetClassificationInfo(pInterface, out retVal));
				return retVal;
			}
		}
	}
}
