namespace DormeTra.RendaVan
{
    /// <summary>
    /// Each value is a key string passed to the native engine, which matches it exactly, so a key
    /// must stay spelled and cased as it is. The fields are public and not readonly, so reassigning
    /// one at runtime changes the key every later caller sends.
    /// </summary>
    public static class WFStepParameters
    {
        /// <summary>
        /// Keys with the "sil" prefix configure the input link step: prompt path and credentials.
        /// </summary>
        public static string SP_ILN_PROMPTPATH = "silPPATH";
        public static string SP_ILN_USER = "silUSER";
        public static string SP_ILN_PASSWORD = "silPWD";

        /// <summary>
        /// Keys with the "sol" prefix configure the output link step: credentials, target URI and
        /// prompt path.
        /// </summary>
        public static string SP_OLN_USER = "solUSER";
        public static string SP_OLN_PASSWORD = "solPWD";
        public static string SP_OLN_URI = "solURI";
        public static string SP_OLN_PROMPTPATH = "solPRPATH";

        /// <summary>
        /// Keys with the "sli" prefix configure the load image step. The scan step repeats most of
        /// these options under its own "ssc" keys, so a value set here does not reach a scan step.
        /// </summary>
        public static string SP_LDI_PROMPTPATH = "sliPrPath";
        public static string SP_LDI_PROMPTFORINPUT = "sliPrInput";
        public static string SP_LDI_SHOWOPENDLG = "sliShDlg";
        public static string SP_LDI_NEWPAGEINDEX = "sliNewPgI";
        public static string SP_LDI_NEWPAGEPOS = "sliNewPgP";
        public static string SP_LDI_DOPREVIEW = "sliPREVIEW";
        public static string SP_LDI_ADVANCED = "sliADVANCED";
        public static string SP_LDI_DESKEW = "sliDDeskew";
        public static string SP_LDI_DESPECKLE = "sliDespckle";
        public static string SP_LDI_DESPECKLEDITHERING = "sliDespckleDithering";
        public static string SP_LDI_DESPECKLEOUTPUT = "sliDespeckleOutput";
        public static string SP_LDI_DOWNSAMPLE = "sliDSample";
        public static string SP_LDI_DOUBLEPAGE = "sliDblPg";
        public static string SP_LDI_PAGEROTATION = "sliPgRot";
        public static string SP_LDI_OPENPDFASIMAGE = "sliPDFAsImg";
        public static string SP_LDI_IGNOREPDFTAGS = "sliIgnPDFTags";
        /// <summary>
        /// This key carries a password to the engine as a plain string value.
        /// </summary>
        public static string SP_LDI_PDFPASSWORD = "sliPDFPwd";
        public static string SP_LDI_LANGUAGES = "sliLang";
        /// <summary>
        /// VARIANT_BOOL. TRUE indicates that the source image is a legal document and is therefore suitable for 
        /// optimization used to solve some issues with recognition of legal documents. 
        /// </summary>
        public static string SP_LDI_LEGALPLEADING = "sliLegalPleading";
        public static string SP_LDI_DIGITALCAMERA = "sliDDigitalCamera";
        public static string SP_LDI_SINGLESEL = "sliSingleSelect";
        public static string SP_LDI_REMOVEPUNCHHOLES = "sliREMOVEPUNCHHOLES";
        public static string SP_LDI_REMOVEBLANKPAGES = "sliREMOVEBLANKPAGES";
        public static string SP_LDI_BLANKPAGESENSITIVITY = "sliBLANKPAGESENSITIVITY";
        public static string SP_LDI_AUTOCROP = "sliAUTOCROP";
        public static string SP_LDI_REMOVEBORDER = "sliREMOVEBORDER";

        /// <summary>
        /// Keys with the "slo" prefix configure loading a saved document, including whether to
        /// prompt and whether to recover.
        /// </summary>
        public static string SP_LOP_PROMPTFORINPUT = "sloPromptForInput";
        public static string SP_LOP_PROMPTPATH = "sloPromptPath";
        public static string SP_LOP_RECOVER = "sloRecover";

