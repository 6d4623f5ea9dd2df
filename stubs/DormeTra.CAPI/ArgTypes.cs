// Stand-in for the argument types of the OCR engine's flat C API (namespace DormeTra.ArgTypes),
// which DormeTra.Objects (022) is written on. Only the types and members 022 and the C API
// stand-in (RecAPI.cs) use. The engine enums that DormeTra.RendaVan (005) already holds with the
// same values (LANGUAGES, DCProjectType, DCMatchDecision, DOCCLASSIFIER, DCNGRAMWEIGHTS) are not
// repeated here: the aliases below join them.
global using LANGUAGES = DormeTra.RendaVan.LANGUAGES;
global using DCProjectType = DormeTra.RendaVan.DCProjectType;
global using DCMatchDecision = DormeTra.RendaVan.DCMatchDecision;
global using DOCCLASSIFIER = DormeTra.RendaVan.DOCCLASSIFIER;
global using DCNGramWeight = DormeTra.RendaVan.DCNGRAMWEIGHTS;

namespace DormeTra.ArgTypes
{
    using System;

    /// <summary>
    /// Result codes of the C API: 0 is success, positive values are warnings (the call did its
    /// work), negative values are errors.
    /// </summary>
    public enum RECERR
    {
        FREC_OK = 0,
        /// <summary>The checked bar types cannot be read together.</summary>
        FREC_BARTYPES_INCOMPATIBLE = 1,
        FREC_INVALID_PARAMETER = -1,
        FREC_INVALID_HANDLE = -2,
        FREC_FILE_NOT_FOUND = -3,
        FREC_FILE_ERROR = -4,
        FREC_NOT_TRAINED = -5,
        FREC_NO_TRAINING_DATA = -6,
        FREC_ABORTED = -7,
        FREC_CODEPAGE_CONVERSION = -8,
    }

    /// <summary>Image file formats; IMF_ANY stands for all formats the engine reads.</summary>
    public enum IMF_FORMAT
    {
        IMF_ANY = -1,
    }

    /// <summary>Bar code types; the position in a 41-entry BAR_ENA table is the value.</summary>
    public enum BAR_TYPE
    {
        BAR_CODE39,
        BAR_CODE39_EXT,
        BAR_CODE93,
        BAR_CODE128,
        BAR_CODABAR,
        BAR_ITF,
        BAR_2OF5,
        BAR_EAN8,
        BAR_EAN13,
        BAR_UPCA,
        BAR_UPCE,
        BAR_POSTNET,
        /// <summary>From here on the types are two-dimensional.</summary>
        BAR_PDF417,
        BAR_QR,
        BAR_DATAMATRIX,
        BAR_AZTEC,
    }

    public enum BAR_ENA
    {
        BE_DISABLED = 0,
        BE_ENABLED = 1,
    }

    public struct BAR_INFO
    {
        /// <summary>1 for linear bar codes, 2 for two-dimensional ones.</summary>
        public int Dimensions;
    }

    public enum OUTCODEPAGETYPE
    {
        OCPT_SINGLEBYTE,
        OCPT_MULTIBYTE,
        OCPT_UNICODE,
    }

    /// <summary>Phases of the classifier's text processing, each working on the previous one's output.</summary>
    public enum DCTextProcessorPhase
    {
        /// <summary>The page text as read.</summary>
        DCTP_ORIGINAL,
        /// <summary>Lower-case words.</summary>
        DCTP_WORDS,
        /// <summary>Words without the stop-words.</summary>
        DCTP_STOPWORDS,
        /// <summary>Words matching a meta-word pattern replaced by its value.</summary>
        DCTP_METAWORDS,
    }

    public struct CLASSIFY_INFO
    {
        public IntPtr classhandle;
        public uint confidency;
    }

    /// <summary>Progress of a long engine call.</summary>
    public struct PROGRESSMONITOR
    {
        public int Percent;
    }

    /// <summary>Progress callback; any result other than FREC_OK stops the call with that result.</summary>
    public delegate RECERR PROGMON_CB(ref PROGRESSMONITOR monitor);
}
