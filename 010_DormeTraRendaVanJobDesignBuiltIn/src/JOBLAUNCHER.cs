/*
 * Names the servers that can launch a job, each with a Description display label and a fixed
 * integer value.
 */
using System.ComponentModel;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    [TypeConverter(typeof(CustomizedEnumConverter<JOBLAUNCHER>))]
    public enum JOBLAUNCHER
    {
        [Description("Local OCR Server")]
        LocalOCRServerOrService = 0,

        [Description("OmniPage Server")]
        OmniPageService = 1,

        [Description("OmniPage Server V3")]
        OmniPageServiceV3 = 2
    }
}