        /// <summary>
        /// Keys with the "ssc" prefix configure the scan step. Where a trailing comment lists
        /// numbers, the engine expects that numeric value, not the name shown beside it.
        /// </summary>
        public static string SP_SCI_USEENGINESCANNERS = "sscUseEngScans";
        public static string SP_SCI_SCANNERNAME = "sscSCNAME"; //name of one of engine's DS or of an ISIS scanner
        public static string SP_SCI_SCANNERINI = "sscINI"; //if an ISIS scanner -  scanner's profile INI-file (full file path)
        public static string SP_SCI_SOURCE = "sscSRC"; //0 (sscSRCAUTO) none, 1 (sscSRCADF) feeder, 2 (sscSRCFB) flatbed
        public static string SP_SCI_MODE = "sscMODE"; //0 (sscMODEAUTO) none, 1 (sscMODEB) BW, 2 (sscMODEG) Gray, 3 (sscMODEC) Color
        public static string SP_SCI_PAGESIZE = "sscPGSIZE"; //0 (W*H defines, default), 1 (sscLETTER) Letter, 2 (sscA4) A4, 3 (sscLEGAL) legal, 6 (sscOTHER) other unknown size
        public static string SP_SCI_ORIENTATION = "sscORIENT"; //CLD_PORTRAIT, CLD_LANDSCAPE
        /// <summary>
        /// Resolution, brightness and contrast each have a separate key per colour mode, and only
        /// the key matching the active mode has an effect.
        /// </summary>
        public static string SP_SCI_RESOLUTION_BINARY = "sscRESBIN";
        public static string SP_SCI_RESOLUTION_GRAY = "sscRESGRY";
        public static string SP_SCI_RESOLUTION_COLOR = "sscRESCLR";
        public static string SP_SCI_BRIGHTNESS_BINARY = "sscBRTBIN";
        public static string SP_SCI_BRIGHTNESS_GRAY = "sscBRTGRY";
        public static string SP_SCI_BRIGHTNESS_COLOR = "sscBRTCLR";
        /// <summary>
        /// These AUTO keys sit beside the matching brightness keys; each pairs with the plain
        /// brightness key of the same colour mode.
        /// </summary>
        public static string SP_SCI_BRIGHTNESS_BINARY_AUTO = "sscBRTBINAUTO";
        public static string SP_SCI_BRIGHTNESS_GRAY_AUTO = "sscBRTGRYAUTO";
        public static string SP_SCI_BRIGHTNESS_COLOR_AUTO = "sscBRTCLRAUTO";
        public static string SP_SCI_CONTRAST_GRAY = "sscCONGRY";
        public static string SP_SCI_CONTRAST_COLOR = "sscCONCLR";
        public static string SP_SCI_DUPLEX = "sscDUPLEX";
        public static string SP_SCI_AUTOSCAN = "sscAUTOSC";
        public static string SP_SCI_AUTOSCANTIME = "sscAUTOSCT";

        public static string SP_SCI_DOWNSAMPLE = "sscDS";
        public static string SP_SCI_DOUBLEPAGE = "sscDP";
        public static string SP_SCI_PAGEROTATION = "sscPGROT";
        public static string SP_SCI_PROMPTFORPAGES = "sscPRPG";
        /// <summary>
        /// This key uses the prefix "scc", unlike the "ssc" of its neighbours. Lookup is by exact
        /// string, so the spelling must stay as it is.
        /// </summary>
        public static string SP_SCI_NEWPAGEINDEX = "sccNewPgI";
        public static string SP_SCI_NEWPAGEPOS = "sscNEWPGP";
        public static string SP_SCI_UIENABLED = "sscUIENA";
        public static string SP_SCI_DESKEW = "sscDESK";
        public static string SP_SCI_DESPECKLE = "sscDESP";
        public static string SP_SCI_DESPECKLEDITHERING = "sscDespckleDithering";
        public static string SP_SCI_DESPECKLEOUTPUT = "sscDespeckleOutput";
        /// <summary>
        /// VARIANT_BOOL. TRUE indicates that the current source image is a legal document and is therefore suitable for 
        /// optimization used to solve some issues with recognition of legal documents. 
        /// </summary>
        public static string SP_SCI_LEGALPLEADING = "sscLEGALP";
        public static string SP_SCI_DIGITALCAMERA = "sscDIGITALCAMERA";
        public static string SP_SCI_REMOVEPUNCHHOLES = "sscREMPUNCH";
        public static string SP_SCI_REMOVEBLANKPAGES = "sscREMBLANKPAGES";

