/*
 * Holds shared values: version numbers, search positions, class ids of workflow objects and steps
 * as GUID strings, string keys for object and step parameters, and numeric option and step flags.
 * Every member is a public static field rather than const or readonly, so any code can read and
 * also overwrite them, and they cannot serve as case labels or attribute arguments. The classes
 * with static constructors assign their numbers there, so the values are in place before the first
 * field read.
 */
namespace DormeTra.RendaVan
{
    /// <summary>
    /// Version pair set to 1.0 by the static constructor; as ushort fields each part ranges from 0
    /// to 65535.
    /// </summary>
    public static class RENDAVANVERSION
    {
        public static ushort RENDAVANLIB_VERSION_MAJOR;
        public static ushort RENDAVANLIB_VERSION_MINOR;
        static RENDAVANVERSION()
        {
            RENDAVANLIB_VERSION_MINOR = 0;
            RENDAVANLIB_VERSION_MAJOR = 1;
        }
    }

    /// <summary>
    /// FINDTEXT_FIRST is 0 and FINDTEXT_LAST is -1, two distinct int values assigned in the static
    /// constructor.
    /// </summary>
    public static class FindTextPosition
    {
        public static int FINDTEXT_FIRST;
        public static int FINDTEXT_LAST;
        static FindTextPosition()
        {
            FINDTEXT_LAST = -1;
            FINDTEXT_FIRST = 0;
        }
    }

    /// <summary>
    /// Three class ids stored as braced GUID strings; new Guid(string) accepts this form and yields
    /// the Guid a ref Guid parameter such as CoCreateInstance's rclsid takes.
    /// </summary>
    public static class WFObjectCLSIDs
    {
        public static string CLSID_FileName = "{65C4702A-DC6A-409E-8EAC-4A554B35E532}";
        public static string CLSID_FilePages = "{A394A48D-F362-44FE-BDA3-113D53F835CB}";
        public static string CLSID_DocFilePages = "{E1290E0C-BD5D-4725-B40D-3875AABC7A59}";
    }

    /// <summary>
    /// Twelve object parameter keys: two OP_FO_ keys, one OP_FP_ key, and nine OP_DFP_ keys whose
    /// values all start with barcode except sourcepagecount.
    /// </summary>
    public static class WFObjectParameters
    {
        public static string OP_FO_FILENAME = "fname";
        public static string OP_FO_FILETYPE = "ftype";
        public static string OP_FP_PAGES = "pindex";
        public static string OP_DFP_BARCODETEXT = "barcodetexts";
        public static string OP_DFP_BARCODEINDICES = "barcodeindices";
        public static string OP_DFP_BARCODETYPES = "barcodetypes";
        public static string OP_DFP_BARCODERECTQUADS = "barcoderectquads";
        public static string OP_DFP_BARCODEPAGEINDEX = "barcodepageindex";
        public static string OP_DFP_BARCODEPAGEID = "barcodepageid";
        public static string OP_DFP_BARCODEPAGEDPIX = "barcodepagedpix";
        public static string OP_DFP_BARCODEPAGEDPIY = "barcodepagedpiy";
        public static string OP_DFP_SOURCEPAGECOUNT = "sourcepagecount";
    }

    /// <summary>
    /// Thirteen step class ids as braced GUID strings; CLSID_FormDataExtraction mixes lower-case
    /// hex digits, which Guid parsing reads the same as upper case.
    /// </summary>
    public static class WFStepCLSIDs
    {
        public static string CLSID_LoadImage = "{221A7B32-9C16-4AE0-8A4F-6539B853D52C}";
        public static string CLSID_LoadCameraImage = "{FA99C662-B08C-4888-AD57-9DB07141370D}";
        public static string CLSID_LoadOmnipageDocument = "{DE104246-2137-467E-A88B-AFCD636460A0}";
        public static string CLSID_ScanImage = "{A0D767F1-9E96-443E-A4F0-15A071C2A172}";
        public static string CLSID_EnhanceImage = "{FBC367BD-4F73-4691-B2EC-20FE34C26715}";
        public static string CLSID_ZoneImage = "{77BC6B3E-D129-4175-BD0A-F044648680F8}";
        public static string CLSID_RecognizeImage = "{DF660695-81F7-467E-8EA5-5384DF5A0C59}";
        public static string CLSID_FormDataExtraction = "{CEC57644-0BC9-4ab0-B7AE-869488C8AA5D}";
        public static string CLSID_ProofReadPage = "{1E72F0DB-6536-4466-955E-7CB162B8A77A}";
        public static string CLSID_SavePages = "{47AE6BF1-79C2-44F4-8F67-737337BCD141}";
        public static string CLSID_SaveOmnipageDocument = "{27A369BB-140B-472D-A421-78AAC3C9CD74}";
        public static string CLSID_MarkText = "{70AFC496-7D25-4B02-80A6-3B213AD13E34}";
        public static string CLSID_ClassifyPage = "{08C8AD8B-4927-48C2-9674-348BF969926C}";
    }

