/*
 * Defines the integer constants that travel between this code and the imaging engine: file
 * formats, compression, image quality, PDF compatibility and encryption, and image preprocessing
 * options such as deskew, rotation, inversion, padding and color order. The numbers matter, not
 * the names. A member without an initializer takes the previous value plus one, so inserting or
 * reordering members changes what reaches the engine. Several members are explicit aliases of a
 * neighbour, so Enum.ToString on such a value may return either name, and a switch cannot list
 * both as case labels.
 */
namespace DormeTra.RendaVan
{
    /// <summary>
    /// Counting from FF_TIFNO = 0, FF_JPG_SUPERB is 14, so FF_JPG_LOSSLESS = 14 aliases it; the
    /// same pattern repeats for PDF (27), PDF MRC (30) and JPEG 2000 (32), with FF_TIFJPGNEW
    /// continuing at 31 and FF_JPG2K_GOOD at 33.
    /// </summary>
    public enum IMF_FORMAT
    {
        FF_TIFNO,
        FF_TIFPB,
        FF_TIFHU,
        FF_TIFG31,
        FF_TIFG32,
        FF_TIFG4,
        FF_TIFLZW,
        FF_PCX,
        FF_DCX,
        FF_SIM,
        FF_BMP_NO,
        FF_BMP_RLE8,
        FF_BMP_RLE4,
        FF_AWD,
        FF_JPG_SUPERB,
        FF_JPG_LOSSLESS = 14,
        FF_JPG_GOOD,
        FF_JPG_MIN,
        FF_PDA,
        FF_PNG,
        FF_XIFF,
        FF_GIF,
        FF_MAX_LOSSLESS,
        FF_MAX_GOOD,
        FF_MAX_MIN,
        FF_PGX,
        FF_PDF_MIN,
        FF_PDF_GOOD,
        FF_PDF_SUPERB,
        FF_PDF_LOSSLESS = 27,
        FF_PDF_MRC_MIN,
        FF_PDF_MRC_GOOD,
        FF_PDF_MRC_SUPERB,
        FF_PDF_MRC_LOSSLESS = 30,
        FF_TIFJPGNEW,
        FF_JPG2K_SUPERB,
        FF_JPG2K_LOSSLESS = 32,
        FF_JPG2K_GOOD,
        FF_JPG2K_MIN,
        FF_JBIG2_LOSSLESS,
        FF_JBIG2_LOSSY,
        FF_XPS,
        FF_WMP,
        FF_JBIG,
        FF_OPG,
        FF_PDF,
        FF_PDF_MRC,
        FF_JPG,
        FF_JPG2K,
        FF_TIF,
        /// <summary>
        /// FF_SIZE reaches 46 only through the count of members above it; adding one anywhere above
        /// makes it 47, while IMF_NATIVE stays fixed at 46.
        /// </summary>
        FF_SIZE,
        /// <summary>
        /// The image's own format, the default DstFormat of the page-creating calls; 46, as the
        /// ImageFile wrapper's defaults give it, so it aliases FF_SIZE.
        /// </summary>
        IMF_NATIVE = 46
    }

    public enum IMF_IMAGEQUALITY
    {
        IMF_IMAGEQUALITY_MIN,
        IMF_IMAGEQUALITY_GOOD,
        IMF_IMAGEQUALITY_SUPERB,
        /// <summary>
        /// SUPERB and LOSSLESS are both 2 here; in IMF_MRCLEVEL the same pair are both 3.
        /// </summary>
        IMF_IMAGEQUALITY_LOSSLESS = 2
    }

    public enum IMF_MRCLEVEL
    {
        IMF_MRCLEVEL_NO,
        IMF_MRCLEVEL_MIN,
        IMF_MRCLEVEL_GOOD,
        IMF_MRCLEVEL_SUPERB,
        IMF_MRCLEVEL_LOSSLESS = 3
    }