        public static string SP_SCI_BLANKPAGESENSITIVITY = "sscBLANKPAGESENS";
        public static string SP_SCI_AUTOCROP = "sscAUTOCROP";
        public static string SP_SCI_REMOVEBORDER = "sscREMOVEBORDER";

        /// <summary>
        /// Keys with the "sxp" prefix configure the export step: converter choice, target file,
        /// prompts, timestamps and barcode separation.
        /// </summary>
        public static string SP_EXP_USEENGINECONVERTERS = "sxpUseEngConvs";
        public static string SP_EXP_CONVERTERNAME = "sxpConvName"; //Name of IPLUS_EXP_ ConverterLib    
        /// <summary>
        /// The value is a byte array, not a string.
        /// </summary>
        public static string SP_EXP_FILEOPTIONS = "sxpFileOpt"; //Options of selected converter(s). Format - bin (VT_ARRAY|VT_I1)
        public static string SP_EXP_FORMATTINGLEVEL = "sxpFmtLev";
        /// <summary>
        /// Page range to be exported -
        /// all doc-pages/current_doc-page/list-of-page/range-of-pages/even-pages/odd-pages/selected-pages/filtered-pages/bookmarked-pages
        /// </summary>
        public static string SP_EXP_PAGERANGE = "sxpPgRng";
        public static string SP_EXP_FILENAMEIN = "sxpFNameIn";//	A file is used as input when VARIANT_FALSE or NULL and a doc pages stream is a target
        public static string SP_EXP_FILENAMEOUT = "sxpFNameOut";//	The target file when SP_EXP_FILENAMEIN==VARIANT_FALSE

        /// <summary>
        /// VARIANT_BOOL to prompt for target file name. VARIANT_FALSE assumes non-interactive session
        /// </summary>
        public static string SP_EXP_HASPROMPTFORDEST = "sxpHPrDest";
        /// <summary>
        /// Default target file path - used if Prompt For Destination is set to false
        /// </summary>
        public static string SP_EXP_PROMPTPATH = "sxpPrPath";
        /// <summary>
        /// The keys below are flags for save-and-launch, timestamping, folder notes and pre-press
        /// launch.
        /// </summary>
        public static string SP_EXP_HASSAVEANDLAUNCH = "sxpHSaveLaunch";
        public static string SP_EXP_HASTIMESTAMP = "sxpHTStamp";
        public static string SP_EXP_TIMESTAMPTYPE = "sxpTStampType";//timestamp type - date , date&time , time
        /// <summary>
        /// Not used now
        /// </summary>
        public static string SP_EXP_TIMESTAMP = "sxpTStamp";//	Time stamp
        public static string SP_EXP_HASFOLDERNOTES = "sxpFOLDERNOTES";
        public static string SP_EXP_HASPPLAUNCH = "sxpPPLAUNCH";//	PrePress Launch
        /// <summary>
        /// If overwrite prompt should be done if destination file exists. VARIANT_TRUE or VARIANT_FALSE (±VARIANT_BOOL) – equals overwrite mode CLEXTCLR_OWRPROMPT (Ask) or CLEXTCLR_OWERWRITE
        /// </summary>
        public static string SP_EXP_OVERWRITEPROMPT = "sxpPROWR";
        /// <summary>
        /// If append prompt should be done if destination stream exists. VARIANT_TRUE or VARIANT_FALSE (±VARIANT_BOOL) 
        /// </summary>

        public static string SP_EXP_APPENDPROMPT = "sxpPRAPP";

        /// <summary>
        /// If conversion prompt should be done. VARIANT_TRUE or VARIANT_FALSE (±VARIANT_BOOL)
        /// </summary>
        public static string SP_EXP_CONVERTPROMPT = "sxpPRCON";

        /// <summary>
        /// If default password prompt should be done. VARIANT_TRUE or VARIANT_FALSE (±VARIANT_BOOL)
        /// </summary>
        public static string SP_EXP_PASSWORDPROMPT = "sxpPRPAS";

