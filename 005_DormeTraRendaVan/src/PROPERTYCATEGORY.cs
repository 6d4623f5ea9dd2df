/*
 * Lists fourteen property categories, numbered 0 to 13 by declaration order, so inserting or
 * reordering members shifts every later number.
 */
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// GuidAttribute fixes the identifier COM sees for this enum.
    /// </summary>
    [GuidAttribute("FC814A03-61C6-454B-A2DC-6DE8C57AFE68")]
    public enum PROPERTYCATEGORY
    {
        PROPERTYCATEGORY_GENERAL, 
        PROPERTYCATEGORY_DISTANCE,
        PROPERTYCATEGORY_CODEPAGE,
        PROPERTYCATEGORY_LANGUAGE, 
        PROPERTYCATEGORY_FONTNAME, 
        PROPERTYCATEGORY_FONTFAMILY, 
        PROPERTYCATEGORY_FONTPITCH, 
        PROPERTYCATEGORY_FONTSIZE, 
        PROPERTYCATEGORY_COLOR, 
        PROPERTYCATEGORY_FILENAME, 
        PROPERTYCATEGORY_FILEEXTENSION, 
        PROPERTYCATEGORY_VOICENAME, 
        PROPERTYCATEGORY_PASSWORD, 
        PROPERTYCATEGORY_ESCAPEDSTRING, 
    }
}