    public enum IMF_PDFCOMPATIBILITY
    {
        IMF_PDF_FORCESIZE,
        IMF_PDF_FORCEQUALITY,
        IMF_PDF15,
        IMF_PDF14,
        IMF_PDF13,
        IMF_PDF12,
        IMF_PDF11,
        IMF_PDF10,
        IMF_PDFA,
        /// <summary>
        /// IMF_PDFA1B equals IMF_PDFA (8), and IMF_PDF16 continues at 9.
        /// </summary>
        IMF_PDFA1B = 8,
        IMF_PDF16,
        IMF_PDF17,
        IMF_PDFA2B,
        IMF_PDFA2U,
        IMF_PDFA1A,
        IMF_PDFA2A,
        IMF_PDFA3B,
        IMF_PDFA3U,
        IMF_PDFA3A,
        IMF_PDF20,
        IMF_PDFUA1,
        IMF_PDFUA2,
        IMF_PDFA4,
        IMF_PDFA4E,
        IMF_PDFA4F
    }

    public enum IMF_PDFENCRYPTION
    {
        IMF_PDFSECURITY_NONE,
        IMF_PDFSECURITY_STANDARD,
        IMF_PDFSECURITY_ENHANCED,
        IMF_PDFSECURITY_AES,
        IMF_PDFSECURITY_AES256,
        IMF_PDFSECURITY_AES256X
    }

    public enum IMG_COMPRESSION
    {
        COMPRESS_TIFHU,
        COMPRESS_TIFG31,
        COMPRESS_TIFG32,
        COMPRESS_TIFG4,
        COMPRESS_JPEG,
        COMPRESS_JPG2K,
        COMPRESS_SIZE
    }

    public enum IMG_CONVERSION
    {
        CNV_AUTO,
        CNV_SET,
        CNV_NO,
        CNV_GLOBAL,
        CNV_GRAY
    }

    public enum IMG_DECOMP
    {
        DCM_AUTO,
        DCM_LEGACY,
        DCM_STANDARD,
        DCM_FAST
    }

    public enum IMG_DESKEW
    {
        /// <summary>
        /// DSK_2D and DSK_AUTO are both 0, which is also default(IMG_DESKEW); DSK_3D and DSK_AUTO3D
        /// follow at 3 and 4.
        /// </summary>
        DSK_2D = 0,
        DSK_AUTO = 0,
        DSK_NO = 1,
        DSK_SET = 2,
        DSK_3D,
        DSK_AUTO3D
    }

    public enum IMG_FLAGS
    {
        IMG_FLAGS_CAMERAIMAGE,
        IMG_FLAGS_NORESOLUTION
    }

    public enum IMG_INVERT
    {
        INV_NO,
        INV_YES,
        INV_AUTO
    }

    public enum IMG_LINEORDER
    {
        TOP_DOWN,
        BOTTOM_UP
    }

    public enum IMG_PADDING
    {
        /// <summary>
        /// Each value equals the byte boundary it names (1, 2, 4); default(IMG_PADDING) is 0, which
        /// matches no member.
        /// </summary>
        PAD_BYTEBOUNDARY = 1,
        PAD_WORDBOUNDARY = 2,
        PAD_DWORDBOUNDARY = 4
    }

    public enum IMG_RESENH
    {
        RE_NO,
        RE_YES,
        RE_LEGACY,
        RE_STANDARD,
        RE_AUTO
    }

    public enum IMG_RGBORDER
    {
        COLOR_RGB,
        COLOR_BGR,
        COLOR_BGRA,
        COLOR_ARGB
    }

    public enum IMG_ROTATE
    {
        ROT_AUTO,
        ROT_NO,
        ROT_RIGHT,
        ROT_DOWN,
        ROT_LEFT,
        /// <summary>
        /// Each flipped member equals its unflipped counterpart plus 128: ROT_FLIPPED 129 is ROT_NO
        /// 1 + 128, ROT_RIGHT_FLIPPED 130 is ROT_RIGHT 2 + 128, and so on up to ROT_LEFT_FLIPPED
        /// 132.
        /// </summary>
        ROT_FLIPPED = 129,
        ROT_RIGHT_FLIPPED,
        ROT_DOWN_FLIPPED,
        ROT_LEFT_FLIPPED,
    }

    public enum IMG_SCREENCAPTURE
    {
        SCR_NO,
        SCR_AUTO,
        SCR_YES
    }

    public enum IMG_STRETCHMODE
    {
        STRETCH_DELETE,
        STRETCH_OR,
        STRETCH_AND,
        STRETCH_AVG
    }
}