        /// <summary>
        /// Tells whether to skip sigle output file numbering.
        /// </summary>
        public static string SP_EXP_SKIPSINGLEOUTPUTNUMBERING = "sxpSSON";
        /// <summary>
        /// The barcode keys below work together; include-separator and barcode text have effect
        /// only when separation is on.
        /// </summary>
        public static string SP_EXP_BARCODESEPARATION = "sxpBarSep";//	Turns on barcode separation of files
        /// <summary>
        /// VARIANT_BOOL. If true, the separator page will be saved. Otherwise, it will be dismissed. Use with sxpBarSep only
        /// </summary>
        public static string SP_EXP_INCLUDEBARCODESEPARATOR = "sxpIncBar";
        /// <summary>
        /// BSTR. A human-readable content of the separating barcode, if incorporated in the separator page. Use with sxpBarSep only
        /// </summary>
        public static string SP_EXP_BARCODETEXT = "sxpBarText";
        /// <summary>
        /// Keys below set output generation, post-separation and the page image index for barcode
        /// coordinates.
        /// </summary>
        public static string SP_EXP_GENERATEOUTPUT = "sxpGenerateOutput";//	Stop file generation
        public static string SP_EXP_POSTBARCODESEPARATION = "sxpPostBarSep";
        public static string SP_EXP_BARCODEPAGEIMAGEINDEX = "sxpBarCoord";

        /// <summary>
        /// Default template
        /// </summary>
        public static string SP_ATM_TEMPFILENAME = "atmZoneTemplateFile";
        /// <summary>
        /// Keys with the "atm" prefix configure automatic template matching. The trailing comments
        /// give the engine's expected type and meaning for each.
        /// </summary>
        public static string SP_ATM_MANZONE = "atmManualZone"; // CLAT_ManZone_check - VARIANT_BOOL. TRUE indicates that Automatic template matching designed to be used as part of sessions with manual entering of zones.
        public static string SP_ATM_TRYASFORM = "atmTryAsForm"; //	VARIANT_FALSE indicates that user wants to match the document against the templates that contain all recognition and extraction zones (i.e. IPLUSATM_MERGEDZONETEMPS should not be specified) and that will be used for both recognition and extraction if match is found; VARIANT_TRUE indicates that user wants to match the document against the templates that contain ONLY extraction zones (i.e. IPLUSATM_MERGEDZONETEMPS should be specified). This setting makes sense starting from rendaVan 9.0
        public static string SP_ATM_FALLBACKONFAIL = "atmFallBackOnFail"; // CLAT_FallbackTemplateOnEntry - VARIANT_BOOL (readonly). TRUE indicates that fallback template should be used if SP_ATM_TEMPFILENAME is empty.
        public static string SP_ATM_SKIPZONELESSPAGE = "atmSkipZonelessPage"; // CLAT_SkipZonelessPages - If true, operation appends zoneless pages to previous container with same form id found. if false, operation fails on zoneless page.
        public static string SP_ATM_POPBKGNDZONES = "atmPopBkgndZones"; //	VARIANT_FALSE indicates that all of the manual zones that were defined for the pre-loaded background zones template(s) will remain immutable after merging with regular template, i.e. they _silently_ become parts of the regular template; VARIANT_TRUE means that after merging of background template with regular one all of the manual non-immutable background zones will be delivered to the current document, so user will have a chance to specify their “origins. This makes sense try starting rendaVan 9.0

        /// <summary>
        /// Keys with the "src" prefix configure the recognition step: languages, dictionaries,
        /// character sets and layout options.
        /// </summary>
        public static string SP_RCI_AUTOLANGUAGE = "srcALang";
        public static string SP_RCI_LANGUAGES = "srcLang";
        /// <summary>
        /// VARIANT_BOOL. TRUE indicates that automatic language detection should be used.
        /// </summary>
        public static string SP_RCI_AUTODETECTLANG = "srcADLang";

        /// <summary>
        /// BSTR. Specifies the user dictionary file.
        /// </summary>
        public static string SP_RCI_USERDICT = "srcUDict";
        /// <summary>
        /// Sets the professional dictionary, the counterpart of the user dictionary key above.
        /// </summary>
        public static string SP_RCI_PROFDICT = "srcPDict";

        /// <summary>
        /// Specifies a list of characters that should be rejected even if shape is a good match (BSTR)
        /// </summary>
        public static string SP_RCI_REJECTCHARS = "srcRejCh";
        /// <summary>
        /// Specifies a list of additional characters being valid in addition to currently active ones (BSTR).
        /// </summary>
        public static string SP_RCI_ADDITIONALCHARS = "srcAddCh";

