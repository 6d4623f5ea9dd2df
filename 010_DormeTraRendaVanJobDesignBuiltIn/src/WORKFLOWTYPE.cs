/*
 * Workflow stage flags shown by their Description labels. Every member except Unknown is a single
 * bit, so a workflow that combines stages is the bitwise OR of those members.
 */
using System;
using System.ComponentModel;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// With [Flags], ToString lists combined names, so Load|Recognize (0x0024) prints as
    /// "CWFF_LOADIMG, CWFF_RECOGNIZE".
    /// </summary>
    [Flags]
    [TypeConverter(typeof(CustomizedEnumConverter<WORKFLOWTYPE>))]
    public enum WORKFLOWTYPE : int
    {
        /// <summary>
        /// Zero is the empty set, so HasFlag(CWFF_UNKNOWN) is true for every value. Test for it
        /// with == instead.
        /// </summary>
        [Description("Unknown")]
        CWFF_UNKNOWN = 0x0000,

        // Input Formats
        [Description("Load")]
        CWFF_LOADIMG = 0x0004,

        // Preprocessing
        [Description("Preprocess")]
        CWFF_PREPROCIMG = 0x0008,

        // Zoning
        [Description("Zone")]
        CWFF_ZONEIMG = 0x0010,

        // OCR Engine
        [Description("Recognize")]
        CWFF_RECOGNIZE = 0x0020,

        // Proofreading
        [Description("Proofread")]
        CWFF_PROOFREAD = 0x0040,

        // Mark text
        [Description("Mark")]
        CWFF_MARKTEXT = 0x1000,

        // OCR Engine
        [Description("Classify")]
        CWFF_CLASSIFY = 0x4000,

        // Output and Exporting
        [Description("Export")]
        CWFF_EXPORTDOC = 0x0080,
    }
}
