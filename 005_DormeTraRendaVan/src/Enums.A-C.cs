/*
 * Declares the named integer constants for the DormeTra.RendaVan API. Some are marked Flags, and
 * some carry fixed GUIDs for COM interop. In the Flags enums, combined members are bitwise ORs of
 * single-bit members.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// The Guid attribute fixes the identity this enum gets when it is exported to a COM type
    /// library.
    /// </summary>
    [Guid("A74115DD-883A-4BAB-9E4D-A4A2A19B4F72")]
    public enum ACTIVEDOCMODE
    {
        ADM_ONE = 0,
        ADM_ALL = 1,
    }

    public enum ANCHORCONTENT
    {
        AC_TEXT = 0,
        AC_BITMAP = 1,
        AC_BARCODE = 2,
        AC_LINE = 3,
        AC_LETTERS = 4,
        AC_SIZE = 5,
    }

    public enum ANCHORFLAG
    {
        AF_REGEXP = 0,
        AF_RECOGNIZE = 1,
        AF_REGEXPDIDNTMATCH = 2,
        AF_CHECKED = 3,
    }

    public enum ANCHORTYPE
    {
        AT_POSITIONAL = 0,
        AT_SELECTOR = 1,
        AT_REFERENCE = 2,
        AT_CHECK = 3,
        AT_SIZE = 4,
    }

    public enum ANCHOR_REF_POINT
    {
        REF_AUTO = 0,
        REF_CENTRE = 1,
        REF_TOP_LEFT = 2,
        REF_TOP_RIGHT = 3,
        REF_BOTTOM_LEFT = 4,
        REF_BOTTOM_RIGHT = 5,
    }

    /// <summary>
    /// Numbering starts at 1, so the default value 0 of an AUSPOST_ENC variable matches no named
    /// member.
    /// </summary>
    public enum AUSPOST_ENC
    {
        AUSPOST_ENC_CHARACTER = 1,
        AUSPOST_ENC_NUMERIC = 2,
        AUSPOST_ENC_RAW = 3,
    }

    /// <summary>
    /// Values after B_OTH are distinct bits, but the enum has no Flags attribute, so a combined
    /// value such as 6 prints as a number and not as member names.
    /// </summary>
    public enum BASIC_LANGUAGE_CHARSET
    {
        B_OTH = 0,
        B_BAS = 1,
        B_LAT = 2,
        B_GRE = 4,
        B_CYR = 8,
        B_ASN = 16,
        B_RTL = 32,
    }

    [Guid("A1F6ABB6-773A-41A5-9344-4E63567C6116")]
    public enum CD_TYPE
    {
        CD_USERDICT = 0,
        CD_TRAINING = 1,
        CD_TEMPLATE = 2,
        CD_FORMTEMPLATE = 3,
        CD_PPTEMPLATE = 4,
        CD_BINDATA = 5,
        CD_STRDATA = 6,
        CD_WORKFLOW = 7,
        CD_FORMTEMPLATELIB = 8,
        CD_DOCCLASSIFIER = 9,
    }

    [Guid("91719289-61DD-4496-99CD-0DE3D5506D17")]
    public enum CELLBORDERSTYLE
    {
        CB_UNKNOWN = 0,
        CB_AUTO = 1,
        CB_NONE = 2,
        CB_SINGLE = 3,
        CB_DOUBLE = 4,
    }

    [Guid("0BCEDD53-20AF-4F09-A101-898769A41546")]
    public enum CELLMAPPING
    {
        /// <summary>
        /// Also starts at 1, so a default CELLMAPPING of 0 is not a named value.
        /// </summary>
        CM_PIXELS = 1,
        CM_GRIDS = 2,
    }

    public enum CHECKWORDRETURNCODE
    {
        CW_IMPOSSIBLE = 0,
        CW_UNLIKELY = 1,
        CW_UNRESOLVED = 2,
        CW_POSSIBLE = 3,
        CW_SURE = 4,
    }

    /// <summary>
    /// Composite members: FILTER_ALL is 31, which sets DIGIT, UPPERCASE, LOWERCASE, PUNCTUATION and
    /// MISCELLANEOUS (1+2+4+8+16). FILTER_ALPHA is 6, UPPERCASE|LOWERCASE. FILTER_NUMBERS is 33,
    /// DIGIT|PLUS.
    /// </summary>
    [Flags]
    public enum CHR_FILTER
    {
        FILTER_DEFAULT = 0,
        FILTER_DIGIT = 1,
        FILTER_UPPERCASE = 2,
        FILTER_LOWERCASE = 4,
        FILTER_PUNCTUATION = 8,
        FILTER_MISCELLANEOUS = 16,
        FILTER_PLUS = 32,
        FILTER_PLUS_1 = 128,
        FILTER_PLUS_2 = 256,
        FILTER_PLUS_3 = 512,
        FILTER_USER_DICT = 64,
        FILTER_WESTERN = 1024,
        FILTER_ALL = 31,
        FILTER_ALPHA = 6,
        FILTER_NUMBERS = 33,
        FILTER_SIZE = 2048,
    }

    public enum COMB_SPLITTER_HEIGHT
    {
        HALF_HEIGHT = 0,
        FULL_HEIGHT = 1,
    }

    public enum COMPRESSION_TRADEOFF
    {
        COMPRESSION_ADVANCED = 0,
        COMPRESSION_FAST = 1,
    }

    /// <summary>
    /// C_EURASIA is 3 (EUROPE|ASIA), C_EURLAM is 17 (EUROPE|LAMERICA), C_EURNAM is 33
    /// (EUROPE|NAMERICA) and C_EURNAMOCE is 41 (EUROPE|OCEANIA|NAMERICA). C_WORLD is 127, all seven
    /// single bits including C_INTERNATIONAL.
    /// </summary>
    [Flags]
    public enum CONTINENT
    {
        C_EUROPE = 1,
        C_ASIA = 2,
        C_AFRICA = 4,
        C_OCEANIA = 8,
        C_LAMERICA = 16,
        C_NAMERICA = 32,
        C_INTERNATIONAL = 64,
        C_EURASIA = 3,
        C_EURNAM = 33,
        C_EURLAM = 17,
        C_EURNAMOCE = 41,
        C_WORLD = 127,
    }
}