        /// <summary>
        /// Multiline Page layout (1 is OCR_ALL, 2 is OCR_PRESERVE).
        /// </summary>
        public static string SP_RCI_PAGELAYOUT = "srcPgLay";

        /// <summary>
        /// This key takes a single long; the Ex key below takes an array of longs. Passing the
        /// wrong shape mismatches what the engine reads.
        /// </summary>
        public static string SP_RCI_CUSTOMLAYOUT = "srcCLOut";//CLAT_ManZone_CustLayout => sets r.OUTPUT_OPTION; data type is long
        public static string SP_RCI_CUSTOMLAYOUTEX = "srcCLOutEx";// sets r.OUTPUT_OPTIONEX; data type is array<long>
        public static string SP_RCI_PRESERVCOLORGRAPH = "srcPColG";//	Preserve graphical color - VARIANT_BOOL (1 is OCR_COLOUR_DEFAULT, 2 is OCR_COLOUR)
        public static string SP_RCI_PRESERVCOLORTEXT = "srcPColT";//	Preserve text color - VARIANT_BOOL (1 is OCR_COLOUR_DEFAULT_TEXT, 2 is OCR_COLOUR_TEXT)
        public static string SP_RCI_LOOKFORHEADERFOOTER = "srcLHdFt";//	Page layout - VARIANT_BOOL (1 is OCR_HEADER_FOOTER + CLHF_HEADERS)
        public static string SP_RCI_LOOKFORHYPERLINK = "srcLHypL";//	Page layout - VARIANT_BOOL (1 is OCR_HYPERLINKS)
        public static string SP_RCI_FONTNAMES = "srcFtNam";//	Page layout - VARIANT_BOOL (1 is OCR_FONT_ATTRIB)
        public static string SP_RCI_OPTIMIZESPEED = "srcOptSp";//Optimize recognition for speed at the expense of quality - VARIANT_BOOL (1 is OCR_FAST)
        public static string SP_RCI_RERECOGNIZE = "srcReRec";//	Page layout - VARIANT_BOOL (1 is OCR_REPROCESS)
        public static string SP_RCI_USEPDFFONTS = "srcPDFFonts";//	Page layout - VARIANT_BOOL (1 is OCR_ENG_USE_PDF_FONTS)
        /// <summary>
        /// VARIANT_BOOL. Indicates whether to create a single page zone when no zones are found in the image. 
        /// </summary>
        public static string SP_RCI_INSERTFULLPAGEZONE = "srcFullPageZone";
        /// <summary>
        /// The value is a semicolon-separated list of barcode type numbers, for example "1;4".
        /// </summary>
        public static string SP_RCI_BARTYPES = "srcBars"; // какие типы штрихкодов включать при распознавании (string - example "1;4")
        /// <summary>
        /// VARIANT_BOOL. Prompt for input when VARIANT_TRUE or there is input to be done in automatic when no input specified and Prompt is FALSE.
        /// </summary>
        public static string SP_SOP_PROMPTFORINPUT = "ssoPromptForInput";
        /// <summary>
        /// BSTR. The prompt dialog path - default input folder for a prompt
        /// </summary>
        public static string SP_SOP_PROMPTPATH = "ssoPromptPath";
        /// <summary>
        /// BSTR. The output source file. Can be absent if Prompt For Input is enabled.
        /// </summary>
        public static string SP_SOP_FILENAME = "ssoFileName";

        /// VARIANT_BOOL. Time stamp current folder
        public static string SP_SOP_ADDTIMESTAMPFOLDER = "ssoAddTimeStampFolder";
        /// <summary>
        /// Holds the timestamp text used when the add-timestamp-folder flag is on.
        /// </summary>
        public static string SP_SOP_TIMESTAMPFOLDER = "ssoTimeStampFolder";//	Time stamp string
        public static string SP_SOP_EXTENDEDFORMAT = "ssoExtendedFormat"; //save image with additional information (encoded in XML) – used to save plain image in extended format
        /// <summary>
        /// If true, target file will be saved near the source. Otherwise, target path will be derived from config. If no file location specified, defualt is used.
        /// </summary>
        public static string SP_SOP_SAVETOSOURCE = "ssoSaveToSource";

