/*
 * Declares the raw call signatures through which the Document wrapper reaches its native
 * counterpart, plus the public delegate types for the document's events. Each internal delegate
 * takes the native interface pointer first, then the method's own arguments in native order, and
 * returns an int status instead of throwing. Strings pass through NativeBstrMarshaler, and object
 * results come back as bare IntPtr values that other parts of the class must wrap. The parameter
 * types, their widths and their order form a binary contract with the native side, so a mismatch
 * corrupts the call instead of failing cleanly.
 */
using System;
using System.ComponentModel;
using DormeTra.RendaVan.NativeMarshalers;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Represents a %Document. Use this object to perform various tasks on the individual
    /// %Document.
    /// </summary>
    public partial class Document : CoClass
    {
        /// <summary>
        /// Because CanContinue is passed by ref, a handler's assignment travels back to whoever
        /// raised the event, so the last handler to run decides the value the caller sees.
        /// </summary>
        public delegate void CanContinueHandler(Document Document, int UniqueID, ref bool CanContinue);
        /// <summary>
        /// Opinion is passed by ref, so each handler can read the verdict already set for the word
        /// on this page and zone and replace it before the caller acts on it.
        /// </summary>
        public delegate void CheckHandler(Document Document, int Page, int Zone, string Word, ref CHECKWORDRETURNCODE Opinion);
        /// <summary>
        /// Closed, loaded and saved notifications share one shape: the sending document plus an int
        /// identifier, with nothing for the handler to return.
        /// </summary>
        public delegate void DocumentClosedHandler(Document Document, int UniqueID);
        public delegate void DocumentLoadedHandler(Document Document, int UniqueID);
        public delegate void DocumentSavedHandler(Document Document, int UniqueID);
        #region Methods

        /// <summary>
        /// EditorBrowsable(Never) keeps these plumbing types out of IntelliSense, and
        /// SuppressUnmanagedCodeSecurity skips the runtime's unmanaged-code permission stack walk
        /// on each call through the delegate where that check applies. Removing either attribute
        /// leaves the signatures unchanged. Every delegate below repeats both.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int CDRemoveDelegate(
            [In] IntPtr pInterface,
            [In] CD_TYPE Type,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Name);

        /// <summary>
        /// Data is a Variant passed by value with [In], so the native side receives a copy of the
        /// value and nothing it changes flows back into the caller's Variant.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int CDSetDataDelegate(
            [In] IntPtr pInterface,
            [In] CD_TYPE Type,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Name,
            [In] Variant Data);

        /// <summary>
        /// Takes no arguments beyond the interface pointer, so the int status is the only feedback
        /// the caller gets.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int CleanBuffersDelegate(
            [In] IntPtr pInterface);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int ClearModifiedDelegate(
            [In] IntPtr pInterface);

        /// <summary>
        /// Like the other no-argument calls, only the int status reports the outcome, and the
        /// caller must check it, because a failure raises no managed exception here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int CloseDelegate(
            [In] IntPtr pInterface);

        /// <summary>
        /// Converter is a raw IntPtr, not a managed object, so the caller must hand over a native
        /// interface pointer it has already obtained. Pages travels as a Variant, which lets one
        /// parameter carry whatever page selection the native side accepts.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int ConvertResultsDelegate(
            [In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string FileName,
            [In] IntPtr Converter,
            [In] Variant Pages);

        /// <summary>
        /// Enable is a 16-bit short, so a managed bool must be converted before the call. Declaring
        /// it as bool would change the marshaled width.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int EnableUIModeDelegate(
            [In] IntPtr pInterface,
            [In] short Enable);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int ExecuteWorkflowDelegate(
            [In] IntPtr pInterface,
            [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string FileName);

        /// <summary>
        /// IsActive comes back as a short, not a bool, so the wrapper decides how to map the raw
        /// value. Keeping the width at 16 bits matters because the native side writes exactly that
        /// many bytes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetActiveDelegate(
            [In] IntPtr pInterface,
            [Out] out short IsActive);

        /// <summary>
        /// The page arrives as a bare address and the marshaler does not wrap it, so the caller
        /// must build the managed page object itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetActivePageDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr ActivePage);

        /// <summary>
        /// The Column, Graphics and Table variants return int, while Form and FreeForm return
        /// short. Each width must match its native getter. Unifying them would make the native side
        /// write a different number of bytes than the managed side reads.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetAutoZoning_ColumnDelegate(
            [In] IntPtr pInterface,
            [Out] out int AutoZoning);

        /// <summary>
        /// This is the short-width counterpart of the Column getter. The result is not
        /// interchangeable with the int variants without an explicit conversion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetAutoZoning_FormDelegate(
            [In] IntPtr pInterface,
            [Out] out short AutoZoning);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetAutoZoning_FreeFormDelegate(
            [In] IntPtr pInterface,
            [Out] out short AutoZoning);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetAutoZoning_GraphicsDelegate(
            [In] IntPtr pInterface,
            [Out] out int AutoZoning);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetAutoZoning_TableDelegate(
            [In] IntPtr pInterface,
            [Out] out int AutoZoning);

        /// <summary>
        /// The barcode type collection arrives as a raw interface pointer that the caller must wrap
        /// before use.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetBarcodeTypesDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr BarcodeTypes);

        /// <summary>
        /// This returns the same IMG_CONVERSION enum type as the Conversion getter below, so both
        /// values can be compared directly without any mapping.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetBinarizationDelegate(
            [In] IntPtr pInterface,
            [Out] out IMG_CONVERSION Conversion);

        /// <summary>
        /// Brightness and BrightnessThreshold are separate int getters, so reading one tells
        /// nothing about the other.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetBrightnessDelegate(
            [In] IntPtr pInterface,
            [Out] out int Brightness);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetBrightnessThresholdDelegate(
            [In] IntPtr pInterface,
            [Out] out int BrightnessThreshold);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetCheckDelegate(
            [In] IntPtr pInterface,
            [Out] out short Check);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetConversionDelegate(
            [In] IntPtr pInterface,
            [Out] out IMG_CONVERSION Conversion);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetCorrectionDelegate(
            [In] IntPtr pInterface,
            [Out] out short Correction);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetDecompMethodDelegate(
            [In] IntPtr pInterface,
            [Out] out IMG_DECOMP DecompMethod);

        /// <summary>
        /// The out parameter shares its name with its enum type, FILLINGMETHOD, so inside the
        /// signature the name refers to the parameter, not the type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetDefaultFillingMethodDelegate(
            [In] IntPtr pInterface,
            [Out] out FILLINGMETHOD FILLINGMETHOD);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetDefaultRecognitionModuleDelegate(
            [In] IntPtr pInterface,
            [Out] out RECOGNITIONMODULE RECOGNITIONMODULE);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetDeskewDelegate(
            [In] IntPtr pInterface,
            [Out] out IMG_DESKEW Deskew);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetDespeckleModeDelegate(
            [In] IntPtr pInterface,
            [Out] out short DespeckleMode);

        /// <summary>
        /// A DOCUMENT_PROPERTY selector goes in and one string comes out, so one signature serves
        /// every property the enum names instead of one getter per property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetDocumentPropertyDelegate(
            [In] IntPtr pInterface,
            [In] DOCUMENT_PROPERTY Type,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Value);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetDownSampleDelegate(
            [In] IntPtr pInterface,
            [Out] out short DownSample);

        /// <summary>
        /// The three weights are positional outs written in the order Red, Green, Blue. Reordering
        /// them here would silently swap channels, because the native side fills by position, not
        /// by name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetDropoutColorWeightsDelegate(
            [In] IntPtr pInterface,
            [Out] out int Red,
            [Out] out int Green,
            [Out] out int Blue);

        /// <summary>
        /// This returns a bare pointer to the owning engine. The caller must wrap it rather than
        /// assume an existing managed engine object is reused.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetEngineDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr Engine);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetFaxCorrectionDelegate(
            [In] IntPtr pInterface,
            [Out] out short FaxCorrection);

        /// <summary>
        /// GetFileName, and GetWorkingFileName further down, both return strings through the custom
        /// marshaler, so the managed string is built by that marshaler, not by default interop.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetFileNameDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string FileName);

        /// <summary>
        /// Filter comes back as a CHR_FILTER enum, while the GetFilterPlus variant below returns a
        /// string through the custom marshaler. The two getters use different representations and
        /// cannot be read interchangeably.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetFilterDelegate(
            [In] IntPtr pInterface,
            [Out] out CHR_FILTER Filter);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetFilterPlusDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Filter);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetFindBarZonesDelegate(
            [In] IntPtr pInterface,
            [Out] out short FindBarZones);

        /// <summary>
        /// Six parameters follow the interface pointer, and their native order is Page, Position,
        /// WordList, Flags, WordEnvLen. The result is a raw pointer the caller must wrap. WordList
        /// is a Variant, so one argument can carry the set of words being searched for.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetFindTextDelegate(
            [In] IntPtr pInterface,
            [In] int Page,
            [In] int Position,
            [In] Variant WordList,
            [In] FINDTEXTFLAG Flags,
            [In] int WordEnvLen,
            [Out] out IntPtr SearchText);

        /// <summary>
        /// Height, space and width are three independent int getters, so a caller needing all three
        /// makes three native calls.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetHNRBoxHeightDelegate(
            [In] IntPtr pInterface,
            [Out] out int BoxHeight);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetHNRBoxSpaceDelegate(
            [In] IntPtr pInterface,
            [Out] out int BoxSpace);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetHNRBoxWidthDelegate(
            [In] IntPtr pInterface,
            [Out] out int BoxWidth);

        /// <summary>
        /// This out parameter is named v, unlike its neighbours. Only the position and the 16-bit
        /// short width matter to marshaling, not the name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetHNRSpaceIncludedDelegate(
            [In] IntPtr pInterface,
            [Out] out short v);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetHNRStyleDelegate(
            [In] IntPtr pInterface,
            [Out] out HNR_STYLE Style);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetInversionDelegate(
            [In] IntPtr pInterface,
            [Out] out IMG_INVERT Inversion);

        /// <summary>
        /// The two Keep flags, for the OCR image and the original image, are separate 16-bit
        /// shorts, each read by its own call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetKeepOCRImageDelegate(
            [In] IntPtr pInterface,
            [Out] out short Keep);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetKeepOriginalImageDelegate(
            [In] IntPtr pInterface,
            [Out] out short Keep);

        /// <summary>
        /// The language setting comes back as a string through the custom marshaler, not as the
        /// LANGUAGES enum used by the spell and UI language getters below.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetLanguagePlusDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Language);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetLegalPleadingDelegate(
            [In] IntPtr pInterface,
            [Out] out short LegalPleading);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetLookForHeaderFooterDelegate(
            [In] IntPtr pInterface,
            [Out] out short LookFor);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetLookForHyperlinksDelegate(
            [In] IntPtr pInterface,
            [Out] out short LookFor);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetMORFaxDelegate(
            [In] IntPtr pInterface,
            [Out] out short MORFax);

        /// <summary>
        /// The missing symbol and the rejection symbol below are both strings, not chars, so each
        /// may hold more than one character.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetMissingSymbolDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Symbol);

        /// <summary>
        /// Modified is a short, like the other flag getters, and the caller maps it to a managed
        /// value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetModifiedDelegate(
            [In] IntPtr pInterface,
            [Out] out short Modified);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetNongriddedTableDetectDelegate(
            [In] IntPtr pInterface,
            [Out] out short Detect);

        /// <summary>
        /// The thread count is an int and is returned as the native side reports it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetOCRThreadCountDelegate(
            [In] IntPtr pInterface,
            [Out] out int Count);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetOMRFillDelegate(
            [In] IntPtr pInterface,
            [Out] out short Fill);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetOMRFrameDelegate(
            [In] IntPtr pInterface,
            [Out] out OMR_FRAME Frame);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetOMRSensitivityDelegate(
            [In] IntPtr pInterface,
            [Out] out OMR_SENSE Sensitivity);

        /// <summary>
        /// The page collection is returned as a raw pointer, so each call hands back an address the
        /// caller must turn into a managed collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetPagesDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr Pages);

        /// <summary>
        /// The Name plus Embedded pair recurs in the training data, zone template and user
        /// dictionary getters. Both outs are written by one native call, so the caller gets them
        /// together.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetPreprocessTemplateDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Name,
            [Out] out short Embedded);

        /// <summary>
        /// Recognition languages arrive as a raw collection pointer, distinct from the single
        /// string returned by GetLanguagePlus.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetRecognitionLanguagesDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr RecognitionLanguages);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetRejectionSymbolDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Symbol);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetResEnhancementDelegate(
            [In] IntPtr pInterface,
            [Out] out IMG_RESENH ResEnhancement);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetRetainColorsDelegate(
            [In] IntPtr pInterface,
            [Out] out RETAINCOLOR Color);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetRotationDelegate(
            [In] IntPtr pInterface,
            [Out] out IMG_ROTATE Rotation);

        /// <summary>
        /// The setting manager is handed out as a bare pointer that the caller must wrap before
        /// reading settings from it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetSettingManagerDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr SettingManager);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetSingleLanguageDetectionDelegate(
            [In] IntPtr pInterface,
            [Out] out short LanguageDetection);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetSlopeDelegate(
            [In] IntPtr pInterface,
            [Out] out int Slope);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetSpellLanguageDelegate(
            [In] IntPtr pInterface,
            [Out] out LANGUAGES Language);

        /// <summary>
        /// Statistics come back as a raw object pointer, not as plain values, so reading them takes
        /// further calls on that object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetStatisticsDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr Statistics);

        /// <summary>
        /// ComAliasName only records that Color is an OLE_COLOR and does not change marshaling, so
        /// the managed side sees a plain 32-bit unsigned value. Info arrives as a raw pointer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetThumbnailImgInfoDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr Info,
            [Out, ComAliasName("stdole.OLE_COLOR")] out uint Color);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetTitleDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Title);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetTradeOffDelegate(
            [In] IntPtr pInterface,
            [Out] out RMTRADEOFF TradeOff);

        /// <summary>
        /// This has the same Name plus Embedded layout as the preprocess template getter. The two
        /// outs must stay in this order.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetTrainingDataDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Name,
            [Out] out short Embedded);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetUILangDelegate(
            [In] IntPtr pInterface,
            [Out] out LANGUAGES UILang);

        /// <summary>
        /// ID uses the same int width as the UniqueID parameter in the event handler delegates.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetUniqueIDDelegate(
            [In] IntPtr pInterface,
            [Out] out int ID);

        /// <summary>
        /// This extends the Name plus Embedded pair with a Variant SectionName out, so a caller
        /// handling this result needs the Variant type in addition to the string and short.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetUserDictionaryDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Name,
            [Out] out short Embedded,
            [Out] out Variant SectionName);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetVerticalDictionariesDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr VerticalDictionaries);

        /// <summary>
        /// The workflow handler is returned as a bare pointer for the caller to wrap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetWFHandlerDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr WFHandler);

        /// <summary>
        /// The window handle is an IntPtr, so it stays pointer-sized on both 32-bit and 64-bit
        /// processes. Narrowing it to int would truncate handles on 64-bit processes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetWindowHandleDelegate(
            [In] IntPtr pInterface,
            [Out] out IntPtr Handle);

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetWorkingFileNameDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string FileName);

        /// <summary>
        /// This closes the set of getters that return a template name together with its embedded
        /// flag. Its layout matches the preprocess template getter exactly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int GetZoneTemplateDelegate(
            [In] IntPtr pInterface,
            [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Name,
            [Out] out short Embedded);

        #endregion
    }
}