    /// <summary>
    /// Keys for step parameters, grouped by the name part after SP_; within a group the values
    /// mostly share a short lower-case prefix, such as sli for SP_LDI_ and sxp for SP_EXP_.
    /// </summary>
    public static class WFStepParameters
    {
        /// <summary>
        /// Three SP_ILN_ keys starting with sil, then four SP_OLN_ keys starting with sol.
        /// </summary>
        public static string SP_ILN_PROMPTPATH = "silPPATH";
        public static string SP_ILN_USER = "silUSER";
        public static string SP_ILN_PASSWORD = "silPWD";
        public static string SP_OLN_USER = "solUSER";
        public static string SP_OLN_PASSWORD = "solPWD";
        public static string SP_OLN_URI = "solURI";
        public static string SP_OLN_PROMPTPATH = "solPRPATH";
        /// <summary>
        /// Twenty-six SP_LDI_ keys, all beginning with sli; the casing after the prefix varies from
        /// key to key, so any case-sensitive comparison needs the exact spelling given here.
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
        public static string SP_LDI_PDFPASSWORD = "sliPDFPwd";
        public static string SP_LDI_LANGUAGES = "sliLang";
        public static string SP_LDI_LEGALPLEADING = "sliLegalPleading";
        public static string SP_LDI_DIGITALCAMERA = "sliDDigitalCamera";
        public static string SP_LDI_SINGLESEL = "sliSingleSelect";
        public static string SP_LDI_REMOVEPUNCHHOLES = "sliREMOVEPUNCHHOLES";
        public static string SP_LDI_REMOVEBLANKPAGES = "sliREMOVEBLANKPAGES";
        public static string SP_LDI_BLANKPAGESENSITIVITY = "sliBLANKPAGESENSITIVITY";
        public static string SP_LDI_AUTOCROP = "sliAUTOCROP";
        public static string SP_LDI_REMOVEBORDER = "sliREMOVEBORDER";
        /// <summary>
        /// Three SP_LOP_ keys, each beginning with slo.
        /// </summary>
        public static string SP_LOP_PROMPTFORINPUT = "sloPromptForInput";
        public static string SP_LOP_PROMPTPATH = "sloPromptPath";
        public static string SP_LOP_RECOVER = "sloRecover";
        /// <summary>
        /// In the SP_SCI_ names, resolution has _BINARY, _GRAY and _COLOR variants, brightness has
        /// those three plus an _AUTO form of each, and contrast has only _GRAY and _COLOR.
        /// </summary>
        public static string SP_SCI_USEENGINESCANNERS = "sscUseEngScans";
        public static string SP_SCI_SCANNERNAME = "sscSCNAME";
        public static string SP_SCI_SCANNERINI = "sscINI";
        public static string SP_SCI_SOURCE = "sscSRC";
        public static string SP_SCI_MODE = "sscMODE";
        public static string SP_SCI_PAGESIZE = "sscPGSIZE";
        public static string SP_SCI_ORIENTATION = "sscORIENT";
        public static string SP_SCI_RESOLUTION_BINARY = "sscRESBIN";
        public static string SP_SCI_RESOLUTION_GRAY = "sscRESGRY";
        public static string SP_SCI_RESOLUTION_COLOR = "sscRESCLR";
        public static string SP_SCI_BRIGHTNESS_BINARY = "sscBRTBIN";
        public static string SP_SCI_BRIGHTNESS_GRAY = "sscBRTGRY";
        public static string SP_SCI_BRIGHTNESS_COLOR = "sscBRTCLR";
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
        public static string SP_SCI_NEWPAGEINDEX = "sccNewPgI";
        public static string SP_SCI_NEWPAGEPOS = "sscNEWPGP";
        public static string SP_SCI_UIENABLED = "sscUIENA";
        public static string SP_SCI_DESKEW = "sscDESK";
        public static string SP_SCI_DESPECKLE = "sscDESP";
        public static string SP_SCI_DESPECKLEDITHERING = "sscDespckleDithering";
        public static string SP_SCI_DESPECKLEOUTPUT = "sscDespeckleOutput";
        public static string SP_SCI_LEGALPLEADING = "sscLEGALP";
        public static string SP_SCI_DIGITALCAMERA = "sscDIGITALCAMERA";
        public static string SP_SCI_REMOVEPUNCHHOLES = "sscREMPUNCH";
        public static string SP_SCI_REMOVEBLANKPAGES = "sscREMBLANKPAGES";
        public static string SP_SCI_BLANKPAGESENSITIVITY = "sscBLANKPAGESENS";
        public static string SP_SCI_AUTOCROP = "sscAUTOCROP";
        public static string SP_SCI_REMOVEBORDER = "sscREMOVEBORDER";
        /// <summary>
        /// SP_EXP_ keys all start with sxp, but the rest of a value does not always follow from its
        /// field name; SP_EXP_BARCODEPAGEIMAGEINDEX maps to sxpBarCoord, so look keys up through
        /// these fields rather than rebuilding them.
        /// </summary>
        public static string SP_EXP_USEENGINECONVERTERS = "sxpUseEngConvs";
        public static string SP_EXP_CONVERTERNAME = "sxpConvName";
        public static string SP_EXP_FILEOPTIONS = "sxpFileOpt";
        public static string SP_EXP_FORMATTINGLEVEL = "sxpFmtLev";
        public static string SP_EXP_PAGERANGE = "sxpPgRng";
        public static string SP_EXP_FILENAMEIN = "sxpFNameIn";
        public static string SP_EXP_FILENAMEOUT = "sxpFNameOut";
        public static string SP_EXP_HASPROMPTFORDEST = "sxpHPrDest";
        public static string SP_EXP_PROMPTPATH = "sxpPrPath";
        public static string SP_EXP_HASSAVEANDLAUNCH = "sxpHSaveLaunch";
        public static string SP_EXP_HASTIMESTAMP = "sxpHTStamp";
        public static string SP_EXP_TIMESTAMPTYPE = "sxpTStampType";
        public static string SP_EXP_TIMESTAMP = "sxpTStamp";
        public static string SP_EXP_HASFOLDERNOTES = "sxpFOLDERNOTES";
        public static string SP_EXP_HASPPLAUNCH = "sxpPPLAUNCH";
        public static string SP_EXP_OVERWRITEPROMPT = "sxpPROWR";
        public static string SP_EXP_APPENDPROMPT = "sxpPRAPP";
        public static string SP_EXP_CONVERTPROMPT = "sxpPRCON";
        public static string SP_EXP_PASSWORDPROMPT = "sxpPRPAS";
        public static string SP_EXP_SKIPSINGLEOUTPUTNUMBERING = "sxpSSON";
        public static string SP_EXP_BARCODESEPARATION = "sxpBarSep";
        public static string SP_EXP_INCLUDEBARCODESEPARATOR = "sxpIncBar";
        public static string SP_EXP_BARCODETEXT = "sxpBarText";
        public static string SP_EXP_GENERATEOUTPUT = "sxpGenerateOutput";
        public static string SP_EXP_POSTBARCODESEPARATION = "sxpPostBarSep";
        public static string SP_EXP_BARCODEPAGEIMAGEINDEX = "sxpBarCoord";
        /// <summary>
        /// Six SP_ATM_ keys; this is the one group whose values begin with atm and not with s.
        /// </summary>
        public static string SP_ATM_TEMPFILENAME = "atmZoneTemplateFile";
        public static string SP_ATM_MANZONE = "atmManualZone";
        public static string SP_ATM_TRYASFORM = "atmTryAsForm";
        public static string SP_ATM_FALLBACKONFAIL = "atmFallBackOnFail";
        public static string SP_ATM_SKIPZONELESSPAGE = "atmSkipZonelessPage";
        public static string SP_ATM_POPBKGNDZONES = "atmPopBkgndZones";
        /// <summary>
        /// Twenty SP_RCI_ keys, all starting with src; srcCLOut is also the start of srcCLOutEx, so
        /// matching by prefix instead of by whole value would mix the two.
        /// </summary>
        public static string SP_RCI_AUTOLANGUAGE = "srcALang";
        public static string SP_RCI_LANGUAGES = "srcLang";
        public static string SP_RCI_AUTODETECTLANG = "srcADLang";
        public static string SP_RCI_USERDICT = "srcUDict";
        public static string SP_RCI_PROFDICT = "srcPDict";
        public static string SP_RCI_REJECTCHARS = "srcRejCh";
        public static string SP_RCI_ADDITIONALCHARS = "srcAddCh";
        public static string SP_RCI_PAGELAYOUT = "srcPgLay";
        public static string SP_RCI_CUSTOMLAYOUT = "srcCLOut";
        public static string SP_RCI_CUSTOMLAYOUTEX = "srcCLOutEx";
        public static string SP_RCI_PRESERVCOLORGRAPH = "srcPColG";
        public static string SP_RCI_PRESERVCOLORTEXT = "srcPColT";
        public static string SP_RCI_LOOKFORHEADERFOOTER = "srcLHdFt";
        public static string SP_RCI_LOOKFORHYPERLINK = "srcLHypL";
        public static string SP_RCI_FONTNAMES = "srcFtNam";
        public static string SP_RCI_OPTIMIZESPEED = "srcOptSp";
        public static string SP_RCI_RERECOGNIZE = "srcReRec";
        public static string SP_RCI_USEPDFFONTS = "srcPDFFonts";
        public static string SP_RCI_INSERTFULLPAGEZONE = "srcFullPageZone";
        public static string SP_RCI_BARTYPES = "srcBars";
        /// <summary>
        /// Seven SP_SOP_ keys, each beginning with sso.
        /// </summary>
        public static string SP_SOP_PROMPTFORINPUT = "ssoPromptForInput";
        public static string SP_SOP_PROMPTPATH = "ssoPromptPath";
        public static string SP_SOP_FILENAME = "ssoFileName";
        public static string SP_SOP_ADDTIMESTAMPFOLDER = "ssoAddTimeStampFolder";
        public static string SP_SOP_TIMESTAMPFOLDER = "ssoTimeStampFolder";
        public static string SP_SOP_EXTENDEDFORMAT = "ssoExtendedFormat";
        public static string SP_SOP_SAVETOSOURCE = "ssoSaveToSource";
        /// <summary>
        /// Three SP_IPP_ keys starting with sip, followed by four SP_D2D_ keys starting with sdd.
        /// </summary>
        public static string SP_IPP_MANUAL = "sipMANUAL";
        public static string SP_IPP_FILENAME = "sipFILENAME";
        public static string SP_IPP_INITDIR = "sipINITDIR";
        public static string SP_D2D_PROMPT_FOR_INPUT = "sddPrInput";
        public static string SP_D2D_PROMPT_INPUT_PATH = "sddPrInputPath";
        public static string SP_D2D_PROMPT_FOR_OUTPUT = "sddPrOutput";
        public static string SP_D2D_PROMPT_OUTPUT_PATH = "sddPrOutputPath";
        /// <summary>
        /// Two SP_QC_ keys starting with sqc, followed by two SP_FDE_ keys starting with sfde.
        /// </summary>
        public static string SP_QC_FILENAME = "sqcFILENAME";
        public static string SP_QC_OVERWRITEPROMPT = "sqcOWRPR";
        public static string SP_FDE_FORMTEMPLATENAME = "sfdeTempName";
        public static string SP_FDE_TEMPLATEPAGES = "sfdeTempPages";
        /// <summary>
        /// Eight SP_TM_ keys, all beginning with stm.
        /// </summary>
        public static string SP_TM_REDACTDOCUMENT = "stmRedactDocument";
        public static string SP_TM_REDACTTEXT = "stmRedactText";
        public static string SP_TM_REDACTLIST = "stmRedactList";
        public static string SP_TM_STRIKEOUTLIST = "stmStrikeoutList";
        public static string SP_TM_HIGHLIGHTLIST = "stmHighlightList";
        public static string SP_TM_MATCHCASE = "stmMatchCase";
        public static string SP_TM_WHOLEWORD = "stmWholeWord";
        public static string SP_TM_BOOKMARKPAGE = "stmBookmarkPage";
        /// <summary>
        /// Five SP_PRO_ keys starting with spr, followed by the single SP_CLS_ key.
        /// </summary>
        public static string SP_PRO_AUTOPROOFREAD = "sprAutoPR";
        public static string SP_PRO_PROOFMODE = "sprPrMode";
        public static string SP_PRO_MARKNONDICTWORDS = "sprMarkNDictW";
        public static string SP_PRO_USEINTELIFIX = "sprUseIFix";
        public static string SP_PRO_TRAININGDATAFILE = "sprTrFile";
        public static string SP_CLS_PROJECT = "sclsProject";
    }