        /// <summary>
        /// Keys with the "sip" prefix configure image page loading: manual mode, file to select and
        /// initial folder.
        /// </summary>
        public static string SP_IPP_MANUAL = "sipMANUAL";
        /// <summary>
        /// Path to image file. In case of loading from an RendaVan-like page manager, where there is fixed list of input paths, specifies a file path to select in that list.
        /// </summary>
        public static string SP_IPP_FILENAME = "sipFILENAME";
        /// <summary>
        /// Initial folder to show in open dialogue box. It's not allowed to put any files in that folder automatically, since someone may really want to build "freehand" collections in that area.
        /// </summary>
        public static string SP_IPP_INITDIR = "sipINITDIR";

        /// <summary>
        /// Keys with the "sdd" prefix configure the document-to-document step; each direction has a
        /// prompt flag and a default path.
        /// </summary>
        public static string SP_D2D_PROMPT_FOR_INPUT = "sddPrInput";
        public static string SP_D2D_PROMPT_INPUT_PATH = "sddPrInputPath";
        public static string SP_D2D_PROMPT_FOR_OUTPUT = "sddPrOutput";
        public static string SP_D2D_PROMPT_OUTPUT_PATH = "sddPrOutputPath";

        /// <summary>
        /// Keys with the "sqc" prefix configure quick save: target file and whether to prompt
        /// before overwriting.
        /// </summary>
        public static string SP_QC_FILENAME = "sqcFILENAME";
        public static string SP_QC_OVERWRITEPROMPT = "sqcOWRPR"; //if actually originally working file should be overwrited if doc name was changed while quick saving 

        /// <summary>
        /// Sets preconfigured form template to be loaded in form description editor at activation of this step. 
        /// </summary>
        public static string SP_FDE_FORMTEMPLATENAME = "sfdeTempName";
        /// <summary>
        /// Gives the pages of the form template named by the key above.
        /// </summary>
        public static string SP_FDE_TEMPLATEPAGES = "sfdeTempPages";

        /// <summary>
        /// Keys with the "stm" prefix configure text marking. The redact, strikeout and highlight
        /// lists choose the words; match-case and whole-word apply to the search.
        /// </summary>
        public static string SP_TM_REDACTDOCUMENT = "stmRedactDocument";//	Whether blacken words on raster image or not
        public static string SP_TM_REDACTTEXT = "stmRedactText"; //Words to blacken (redact), obsoleted, use stmRedactList
        public static string SP_TM_REDACTLIST = "stmRedactList";//	Words to blacken (redact)
        public static string SP_TM_STRIKEOUTLIST = "stmStrikeoutList";//	Words to strikeout words on raster image, add markup in text
        public static string SP_TM_HIGHLIGHTLIST = "stmHighlightList";//	Words to highlight, add markup in text
        public static string SP_TM_MATCHCASE = "stmMatchCase";
        public static string SP_TM_WHOLEWORD = "stmWholeWord";
        public static string SP_TM_BOOKMARKPAGE = "stmBookmarkPage";//	Whether to search words on current page or not

        //Proofragin.dll uses these setings
        public static string SP_PRO_AUTOPROOFREAD = "sprAutoPR"; //do autocorrection
        /// <summary>
        /// Keys with the "spr" prefix configure proofreading: mode, marking of non-dictionary
        /// words, correction and training data.
        /// </summary>
        public static string SP_PRO_PROOFMODE = "sprPrMode"; //slow/fast ...
        public static string SP_PRO_MARKNONDICTWORDS = "sprMarkNDictW";//	(VARIANT_BOOL) Enable/disable spell check Mode - highlight suspicious words.
        public static string SP_PRO_USEINTELIFIX = "sprUseIFix"; //use inteligent engine to correct common mistakes
        public static string SP_PRO_TRAININGDATAFILE = "sprTrFile"; //Name of a file to store data of training (new)

        /// <summary>
        /// Specifies whether to create a project for document: 0 - create project for ocr wf-steps only; 1 - create project for all steps; 2 - do not create project (in this mode CLS_PS_Format property of StepParam object passed to CLS_WFactivateStep method will be set to '1' - by default this property is set to '0')
        /// </summary>
        public static string SP_CLS_PROJECT = "sclsProject";
    }
}
