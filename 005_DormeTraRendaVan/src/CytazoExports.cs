/*
 * Declares the integer constants and the one marshalled struct that this interop layer passes
 * across. KERNELAPICONSTANTS holds many separate constant groups in one enum. The other enums each
 * hold one set: some are numbered by position and some are bit flags, combined with | and tested
 * with &. Several sets end with a _SIZE member that equals the number of entries before it.
 * PREPROCINFO's field order and fixed-size array define its marshalled layout.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    #region Enum Declaration


    /// <summary>
    /// Unrelated constant groups share one int-backed enum, so values collide across groups: 1 is
    /// R_NO_ITALIC, RR_BULLET, R_ENDOFLINE, LZX_OMNIFONT and more. Callers cast members to int and
    /// combine only members of one group. Enum.ToString and Enum.IsDefined cannot tell which group
    /// a value came from.
    /// </summary>
    public enum KERNELAPICONSTANTS
    {
        RECAPI_VERSION = 2230,
        UNICODE_REJECTED = 0xFFFD,
        UNICODE_MISSING = 0xFFFC,
        /// <summary>
        /// Each bar flag is a single bit, so a set of them is an OR, e.g. BF_BAR_1D | BF_BAR_2D =
        /// 0x003.
        /// </summary>
        BF_BAR_1D = 0x001,
        BF_BAR_2D = 0x002,
        BF_BAR_POSTAL = 0x004,
        BF_BAR_OTHER = 0x008,
        BF_BAR_DEPRECATED = 0x1000,
        BF_BAR_NOTSUPPORTED = 0x2000,
        /// <summary>
        /// Plain colours fit in the low 24 bits, from REC_BLACK 0 to REC_WHITE 0x00FFFFFF. These
        /// markers set bit 24, bit 25 or bit 31, so none of them can equal a plain colour.
        /// </summary>
        REC_UNDEF_COLOR = 0x01000000,
        REC_TRANSPARENT_COLOR = 0x02000000,
        /// <summary>
        /// 0x80000000 exceeds int.MaxValue, so the literal needs an unchecked cast. It wraps to
        /// -2147483648, and REC_DEFAULT_BGCOLOR below wraps to -2130706432.
        /// </summary>
        REC_DEFAULT_COLOR = unchecked((int)0x80000000),
        REC_DEFAULT_BGCOLOR = unchecked((int)0x81000000),
        REC_BLACK = 0x00000000,
        REC_WHITE = 0x00FFFFFF,
        /// <summary>
        /// CHK_ flags use two bit ranges: bits 0 to 9 for the options listed first and bits 16 to
        /// 19 for the _USED entries. For example, CHK_IGNORE_CASE | CHK_USERDICT_USED is
        /// 0x00020020.
        /// </summary>
        CHK_LANGDICT_PROHIBIT = 0x00000001,
        CHK_USERDICT_PROHIBIT = 0x00000002,
        CHK_CHECKCBF_PROHIBIT = 0x00000004,
        CHK_VERTDICT_PROHIBIT = 0x00000008,
        CHK_IGNORE_WHITESPACE = 0x00000010,
        CHK_IGNORE_CASE = 0x00000020,
        CHK_PASS_LINES = 0x00000040,
        CHK_CORRECTION_DISABLED = 0x00000080,
        CHK_INCLUDE_PUNCTUATION = 0x00000100,
        CHK_CORRECT_PROPERNAMES = 0x00000200,
        CHK_LANGDICT_USED = 0x00010000,
        CHK_USERDICT_USED = 0x00020000,
        CHK_CHECKCBF_USED = 0x00040000,
        CHK_VERTDICT_USED = 0x00080000,
        /// <summary>
        /// This is the complement of 0x000F0FFF: every bit except 0 to 11 and 16 to 19. ANDing any
        /// OR of the named CHK_ flags with it gives zero.
        /// </summary>
        CHK_UNUSED_BITS = unchecked((int)0xfff0f000),
        MAXSECTNAMELEN = 16,
        MAX_ZONE_LANGUAGES = 2,
        /// <summary>
        /// Attribute bits 0 to 15, one per flag. Pairs such as R_ITALIC and R_NO_ITALIC are
        /// separate bits, so both, either or neither can be set.
        /// </summary>
        R_NO_ITALIC = 0x00000001,
        R_ITALIC = 0x00000002,
        R_NO_BOLD = 0x00000004,
        R_BOLD = 0x00000008,
        R_SANSSERIF = 0x00000010,
        R_SERIF = 0x00000020,
        R_PROPORTIONAL = 0x00000040,
        R_MONOSPACED = 0x00000080,
        R_SMALLCAPS = 0x00000100,
        R_UNDERLINE = 0x00000200,
        R_STRIKETHROUGH = 0x00000400,
        R_SUBSCRIPT = 0x00000800,
        R_SUPERSCRIPT = 0x00001000,
        R_DROPCAP = 0x00002000,
        R_POPCAP = 0x00004000,
        R_INVERTED = 0x00008000,
        RR_BULLET = 0x00000001,
        RR_SOFTHYPHEN = 0x00000004,
        /// <summary>
        /// A multi-bit field in bits 5 to 9, read as (value &amp; 0x3E0) &gt;&gt; 5; e.g.
        /// 0x00000460 masks to 0x060, which shifts to 3. RH_OCRTYPE_MASK covers bits 10 to 14
        /// (shift 10) and RH_BARTYPE_MASK covers bits 24 to 29 (shift 24).
        /// </summary>
        RH_OCRENGINE_MASK = 0x000003E0,
        RH_OCRTYPE_MASK = 0x00007C00,
        RH_GTMTCH = 0x00008000,
        RR_CONFIDENT_CHAR = 0x00010000,
        RR_DISABLED_CHAR = 0x00020000,
        /// <summary>
        /// Same value as RR_DISABLED_CHAR, and RH_LA_EXTERNAL equals RR_PDMERGE_CHAR. For duplicate
        /// enum values, Enum.ToString and Enum.GetName may return either name.
        /// </summary>
        RR_REDACTED_CHAR = 0x00020000,
        RR_VOTED_CHAR = 0x00040000,
        RR_NOISY_CHAR = 0x00080000,
        RR_EXPANDED = 0x00100000,
        RH_MANGO_ISOLATED_CH = 0x00200000,
        RH_LA_INTERNAL = 0x00400000,
        RH_LA_EXTERNAL = 0x00800000,
        RR_PDMERGE_CHAR = 0x00800000,
        RH_BARTYPE_MASK = 0x3F000000,
        RR_DICTIONARY_WORD = 0x40000000,
        RR_SMALLCAPS_TALL = unchecked((int)0x80000000),
        R_ENDOFLINE = 0x00000001,
        R_ENDOFPARA = 0x00000002,
        R_ENDOFWORD = 0x00000004,
        R_ENDOFZONE = 0x00000008,
        R_ENDOFPAGE = 0x00000010,
        R_ENDOFCELL = 0x00000020,
        R_ENDOFROW = 0x00000040,
        R_INTABLE = 0x00000080,
        /// <summary>
        /// R_TEXT_DIR_MASK (bits 8 to 10) covers R_TEXT_ORIENT_MASK (bits 8 and 9) plus the
        /// R_RTLTEXT bit. The four orientation values below are the four states of the two
        /// orientation bits.
        /// </summary>
        R_TEXT_DIR_MASK = 0x00000700,
        R_TEXT_ORIENT_MASK = 0x00000300,
        /// <summary>
        /// R_NORMTEXT is zero, so a bit test against it is always false. Compare (value &amp;
        /// R_TEXT_ORIENT_MASK) with a member instead: e.g. 0x00000205 masks to 0x200, which is
        /// R_LEFTTEXT.
        /// </summary>
        R_NORMTEXT = 0x00000000,
        R_VERTTEXT = 0x00000100,
        R_LEFTTEXT = 0x00000200,
        R_RIGHTTEXT = 0x00000300,
        R_RTLTEXT = 0x00000400,
        R_ENDOFLINE_CR = 0x00004000,
        R_ENDOFLINE_LF = 0x00008000,
        /// <summary>
        /// SPC_ values count from 0 to 4 and are not flags. SPC_LEADERLINE (3) equals SPC_TAB |
        /// SPC_LEADERDOT, so compare them for equality rather than with &amp;.
        /// </summary>
        SPC_SPACE = 0,
        SPC_TAB = 1,
        SPC_LEADERDOT = 2,
        SPC_LEADERLINE = 3,
        SPC_LEADERHYPHEN = 4,
        RE_SUSPECT_WORD = 0x80,
        RE_SUSPECT_THR = 0x40,
        LZX_OMNIFONT = 0x01,
        LZX_HANDPRINT = 0x02,
        LZX_BARCODE = 0x04,
        LZX_MRZ = 0x08,
        /// <summary>
        /// Three one-byte fields: columns in bits 0 to 7, tables in bits 8 to 15 and graphics in
        /// bits 16 to 23. LZ_FORM and LZ_FREEFORM sit in the top byte. For example, LZ_COLUMN_AUTO
        /// | LZ_TABLE_NO | LZ_GRAPHICS_AUTO is 0x00040104, and each _MASK extracts its own field.
        /// </summary>
        LZ_COLUMN_MASK = 0x000000ff,
        LZ_COLUMN_NO = 0x00000001,
        LZ_COLUMN_ONE = 0x00000002,
        LZ_COLUMN_AUTO = 0x00000004,
        LZ_COLUMN_FIND = 0x00000008,
        LZ_TABLE_MASK = 0x0000ff00,
        LZ_TABLE_NO = 0x00000100,
        LZ_TABLE_ONE = 0x00000200,
        LZ_TABLE_AUTO = 0x00000400,
        LZ_GRAPHICS_MASK = 0x00ff0000,
        LZ_GRAPHICS_NO = 0x00010000,
        LZ_GRAPHICS_ONE = 0x00020000,
        LZ_GRAPHICS_AUTO = 0x00040000,
        LZ_FORM = 0x01000000,
        LZ_FREEFORM = 0x02000000,
        PHOLE_DETECT = 0x00000001,
        PHOLE_REMOVE = 0x00000002,
        CROP_CLEARMARGIN = 0x00000001,
        CONVIMG_PALETTE = 0x00000001,
        CONVIMG_ERRDIFF = 0x00000002,
        LF_HVMASK = 0x00000003,
        LF_HORZ = 0x00000001,
        LF_VERT = 0x00000002,
        MAXCPNAMELEN = 32,
        DICTDESCLEN = 64,
        MAXUDITEMLEN = 64,
        UI_LITERAL = 0,
        UI_REGEXP = 1,
        IMGF_READ = 0,
        IMGF_RDWR = 2,
        IMF_PDF_AS_IMAGE = 0x00000001,
        IMF_PDF_NO_TAGS = 0x00000002,
        /// <summary>
        /// IMGF_NEXTPAGE and IMGF_SCANNER share -1, and IMGF_FIRSTPAGE and IMGF_READ share 0, so
        /// only the call they are passed to tells them apart.
        /// </summary>
        IMGF_NEXTPAGE = -1,
        IMGF_FIRSTPAGE = 0,
        CCM_CP_CURRENT = 1,
        CCM_CP_UTF8 = 2,
        CCM_CP_ANSI = 3,
        CCM_CONV_CHAR = 0x00000010,
        CCM_CONV_STRING = 0x00000020,
        IMGF_SCANNER = -1,
        IMGF_MEMORY = -2,
    }

    /// <summary>
    /// Indexes are assigned by position from 0. INFO_SIZE is 26, the count of entries before it, so
    /// inserting or reordering a member shifts every later value and INFO_SIZE.
    /// </summary>
    public enum KRECMODULES
    {
        INFO_API = 0,
        INFO_MOR,
        INFO_DOT,
        INFO_BAR,
        INFO_OMR,
        INFO_HNR,
        INFO_DCM,
        INFO_IMG,
        INFO_IMF,
        INFO_CHR,
        INFO_DTXT,
        INFO_SPL,
        INFO_RSD,
        INFO_RER,
        INFO_MGR,
        INFO_MTX,
        INFO_MAT,
        INFO_RESERVED_P,
        INFO_PLUS2W,
        INFO_FRX,
        INFO_PLUS3W,
        INFO_ASN,
        INFO_XOCR,
        INFO_LFR,
        INFO_ASP,
        INFO_ARA,
        INFO_SIZE
    }

    public enum LANGUAGES
    {
        /// <summary>
        /// These three sit far below LANG_START (-3), so they stay outside the run of ordinary
        /// values that begins there.
        /// </summary>
        LANG_ALL = -1024,
        LANG_ALL_LATIN = -1023,
        LANG_ALL_ASIAN = -1022,
        /// <summary>
        /// LANG_START and LANG_UD are both -3. LANG_ENG restarts counting at 0 and each later entry
        /// adds one, so LANG_VIE is 126 and LANG_SIZE is 127.
        /// </summary>
        LANG_START = -3,
        LANG_UD = -3,
        LANG_AUTO = -2,
        LANG_NO = -1,
        LANG_ENG = 0,
        LANG_GER,
        LANG_FRE,
        LANG_DUT,
        LANG_NOR,
        LANG_SWE,
        LANG_FIN,
        LANG_DAN,
        LANG_ICE,
        LANG_POR,
        LANG_SPA,
        LANG_CAT,
        LANG_GAL,
        LANG_ITA,
        LANG_MAL,
        LANG_GRE,
        LANG_POL,
        LANG_CZH,
        LANG_SLK,
        LANG_HUN,
        LANG_SLN,
        LANG_CRO,
        LANG_ROM,
        LANG_ALB,
        LANG_TUR,
        LANG_EST,
        LANG_LAT,
        LANG_LIT,
        LANG_ESP,
        LANG_SRL,
        LANG_SRB,
        LANG_MAC,
        LANG_MOL,
        LANG_BUL,
        LANG_BEL,
        LANG_UKR,
        LANG_RUS,
        LANG_CHE,
        LANG_KAB,
        LANG_AFR,
        LANG_AYM,
        LANG_BAS,
        LANG_BEM,
        LANG_BLA,
        LANG_BRE,
        LANG_BRA,
        LANG_BUG,
        LANG_CHA,
        LANG_CHU,
        LANG_COR,
        LANG_CRW,
        LANG_ESK,
        LANG_FAR,
        LANG_FIJ,
        LANG_FRI,
        LANG_FRU,
        LANG_GLI,
        LANG_GLS,
        LANG_GAN,
        LANG_GUA,
        LANG_HAN,
        LANG_HAW,
        LANG_IDO,
        LANG_IND,
        LANG_INT,
        LANG_KAS,
        LANG_KAW,
        LANG_KIK,
        LANG_KON,
        LANG_KPE,
        LANG_KUR,
        LANG_LTN,
        LANG_LUB,
        LANG_LUX,
        LANG_MLG,
        LANG_MLY,
        LANG_MLN,
        LANG_MAO,
        LANG_MAY,
        LANG_MIA,
        LANG_MIN,
        LANG_MOH,
        LANG_NAH,
        LANG_NYA,
        LANG_OCC,
        LANG_OJI,
        LANG_PAP,
        LANG_PID,
        LANG_PRO,
        LANG_QUE,
        LANG_RHA,
        LANG_ROY,
        LANG_RUA,
        LANG_RUN,
        LANG_SAM,
        LANG_SAR,
        LANG_SHO,
        LANG_SIO,
        LANG_SMI,
        LANG_SML,
        LANG_SMN,
        LANG_SMS,
        LANG_SOM,
        LANG_SOT,
        LANG_SUN,
        LANG_SWA,
        LANG_SWZ,
        LANG_TAG,
        LANG_TAH,
        LANG_TIN,
        LANG_TON,
        LANG_TUN,
        LANG_VIS,
        LANG_WEL,
        LANG_WEN,
        LANG_WOL,
        LANG_XHO,
        LANG_ZAP,
        LANG_ZUL,
        LANG_JPN,
        LANG_CHS,
        LANG_CHT,
        LANG_KRN,
        LANG_THA,
        LANG_ARA,
        LANG_HEB,
        LANG_VIE,
        LANG_SIZE
    }

    /// <summary>
    /// The Guid sets the value Type.GUID reports and the type's identity when it is exported to a
    /// COM type library, so changing it changes that identity.
    /// </summary>
    [Guid("D5B4C97D-41ED-4289-9598-597B1678F6BB")]
    public enum PAGELAYOUT
    {
        PAGELAYOUT_AUTO = 0,
        PAGELAYOUT_SINGLECOLUMN_NOTABLE = 1,
        PAGELAYOUT_MULTICCOLUMN_NOTABLE = 2,
        PAGELAYOUT_SINGLECOLUMN_WITHTABLE = 3,
        PAGELAYOUT_SPREADSHEET = 4,
        PAGELAYOUT_FORM = 5,
        PAGELAYOUT_LEGAL = 6,
        PAGELAYOUT_CUSTOM = 7,
        PAGELAYOUT_TEMPLATE = 8,
        PAGELAYOUT_BARCODE = 9,
        PAGELAYOUT_EXTENDEDCUSTOM = 10,
        PAGELAYOUT_FREEFORM = 11
    }

    /// <summary>
    /// One bit per state, bits 0 to 22, combined with |. PS_NONE is 0, so HasFlag(PS_NONE) is true
    /// for every value.
    /// </summary>
    [Guid("1985B105-774F-4569-B62F-CC7D958D2611")]
    [Flags()]
    public enum PAGESTATE
    {
        PS_NONE = 0,
        PS_LOADED = 0x00000001,
        PS_RECOGNIZED = 0x00000002,
        PS_PGFORMATTED = 0x00000004,
        PS_DOCFORMATTED = 0x00000008,
        PS_EXPORTED = 0x00000010,
        PS_EXPORTNEEDED = 0x00000020,
        PS_PREPROCESSED = 0x00000040,
        PS_FORMDATA_EXTRACTED = 0x00000080,
        PS_HAS_ZONES = 0x00000100,
        PS_HAS_TEXT = 0x00000200,
        PS_ZONES_EDITED = 0x00000400,
        PS_TEXT_EDITED = 0x00000800,
        PS_PROOFED = 0x00001000,
        PS_VISITED = 0x00002000,
        PS_NEEDSPELL = 0x00004000,
        PS_FAZ = 0x00008000,
        PS_KEEPZONEODER = 0x00010000,
        PS_SELECTED = 0x00020000,
        PS_ACTIVE = 0x00040000,
        PS_NEEDREDACT = 0x00080000,
        PS_BOOKMARKED = 0x00100000,
        PS_ACTIVELOCK = 0x00200000,
        PS_HAS_NOTE = 0x00400000,
        /// <summary>
        /// -1 sets all 32 bits, so it includes every named state and every unnamed bit.
        /// </summary>
        PS_ALL = (unchecked(-1))
    }

    /// <summary>
    /// Values run 0 to 5 by position, and PDF_REC_MODE below runs 0 to 2, so reordering members
    /// changes the numbers.
    /// </summary>
    public enum PDF_PROC_MODE
    {
        PDF_PM_AUTO,
        PDF_PM_NORMAL,
        PDF_PM_GRAPHICS_ONLY,
        PDF_PM_TEXT_ONLY,
        PDF_PM_TEXT_ONLY_EXT,
        PDF_PM_AS_IMAGE
    }

    public enum PDF_REC_MODE
    {
        PDF_RM_ALWAYSRECOGNIZE,
        PDF_RM_MOSTLYGETTEXT,
        PDF_RM_ALWAYSGETTEXT
    }


    /// <summary>
    /// Struct fields use sequential layout by default, so this declaration order is the marshalled
    /// layout.
    /// </summary>
    [Guid("2A0E36F5-89FE-4BCF-977E-7CB67E0D5A70")]
    [ComVisible(true)]
    public struct PREPROCINFO
    {
        public IMG_ROTATE Rotation;
        public Int32 Slope;
        public PREPROC_INFO_FLAGS Flags;
        
        /// <summary>
        /// Marshalled inline as eight doubles (64 bytes) inside the struct, not as a pointer. In a
        /// default PREPROCINFO, Matrix is null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Double[] Matrix;
    }

    /// <summary>
    /// Single-bit flags in bits 0 to 4. With [Flags], ToString lists the names that are set, e.g.
    /// 0x00000003 prints PREPROC_INFO_FAXCORRECTION, PREPROC_INFO_INVERSION.
    /// </summary>
    [Flags()]
    public enum PREPROC_INFO_FLAGS
    {
        PREPROC_INFO_FAXCORRECTION = 0x00000001,
        PREPROC_INFO_INVERSION = 0x00000002,
        PREPROC_INFO_3DDESKEW = 0x00000004,
        PREPROC_INFO_STRAIGHTENED = 0x00000008,
        PREPROC_INFO_HALFTONE = 0x00000010
    }
    public enum PROCESSING_MODE
    {
        PROCESSING_NORMAL = 0,
        PROCESSING_BOOK = 1
    }

    /// <summary>
    /// PI_SIZE is 13, the count of the intents before it. PROFILES_SOURCE_CONTENT and
    /// PROFILES_SOURCE_TYPE end the same way, with PSC_SIZE and PST_SIZE both 5.
    /// </summary>
    public enum PROFILES_INTENT
    {
        PI_Default = 0,
        PI_Indexing,
        PI_Archiving,
        PI_UnstructuredText,
        PI_TabulatedData,
        PI_DataExtraction,
        PI_FormatRetention,
        PI_ContentReuse,
        PI_EditableCopy,
        PI_BarcodeReading,
        PI_FormCreation,
        PI_DocClassify,
        PI_MakePDFSearchable,
        PI_SIZE
    }

    public enum PROFILES_SOURCE_CONTENT
    {
        PSC_Default = 0,
        PSC_GeneralText,
        PSC_TemplatedForm,
        PSC_FreeForm,
        PSC_Tables,
        PSC_SIZE
    }

    public enum PROFILES_SOURCE_TYPE
    {
        PST_Default = 0,
        PST_Scanned,
        PST_Camera,
        PST_Screen,
        PST_PDForXPS,
        PST_SIZE
    }

    #endregion
}