    /// <summary>
    /// Option bits 1, 2, 4, 8 and 16 as uint, each a separate bit, so they combine with | and test
    /// with &amp;. For example, USE_SID_INSTEAD_WFPARAMS | SEL_ALL_NEW_DOC_PAGES is 10.
    /// MDN_CURRENTWFHOPT is a string key, not a bit.
    /// </summary>
    public static class WFHOption
    {
        public static uint WFHOPT_USE_WFPARAMS_INSTEAD_SID;
        public static uint WFHOPT_USE_SID_INSTEAD_WFPARAMS;
        public static uint WFHOPT_CREATE_WATCHDOG_THREAD;
        public static uint WFHOPT_SEL_ALL_NEW_DOC_PAGES;
        public static uint WFHOPT_SEL_FIRST_NEW_DOC_PAGE;
        public static string MDN_CURRENTWFHOPT;
        static WFHOption()
        {
            WFHOPT_SEL_FIRST_NEW_DOC_PAGE = 16;
            WFHOPT_SEL_ALL_NEW_DOC_PAGES = 8;
            WFHOPT_CREATE_WATCHDOG_THREAD = 4;
            WFHOPT_USE_SID_INSTEAD_WFPARAMS = 2;
            WFHOPT_USE_WFPARAMS_INSTEAD_SID = 1;
            MDN_CURRENTWFHOPT = "crwfhopt";
        }
    }

