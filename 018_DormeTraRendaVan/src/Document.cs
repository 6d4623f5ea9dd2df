/*
 * Wraps a native COM document object for managed callers. The constructor walks the object's
 * function table and binds each native slot to a typed delegate field. Every public method then
 * calls one of those delegates with the stored interface pointer, and Marshal.ThrowExceptionForHR
 * turns a failing HRESULT into a .NET exception. Interface pointers returned by native calls are
 * wrapped in new managed objects created without an extra AddRef, or returned as null when the
 * pointer is zero. Loosely typed arguments travel as NativeMarshalers.Variant values that are
 * built just before the call and cleared right after it, and managed booleans are sent as 16-bit
 * VARIANT_BOOL values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan {
public partial class Document : CoClass
{
    /// <summary>
    /// Hands the CoClass base this instance's table by returning the vtable field below, so the
    /// property and the field refer to the same object unless the field is reassigned.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal override VTable VTable => vtable;

    /// <summary>
    /// One table object per instance. Field initializers run before the constructor body, so this
    /// object already exists when the constructor calls Initialize on it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal VTable vtable = new VTable();

    /// <summary>
    /// Takes a raw interface pointer and an addref flag. Pass false when the pointer already
    /// carries a reference for this wrapper, as COM out parameters do; every getter in this class
    /// relies on that by passing false. Pass true when the caller keeps its own reference and this
    /// wrapper needs a separate one.
    /// </summary>
    [SecuritySafeCritical]
    internal Document(IntPtr ptrinterface, bool addref)
    {   
        // Stored before anything else because Initialize receives it, and every later delegate
        // call passes it as the native interface's first argument.
        pInterface = ptrinterface;
        // Initialize returns a cursor into the native function table, and each ReadFunction below
        // takes that same cursor by ref. The delegates are therefore bound strictly in statement
        // order, which has to match the native slot order exactly. Inserting, removing or swapping
        // a single line would shift every later delegate onto the wrong native function.
        var ptr = vtable.Initialize(pInterface, false);
        pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref ptr);
        pGetFileName = vtable.ReadFunction<GetFileNameDelegate>(ref ptr);
        pGetModified = vtable.ReadFunction<GetModifiedDelegate>(ref ptr);
        pGetPages = vtable.ReadFunction<GetPagesDelegate>(ref ptr);
        pGetActivePage = vtable.ReadFunction<GetActivePageDelegate>(ref ptr);
        pGetRecognitionLanguages = vtable.ReadFunction<GetRecognitionLanguagesDelegate>(ref ptr);
        pGetBarcodeTypes = vtable.ReadFunction<GetBarcodeTypesDelegate>(ref ptr);
        pGetVerticalDictionaries = vtable.ReadFunction<GetVerticalDictionariesDelegate>(ref ptr);
        pGetWFHandler = vtable.ReadFunction<GetWFHandlerDelegate>(ref ptr);
        pSetConversion = vtable.ReadFunction<SetConversionDelegate>(ref ptr);
        pGetConversion = vtable.ReadFunction<GetConversionDelegate>(ref ptr);
        pSetBrightness = vtable.ReadFunction<SetBrightnessDelegate>(ref ptr);
        pGetBrightness = vtable.ReadFunction<GetBrightnessDelegate>(ref ptr);
        pSetBrightnessThreshold = vtable.ReadFunction<SetBrightnessThresholdDelegate>(ref ptr);
        pGetBrightnessThreshold = vtable.ReadFunction<GetBrightnessThresholdDelegate>(ref ptr);
        pSetBinarization = vtable.ReadFunction<SetBinarizationDelegate>(ref ptr);
        pGetBinarization = vtable.ReadFunction<GetBinarizationDelegate>(ref ptr);
        pSetInversion = vtable.ReadFunction<SetInversionDelegate>(ref ptr);
        pGetInversion = vtable.ReadFunction<GetInversionDelegate>(ref ptr);
        pSetResEnhancement = vtable.ReadFunction<SetResEnhancementDelegate>(ref ptr);
        pGetResEnhancement = vtable.ReadFunction<GetResEnhancementDelegate>(ref ptr);
        pSetFaxCorrection = vtable.ReadFunction<SetFaxCorrectionDelegate>(ref ptr);
        pGetFaxCorrection = vtable.ReadFunction<GetFaxCorrectionDelegate>(ref ptr);
        pSetDownSample = vtable.ReadFunction<SetDownSampleDelegate>(ref ptr);
        pGetDownSample = vtable.ReadFunction<GetDownSampleDelegate>(ref ptr);
        pSetRotation = vtable.ReadFunction<SetRotationDelegate>(ref ptr);
        pGetRotation = vtable.ReadFunction<GetRotationDelegate>(ref ptr);
        pSetDespeckleMode = vtable.ReadFunction<SetDespeckleModeDelegate>(ref ptr);
        pGetDespeckleMode = vtable.ReadFunction<GetDespeckleModeDelegate>(ref ptr);
        pSetDeskew = vtable.ReadFunction<SetDeskewDelegate>(ref ptr);
        pGetDeskew = vtable.ReadFunction<GetDeskewDelegate>(ref ptr);
        pSetSlope = vtable.ReadFunction<SetSlopeDelegate>(ref ptr);
        pGetSlope = vtable.ReadFunction<GetSlopeDelegate>(ref ptr);
        pSetDecompMethod = vtable.ReadFunction<SetDecompMethodDelegate>(ref ptr);
        pGetDecompMethod = vtable.ReadFunction<GetDecompMethodDelegate>(ref ptr);
        pSetNongriddedTableDetect = vtable.ReadFunction<SetNongriddedTableDetectDelegate>(ref ptr);
        pGetNongriddedTableDetect = vtable.ReadFunction<GetNongriddedTableDetectDelegate>(ref ptr);
        pSetAutoZoning_Column = vtable.ReadFunction<SetAutoZoning_ColumnDelegate>(ref ptr);
        pGetAutoZoning_Column = vtable.ReadFunction<GetAutoZoning_ColumnDelegate>(ref ptr);
        pSetAutoZoning_Table = vtable.ReadFunction<SetAutoZoning_TableDelegate>(ref ptr);
        pGetAutoZoning_Table = vtable.ReadFunction<GetAutoZoning_TableDelegate>(ref ptr);
        pSetAutoZoning_Graphics = vtable.ReadFunction<SetAutoZoning_GraphicsDelegate>(ref ptr);
        pGetAutoZoning_Graphics = vtable.ReadFunction<GetAutoZoning_GraphicsDelegate>(ref ptr);
        pSetAutoZoning_Form = vtable.ReadFunction<SetAutoZoning_FormDelegate>(ref ptr);
        pGetAutoZoning_Form = vtable.ReadFunction<GetAutoZoning_FormDelegate>(ref ptr);
        pSetMORFax = vtable.ReadFunction<SetMORFaxDelegate>(ref ptr);
        pGetMORFax = vtable.ReadFunction<GetMORFaxDelegate>(ref ptr);
        pSetDefaultFillingMethod = vtable.ReadFunction<SetDefaultFillingMethodDelegate>(ref ptr);
        pGetDefaultFillingMethod = vtable.ReadFunction<GetDefaultFillingMethodDelegate>(ref ptr);
        pSetLanguagePlus = vtable.ReadFunction<SetLanguagePlusDelegate>(ref ptr);
        pGetLanguagePlus = vtable.ReadFunction<GetLanguagePlusDelegate>(ref ptr);
        pSetFilter = vtable.ReadFunction<SetFilterDelegate>(ref ptr);
        pGetFilter = vtable.ReadFunction<GetFilterDelegate>(ref ptr);
        pSetFilterPlus = vtable.ReadFunction<SetFilterPlusDelegate>(ref ptr);
        pGetFilterPlus = vtable.ReadFunction<GetFilterPlusDelegate>(ref ptr);
        pSetHNRStyle = vtable.ReadFunction<SetHNRStyleDelegate>(ref ptr);
        pGetHNRStyle = vtable.ReadFunction<GetHNRStyleDelegate>(ref ptr);
        pSetHNRBoxHeight = vtable.ReadFunction<SetHNRBoxHeightDelegate>(ref ptr);
        pGetHNRBoxHeight = vtable.ReadFunction<GetHNRBoxHeightDelegate>(ref ptr);
        pSetHNRBoxWidth = vtable.ReadFunction<SetHNRBoxWidthDelegate>(ref ptr);
        pGetHNRBoxWidth = vtable.ReadFunction<GetHNRBoxWidthDelegate>(ref ptr);
        pSetHNRBoxSpace = vtable.ReadFunction<SetHNRBoxSpaceDelegate>(ref ptr);
        pGetHNRBoxSpace = vtable.ReadFunction<GetHNRBoxSpaceDelegate>(ref ptr);
        pSetHNRSpaceIncluded = vtable.ReadFunction<SetHNRSpaceIncludedDelegate>(ref ptr);
        pGetHNRSpaceIncluded = vtable.ReadFunction<GetHNRSpaceIncludedDelegate>(ref ptr);
        pSetTradeOff = vtable.ReadFunction<SetTradeOffDelegate>(ref ptr);
        pGetTradeOff = vtable.ReadFunction<GetTradeOffDelegate>(ref ptr);
        pSetOMRFill = vtable.ReadFunction<SetOMRFillDelegate>(ref ptr);
        pGetOMRFill = vtable.ReadFunction<GetOMRFillDelegate>(ref ptr);
        pSetOMRFrame = vtable.ReadFunction<SetOMRFrameDelegate>(ref ptr);
        pGetOMRFrame = vtable.ReadFunction<GetOMRFrameDelegate>(ref ptr);
        pSetOMRSensitivity = vtable.ReadFunction<SetOMRSensitivityDelegate>(ref ptr);
        pGetOMRSensitivity = vtable.ReadFunction<GetOMRSensitivityDelegate>(ref ptr);
        pSetCheck = vtable.ReadFunction<SetCheckDelegate>(ref ptr);
        pGetCheck = vtable.ReadFunction<GetCheckDelegate>(ref ptr);
        pSetCorrection = vtable.ReadFunction<SetCorrectionDelegate>(ref ptr);
        pGetCorrection = vtable.ReadFunction<GetCorrectionDelegate>(ref ptr);
        pSetSpellLanguage = vtable.ReadFunction<SetSpellLanguageDelegate>(ref ptr);
        pGetSpellLanguage = vtable.ReadFunction<GetSpellLanguageDelegate>(ref ptr);
        pSetDefaultRecognitionModule = vtable.ReadFunction<SetDefaultRecognitionModuleDelegate>(ref ptr);
        pGetDefaultRecognitionModule = vtable.ReadFunction<GetDefaultRecognitionModuleDelegate>(ref ptr);
        pSetMissingSymbol = vtable.ReadFunction<SetMissingSymbolDelegate>(ref ptr);
        pGetMissingSymbol = vtable.ReadFunction<GetMissingSymbolDelegate>(ref ptr);
        pSetRejectionSymbol = vtable.ReadFunction<SetRejectionSymbolDelegate>(ref ptr);
        pGetRejectionSymbol = vtable.ReadFunction<GetRejectionSymbolDelegate>(ref ptr);
        pSetWindowHandle = vtable.ReadFunction<SetWindowHandleDelegate>(ref ptr);
        pGetWindowHandle = vtable.ReadFunction<GetWindowHandleDelegate>(ref ptr);
        pSetLookForHeaderFooter = vtable.ReadFunction<SetLookForHeaderFooterDelegate>(ref ptr);
        pGetLookForHeaderFooter = vtable.ReadFunction<GetLookForHeaderFooterDelegate>(ref ptr);
        pSetLookForHyperlinks = vtable.ReadFunction<SetLookForHyperlinksDelegate>(ref ptr);
        pGetLookForHyperlinks = vtable.ReadFunction<GetLookForHyperlinksDelegate>(ref ptr);
        pSetKeepOriginalImage = vtable.ReadFunction<SetKeepOriginalImageDelegate>(ref ptr);
        pGetKeepOriginalImage = vtable.ReadFunction<GetKeepOriginalImageDelegate>(ref ptr);
        pSetOCRThreadCount = vtable.ReadFunction<SetOCRThreadCountDelegate>(ref ptr);
        pGetOCRThreadCount = vtable.ReadFunction<GetOCRThreadCountDelegate>(ref ptr);
        pSetRetainColors = vtable.ReadFunction<SetRetainColorsDelegate>(ref ptr);
        pGetRetainColors = vtable.ReadFunction<GetRetainColorsDelegate>(ref ptr);
        pSetKeepOCRImage = vtable.ReadFunction<SetKeepOCRImageDelegate>(ref ptr);
        pGetKeepOCRImage = vtable.ReadFunction<GetKeepOCRImageDelegate>(ref ptr);
        // The operation entries that follow the long run of getter and setter pairs are bound the
        // same way. Their position in this sequence, not their names, decides which native slot
        // each one gets.
        pOpen = vtable.ReadFunction<OpenDelegate>(ref ptr);
        pClose = vtable.ReadFunction<CloseDelegate>(ref ptr);
        pSave = vtable.ReadFunction<SaveDelegate>(ref ptr);
        pSetDefaults = vtable.ReadFunction<SetDefaultsDelegate>(ref ptr);
        pLoadSettings = vtable.ReadFunction<LoadSettingsDelegate>(ref ptr);
        pSaveSettings = vtable.ReadFunction<SaveSettingsDelegate>(ref ptr);
        pClearModified = vtable.ReadFunction<ClearModifiedDelegate>(ref ptr);
        pLoadImage = vtable.ReadFunction<LoadImageDelegate>(ref ptr);
        pScanImage = vtable.ReadFunction<ScanImageDelegate>(ref ptr);
        pLoadBitmap = vtable.ReadFunction<LoadBitmapDelegate>(ref ptr);
        pSaveImages = vtable.ReadFunction<SaveImagesDelegate>(ref ptr);
        pImagePreprocess = vtable.ReadFunction<ImagePreprocessDelegate>(ref ptr);
        pSetPreprocessTemplate = vtable.ReadFunction<SetPreprocessTemplateDelegate>(ref ptr);
        pGetPreprocessTemplate = vtable.ReadFunction<GetPreprocessTemplateDelegate>(ref ptr);
        pApplyPreprocessTemplate = vtable.ReadFunction<ApplyPreprocessTemplateDelegate>(ref ptr);
        pLocateZones = vtable.ReadFunction<LocateZonesDelegate>(ref ptr);
        pCDImport = vtable.ReadFunction<CDImportDelegate>(ref ptr);
        pCDExport = vtable.ReadFunction<CDExportDelegate>(ref ptr);
        pCDRemove = vtable.ReadFunction<CDRemoveDelegate>(ref ptr);
        pCDCount = vtable.ReadFunction<CDCountDelegate>(ref ptr);
        pCDName = vtable.ReadFunction<CDNameDelegate>(ref ptr);
        pCDSetData = vtable.ReadFunction<CDSetDataDelegate>(ref ptr);
        pCDGetData = vtable.ReadFunction<CDGetDataDelegate>(ref ptr);
        pApplyZoneTemplate = vtable.ReadFunction<ApplyZoneTemplateDelegate>(ref ptr);
        pApplyFormTemplate = vtable.ReadFunction<ApplyFormTemplateDelegate>(ref ptr);
        pSetTrainingData = vtable.ReadFunction<SetTrainingDataDelegate>(ref ptr);
        pGetTrainingData = vtable.ReadFunction<GetTrainingDataDelegate>(ref ptr);
        pGetUserDictionary = vtable.ReadFunction<GetUserDictionaryDelegate>(ref ptr);
        pSetUserDictionary = vtable.ReadFunction<SetUserDictionaryDelegate>(ref ptr);
        pRecognize = vtable.ReadFunction<RecognizeDelegate>(ref ptr);
        pConvertResults = vtable.ReadFunction<ConvertResultsDelegate>(ref ptr);
        pExecuteWorkflow = vtable.ReadFunction<ExecuteWorkflowDelegate>(ref ptr);
        pSetDropoutColorWeights = vtable.ReadFunction<SetDropoutColorWeightsDelegate>(ref ptr);
        pGetDropoutColorWeights = vtable.ReadFunction<GetDropoutColorWeightsDelegate>(ref ptr);
        pSetThumbnailImgInfo = vtable.ReadFunction<SetThumbnailImgInfoDelegate>(ref ptr);
        pGetThumbnailImgInfo = vtable.ReadFunction<GetThumbnailImgInfoDelegate>(ref ptr);
        pProcessPages = vtable.ReadFunction<ProcessPagesDelegate>(ref ptr);
        pSetZoneTemplate = vtable.ReadFunction<SetZoneTemplateDelegate>(ref ptr);
        pGetZoneTemplate = vtable.ReadFunction<GetZoneTemplateDelegate>(ref ptr);
        pGetWorkingFileName = vtable.ReadFunction<GetWorkingFileNameDelegate>(ref ptr);
        pCDNameEx = vtable.ReadFunction<CDNameExDelegate>(ref ptr);
        pGetTitle = vtable.ReadFunction<GetTitleDelegate>(ref ptr);
        pSetTitle = vtable.ReadFunction<SetTitleDelegate>(ref ptr);
        pEnableUIMode = vtable.ReadFunction<EnableUIModeDelegate>(ref ptr);
        pGetActive = vtable.ReadFunction<GetActiveDelegate>(ref ptr);
        pSetActive = vtable.ReadFunction<SetActiveDelegate>(ref ptr);
        pGetSettingManager = vtable.ReadFunction<GetSettingManagerDelegate>(ref ptr);
        pGetUniqueID = vtable.ReadFunction<GetUniqueIDDelegate>(ref ptr);
        pSetUILang = vtable.ReadFunction<SetUILangDelegate>(ref ptr);
        pGetUILang = vtable.ReadFunction<GetUILangDelegate>(ref ptr);
        pGetStatistics = vtable.ReadFunction<GetStatisticsDelegate>(ref ptr);
        pGetFindText = vtable.ReadFunction<GetFindTextDelegate>(ref ptr);
        pGetDocumentProperty = vtable.ReadFunction<GetDocumentPropertyDelegate>(ref ptr);
        pSetDocumentProperty = vtable.ReadFunction<SetDocumentPropertyDelegate>(ref ptr);
        pGetZoningFlags = vtable.ReadFunction<GetZoningFlagsDelegate>(ref ptr);
        pSetZoningFlags = vtable.ReadFunction<SetZoningFlagsDelegate>(ref ptr);
        pGetLegalPleading = vtable.ReadFunction<GetLegalPleadingDelegate>(ref ptr);
        pSetLegalPleading = vtable.ReadFunction<SetLegalPleadingDelegate>(ref ptr);
        pGetSingleLanguageDetection = vtable.ReadFunction<GetSingleLanguageDetectionDelegate>(ref ptr);
        pSetSingleLanguageDetection = vtable.ReadFunction<SetSingleLanguageDetectionDelegate>(ref ptr);
        pCleanBuffers = vtable.ReadFunction<CleanBuffersDelegate>(ref ptr);
        pGetFindBarZones = vtable.ReadFunction<GetFindBarZonesDelegate>(ref ptr);
        pSetFindBarZones = vtable.ReadFunction<SetFindBarZonesDelegate>(ref ptr);
        pSetAutoZoning_FreeForm = vtable.ReadFunction<SetAutoZoning_FreeFormDelegate>(ref ptr);
        pGetAutoZoning_FreeForm = vtable.ReadFunction<GetAutoZoning_FreeFormDelegate>(ref ptr);
        // The AddRef runs only after every slot has been read. With true the wrapper gains one
        // reference of its own; with false it takes over the reference the pointer already
        // carries.
        if(addref)
            vtable.pAddRef(pInterface);  

        // The two event helpers are created last and receive this, so by then the interface
        // pointer and all delegate fields are already assigned.
        pIDocumentEvents = new IDocumentEvents(this);
        pIDocumentCheckEvents = new IDocumentCheckEvents(this);
    
    }

/// <summary>
/// The native call writes an interface pointer into raw_Engine. A zero pointer yields null; any
/// other value is wrapped with addref false, which takes over the reference the COM out parameter
/// carries instead of adding one.
/// </summary>
[SecuritySafeCritical]
public void GetEngine([Out] out Engine Engine)
{
    IntPtr raw_Engine = default(IntPtr);
    // ThrowExceptionForHR returns quietly for success codes, including non-zero ones such as
    // S_FALSE, and throws for failure codes. In that case the exception propagates before Engine
    // is assigned, so the caller never sees a result.
    Marshal.ThrowExceptionForHR(pGetEngine(pInterface, out raw_Engine));
    Engine = (raw_Engine == IntPtr.Zero) ? null : new Engine(raw_Engine, false);
}

/// <summary>
/// Follows the same pattern as GetEngine. Each call builds a new Pages wrapper, so two calls give
/// two distinct managed objects even when the native side returns the same pointer.
/// </summary>
[SecuritySafeCritical]
public void GetPages([Out] out Pages Pages)
{
    IntPtr raw_Pages = default(IntPtr);
    Marshal.ThrowExceptionForHR(pGetPages(pInterface, out raw_Pages));
    Pages = (raw_Pages == IntPtr.Zero) ? null : new Pages(raw_Pages, false);
}

/// <summary>
/// The zero check keeps a missing active page from being wrapped. A zero pointer becomes null
/// rather than a Page around IntPtr.Zero.
/// </summary>
[SecuritySafeCritical]
public void GetActivePage([Out] out Page ActivePage)
{
    IntPtr raw_ActivePage = default(IntPtr);
    Marshal.ThrowExceptionForHR(pGetActivePage(pInterface, out raw_ActivePage));
    ActivePage = (raw_ActivePage == IntPtr.Zero) ? null : new Page(raw_ActivePage, false);
}

/// <summary>
/// Collection getter with the same rules: zero maps to null, and any other pointer is wrapped
/// without an extra AddRef.
/// </summary>
[SecuritySafeCritical]
public void GetRecognitionLanguages([Out] out RecognitionLanguages RecognitionLanguages)
{
    IntPtr raw_RecognitionLanguages = default(IntPtr);
    Marshal.ThrowExceptionForHR(pGetRecognitionLanguages(pInterface, out raw_RecognitionLanguages));
    RecognitionLanguages = (raw_RecognitionLanguages == IntPtr.Zero) ? null : new RecognitionLanguages(raw_RecognitionLanguages, false);
}

[SecuritySafeCritical]
public void GetBarcodeTypes([Out] out BarcodeTypes BarcodeTypes)
{
    IntPtr raw_BarcodeTypes = default(IntPtr);
    Marshal.ThrowExceptionForHR(pGetBarcodeTypes(pInterface, out raw_BarcodeTypes));
    BarcodeTypes = (raw_BarcodeTypes == IntPtr.Zero) ? null : new BarcodeTypes(raw_BarcodeTypes, false);
}

[SecuritySafeCritical]
public void GetVerticalDictionaries([Out] out VerticalDictionaries VerticalDictionaries)
{
    IntPtr raw_VerticalDictionaries = default(IntPtr);
    Marshal.ThrowExceptionForHR(pGetVerticalDictionaries(pInterface, out raw_VerticalDictionaries));
    VerticalDictionaries = (raw_VerticalDictionaries == IntPtr.Zero) ? null : new VerticalDictionaries(raw_VerticalDictionaries, false);
}

/// <summary>
/// Same zero-to-null and no-extra-AddRef rule as the other getters; the wrapper is built from
/// whatever pointer the native call wrote.
/// </summary>
[SecuritySafeCritical]
public void GetWFHandler([Out] out WFHandler WFHandler)
{
    IntPtr raw_WFHandler = default(IntPtr);
    Marshal.ThrowExceptionForHR(pGetWFHandler(pInterface, out raw_WFHandler));
    WFHandler = (raw_WFHandler == IntPtr.Zero) ? null : new WFHandler(raw_WFHandler, false);
}

/// <summary>
/// The name goes to the native call unchanged. The only check made here is on the returned HRESULT,
/// so a null or empty name is judged entirely by the native side.
/// </summary>
[SecuritySafeCritical]
public void Open([In, MarshalAs(UnmanagedType.BStr)] String DocName)
{
    Marshal.ThrowExceptionForHR(pOpen(pInterface, DocName));
}

/// <summary>
/// Forwards the call and checks its HRESULT. Nothing here changes pInterface or the delegate
/// fields, so the wrapper's own state is the same after Close as before it.
/// </summary>
[SecuritySafeCritical]
public void Close()
{
    Marshal.ThrowExceptionForHR(pClose(pInterface));
}

/// <summary>
/// DocName is declared as an optional object rather than a string, so it is converted to a variant
/// instead of being passed straight through.
/// </summary>
[SecuritySafeCritical]
public void Save([In, MarshalAs(UnmanagedType.Struct), Optional] Object DocName)
{
    var var_DocName = NativeMarshalers.Variant.ToVariant(DocName);
    Marshal.ThrowExceptionForHR(pSave(pInterface, var_DocName));
    // The variant is cleared only after the native call has returned. Clearing it before the call
    // would hand the native side an emptied argument.
    var_DocName.Clear();
}

[SecuritySafeCritical]
public void SetDefaults()
{
    Marshal.ThrowExceptionForHR(pSetDefaults(pInterface));
}

[SecuritySafeCritical]
public void LoadSettings([In, MarshalAs(UnmanagedType.BStr)] String SettingFile)
{
    Marshal.ThrowExceptionForHR(pLoadSettings(pInterface, SettingFile));
}

[SecuritySafeCritical]
public void SaveSettings([In, MarshalAs(UnmanagedType.BStr)] String SettingFile)
{
    Marshal.ThrowExceptionForHR(pSaveSettings(pInterface, SettingFile));
}

[SecuritySafeCritical]
public void ClearModified()
{
    Marshal.ThrowExceptionForHR(pClearModified(pInterface));
}

/// <summary>
/// FileName defaults to an empty string, and InsertPos and IMAGEINDEX both default to -1. All three
/// are passed through unchanged, so what those defaults select is decided by the native side.
/// </summary>
[SecuritySafeCritical]
public void LoadImage([In, MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue("")] String FileName, [In, Optional, DefaultParameterValue(-1)] Int32 InsertPos, [In, Optional, DefaultParameterValue(-1)] Int32 IMAGEINDEX, [Out] out Page FirstPage)
{
    IntPtr raw_FirstPage = default(IntPtr);
    // The pointer written into raw_FirstPage becomes FirstPage through the usual zero-to-null
    // check.
    Marshal.ThrowExceptionForHR(pLoadImage(pInterface, FileName, InsertPos, IMAGEINDEX, out raw_FirstPage));
    FirstPage = (raw_FirstPage == IntPtr.Zero) ? null : new Page(raw_FirstPage, false);
}

/// <summary>
/// A null scanner is not rejected here but sent as IntPtr.Zero. Otherwise the wrapper's own
/// pInterface is passed, so the native call works on the object behind that wrapper.
/// </summary>
[SecuritySafeCritical]
public void ScanImage([In] Scanner UsedScanner, [In, Optional, DefaultParameterValue(-1)] Int32 InsertPos, [Out] out Page FirstPage)
{
    IntPtr raw_FirstPage = default(IntPtr);
    Marshal.ThrowExceptionForHR(pScanImage(pInterface, (UsedScanner != null) ? UsedScanner.pInterface : IntPtr.Zero, InsertPos, out raw_FirstPage));
    FirstPage = (raw_FirstPage == IntPtr.Zero) ? null : new Page(raw_FirstPage, false);
}

/// <summary>
/// Mirrors ScanImage for a MemoryBitmap: null becomes IntPtr.Zero, and the returned page pointer is
/// either wrapped or mapped to null.
/// </summary>
[SecuritySafeCritical]
public void LoadBitmap([In] MemoryBitmap Bitmap, [In, Optional, DefaultParameterValue(-1)] Int32 InsertPos, [Out] out Page Page)
{
    IntPtr raw_Page = default(IntPtr);
    Marshal.ThrowExceptionForHR(pLoadBitmap(pInterface, (Bitmap != null) ? Bitmap.pInterface : IntPtr.Zero, InsertPos, out raw_Page));
    Page = (raw_Page == IntPtr.Zero) ? null : new Page(raw_Page, false);
}

/// <summary>
/// FileName and Format go straight through. Each of the five optional object arguments is first
/// turned into a variant, and all five are kept alive until the single native call below has
/// finished.
/// </summary>
[SecuritySafeCritical]
public void SaveImages([In, MarshalAs(UnmanagedType.BStr)] String FileName, [In] IMF_FORMAT Format, [In, MarshalAs(UnmanagedType.Struct), Optional] Object MultiPage, [In, MarshalAs(UnmanagedType.Struct), Optional] Object Range, [In, MarshalAs(UnmanagedType.Struct), Optional] Object NumberingBase, [In, MarshalAs(UnmanagedType.Struct), Optional] Object NumberingDigits, [In, MarshalAs(UnmanagedType.Struct), Optional] Object IMAGEINDEX)
{
    var var_MultiPage = NativeMarshalers.Variant.ToVariant(MultiPage);
    var var_Range = NativeMarshalers.Variant.ToVariant(Range);
    var var_NumberingBase = NativeMarshalers.Variant.ToVariant(NumberingBase);
    var var_NumberingDigits = NativeMarshalers.Variant.ToVariant(NumberingDigits);
    var var_IMAGEINDEX = NativeMarshalers.Variant.ToVariant(IMAGEINDEX);
    Marshal.ThrowExceptionForHR(pSaveImages(pInterface, FileName, Format, var_MultiPage, var_Range, var_NumberingBase, var_NumberingDigits, var_IMAGEINDEX));
    // The five variants are cleared in the same order they were created, and only after
    // pSaveImages has returned.
    var_MultiPage.Clear();
    var_Range.Clear();
    var_NumberingBase.Clear();
    var_NumberingDigits.Clear();
    var_IMAGEINDEX.Clear();
}

/// <summary>
/// Pages is converted to a variant and handed over as is. This wrapper does no interpretation or
/// range checking of which pages are meant.
/// </summary>
[SecuritySafeCritical]
public void ImagePreprocess([In, MarshalAs(UnmanagedType.Struct), Optional] Object Pages)
{
    var var_Pages = NativeMarshalers.Variant.ToVariant(Pages);
    Marshal.ThrowExceptionForHR(pImagePreprocess(pInterface, var_Pages));
    var_Pages.Clear();
}

[SecuritySafeCritical]
public void SetPreprocessTemplate([In, MarshalAs(UnmanagedType.BStr)] String Name, [In, MarshalAs(UnmanagedType.VariantBool)] Boolean Embedded)
{
    // Converts a managed bool to VARIANT_BOOL, where true is -1 and false is 0. For example,
    // Embedded = true sends (Int16)-1, not 1.
    Marshal.ThrowExceptionForHR(pSetPreprocessTemplate(pInterface, Name, (Int16)(Embedded ? -1 : 0)));
}

/// <summary>
/// Name is filled directly by the native call. Embedded arrives as a 16-bit value and is converted
/// below.
/// </summary>
[SecuritySafeCritical]
public void GetPreprocessTemplate([Out, MarshalAs(UnmanagedType.BStr)] out String Name, [Out, MarshalAs(UnmanagedType.VariantBool)] out Boolean Embedded)
{
    Int16 raw_Embedded = default(Int16);
    Marshal.ThrowExceptionForHR(pGetPreprocessTemplate(pInterface, out Name, out raw_Embedded));
    // Only the exact value -1 maps back to true. A native result of 0 gives false, and so would
    // any other value such as 1, because the test is equality with -1 rather than non-zero.
    Embedded = (raw_Embedded == -1);
}

/// <summary>
/// Combines both conversions: Embedded becomes -1 or 0, and Pages becomes a variant that is cleared
/// once the call returns.
/// </summary>
[SecuritySafeCritical]
public void ApplyPreprocessTemplate([In, MarshalAs(UnmanagedType.BStr)] String Name, [In, MarshalAs(UnmanagedType.VariantBool)] Boolean Embedded, [In, MarshalAs(UnmanagedType.Struct), Optional] Object Pages)
{
    var var_Pages = NativeMarshalers.Variant.ToVariant(Pages);
    Marshal.ThrowExceptionForHR(pApplyPreprocessTemplate(pInterface, Name, (Int16)(Embedded ? -1 : 0), var_Pages));
    var_Pages.Clear();
}

/// <summary>
/// Flags defaults to 0 and is passed as a plain Int32. Pages follows the same build, call, clear
/// pattern as the other methods.
/// </summary>
[SecuritySafeCritical]
public void LocateZones([In, Optional, DefaultParameterValue(0)] Int32 Flags, [In, MarshalAs(UnmanagedType.Struct), Optional] Object Pages)
{
    var var_Pages = NativeMarshalers.Variant.ToVariant(Pages);
    Marshal.ThrowExceptionForHR(pLocateZones(pInterface, Flags, var_Pages));
    var_Pages.Clear();
}

/// <summary>
/// Type and both names are forwarded unchanged, and CDExport and CDRemove below follow the same
/// form. Whether a name exists or a file can be read is reported only through the HRESULT.
/// </summary>
[SecuritySafeCritical]
public void CDImport([In] CD_TYPE Type, [In, MarshalAs(UnmanagedType.BStr)] String Name, [In, MarshalAs(UnmanagedType.BStr)] String FileName)
{
    Marshal.ThrowExceptionForHR(pCDImport(pInterface, Type, Name, FileName));
}

[SecuritySafeCritical]
public void CDExport([In] CD_TYPE Type, [In, MarshalAs(UnmanagedType.BStr)] String Name, [In, MarshalAs(UnmanagedType.BStr)] String FileName)
{
    Marshal.ThrowExceptionForHR(pCDExport(pInterface, Type, Name, FileName));
}

[SecuritySafeCritical]
public void CDRemove([In] CD_TYPE Type, [In, MarshalAs(UnmanagedType.BStr)] String Name)
{
    Marshal.ThrowExceptionForHR(pCDRemove(pInterface, Type, Name));
}

/// <summary>
/// Counter starts at 0 and is overwritten by the native call. A failing HRESULT throws before the
/// return, so a caller only ever receives a count from a successful call.
/// </summary>
[SecuritySafeCritical]
public Int32 CDCount([In] CD_TYPE Type)
{
    Int32 Counter = default(Int32);
    Marshal.ThrowExceptionForHR(pCDCount(pInterface, Type, out Counter));
    return Counter;
}

/// <summary>
/// Index is passed as is, with no bounds check against CDCount here. An index the native side
/// rejects surfaces as an exception through its HRESULT.
/// </summary>
[SecuritySafeCritical]
public String CDName([In] CD_TYPE Type, [In] Int32 Index)
{
    String retVal = default(String);
    Marshal.ThrowExceptionForHR(pCDName(pInterface, Type, Index, out retVal));
    return retVal;
}

/// <summary>
/// Unlike the other object parameters, Data has no Optional attribute, so callers must supply it.
/// It is converted to a variant for the call and cleared afterwards.
/// </summary>
[SecuritySafeCritical]
public void CDSetData([In] CD_TYPE Type, [In, MarshalAs(UnmanagedType.BStr)] String Name, [In, MarshalAs(UnmanagedType.Struct)] Object Data)
{
    var var_Data = NativeMarshalers.Variant.ToVariant(Data);
    Marshal.ThrowExceptionForHR(pCDSetData(pInterface, Type, Name, var_Data));
    var_Data.Clear();
}

[SecuritySafeCritical]
public Object CDGetData([In] CD_TYPE Type, [In, MarshalAs(UnmanagedType.BStr)] String Name)
{
    NativeMarshalers.Variant var_varRetVal = default;
    // The native call fills var_varRetVal. If it fails, the exception leaves before any conversion
    // or clearing takes place.
    Marshal.ThrowExceptionForHR(pCDGetData(pInterface, Type, Name, out var_varRetVal));
    // Conversion happens before Clear. Reversing the two would convert an already cleared variant.
    var varRetVal = var_varRetVal.ToObject();
    var_varRetVal.Clear();
    return varRetVal;
}

/// <summary>
/// Same shape as ApplyPreprocessTemplate: Embedded is sent as -1 or 0, and Pages travels as a
/// variant that is cleared after the call.
/// </summary>
[SecuritySafeCritical]
public void ApplyZoneTemplate([In, MarshalAs(UnmanagedType.BStr)] String Name, [In, MarshalAs(UnmanagedType.VariantBool)] Boolean Embedded, [In, MarshalAs(UnmanagedType.Struct), Optional] Object Pages)
{
    var var_Pages = NativeMarshalers.Variant.ToVariant(Pages);
    Marshal.ThrowExceptionForHR(pApplyZoneTemplate(pInterface, Name, (Int16)(Embedded ? -1 : 0), var_Pages));
    var_Pages.Clear();
}

/// <summary>
/// Identical marshaling to ApplyZoneTemplate; only the native slot called differs.
/// </summary>
[SecuritySafeCritical]
public void ApplyFormTemplate([In, MarshalAs(UnmanagedType.BStr)] String Name, [In, MarshalAs(UnmanagedType.VariantBool)] Boolean Embedded, [In, MarshalAs(UnmanagedType.Struct), Optional] Object Pages)
{
    var var_Pages = NativeMarshalers.Variant.ToVariant(Pages);
    Marshal.ThrowExceptionForHR(pApplyFormTemplate(pInterface, Name, (Int16)(Embedded ? -1 : 0), var_Pages));
    var_Pages.Clear();
}

/// <summary>
/// Embedded goes through the same -1 or 0 VARIANT_BOOL conversion, and Name is passed unchanged.
/// </summary>
[SecuritySafeCritical]
public void SetTrainingData([In, MarshalAs(UnmanagedType.BStr)] String Name, [In, MarshalAs(UnmanagedType.VariantBool)] Boolean Embedded)
{
    Marshal.ThrowExceptionForHR(pSetTrainingData(pInterface, Name, (Int16)(Embedded ? -1 : 0)));
}
}
}