    /// <summary>
    /// The CWFF_ values from 1 to 0x4000 are fifteen distinct single bits, so all of them together
    /// give 0x7FFF. CWFF_UNKNOWN is 0 and sets no bit, so testing for it with &amp; always yields
    /// 0.
    /// </summary>
    public static class WFStepFlag
    {
        public static int IWFT_WFS_DIRECT;
        public static int IWFT_WFS_SEPARATE;
        public static int CWFF_UNKNOWN;
        public static int CWFF_INPUTLINK;
        public static int CWFF_QUICKCONV;
        public static int CWFF_LOADIMG;
        public static int CWFF_PREPROCIMG;
        public static int CWFF_ZONEIMG;
        public static int CWFF_RECOGNIZE;
        public static int CWFF_PROOFREAD;
        public static int CWFF_EXPORTDOC;
        public static int CWFF_OUTPUTLINK;
        public static int CWFF_SCANIMAGE;
        public static int CWFF_LOADOPD;
        public static int CWFF_SAVEOPD;
        public static int CWFF_MARKTEXT;
        public static int CWFF_FORMDATAEXT;
        public static int CWFF_CLASSIFY;
        static WFStepFlag()
        {
            CWFF_CLASSIFY = 0x4000;
            CWFF_FORMDATAEXT = 0x2000;
            CWFF_MARKTEXT = 0x1000;
            CWFF_SAVEOPD = 0x800;
            CWFF_LOADOPD = 0x400;
            CWFF_SCANIMAGE = 0x200;
            CWFF_OUTPUTLINK = 0x100;
            CWFF_EXPORTDOC = 0x80;
            CWFF_PROOFREAD = 0x40;
            CWFF_RECOGNIZE = 0x20;
            CWFF_ZONEIMG = 0x10;
            CWFF_PREPROCIMG = 8;
            CWFF_LOADIMG = 4;
            CWFF_QUICKCONV = 2;
            CWFF_INPUTLINK = 1;
            CWFF_UNKNOWN = 0;
            // The two IWFT_ bits sit far above the CWFF_ range and can be or-ed with a step bit
            // without overlap; for example, IWFT_WFS_DIRECT | CWFF_RECOGNIZE is 0x10000020. Even
            // all bits together, 0x30007FFF, stays a positive int.
            IWFT_WFS_SEPARATE = 0x20000000;
            IWFT_WFS_DIRECT = 0x10000000;
        }
    }
}
