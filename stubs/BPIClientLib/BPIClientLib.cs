// Stand-in for the batch-processing host's COM client type library (BPIClientLib): the
// declarations that the output process (021) implements and the annotation types the display
// (008) switches on, written from those callers.
namespace BPIClientLib
{
    public enum BPProcessMode
    {
        BPPM_DESIGN = 0,
        BPPM_LIVE = 1
    }

    public enum BPAnnotationTypeEx
    {
        BPE_AN_TYPE_ATTACHMENT,
        BPE_AN_TYPE_BITMAP,
        BPE_AN_TYPE_BLACKOUT,
        BPE_AN_TYPE_CALLOUT,
        BPE_AN_TYPE_FREEHAND,
        BPE_AN_TYPE_HIGHLIGHT,
        BPE_AN_TYPE_LINE,
        BPE_AN_TYPE_POLYGON,
        BPE_AN_TYPE_RECTANGLE,
        BPE_AN_TYPE_STAMP,
        BPE_AN_TYPE_STICKYNOTE,
        BPE_AN_TYPE_STRIKEOUT,
        BPE_AN_TYPE_TEXTBOX,
        BPE_AN_TYPE_UNDERLINE,
        BPE_AN_TYPE_WATERMARK
    }

    /// <summary>The XML that a process saves its settings to and loads them from.</summary>
    public interface IBPXMLMarkup
    {
    }

    /// <summary>A document handed to a process by the host.</summary>
    public interface IBPDocumentEx
    {
    }

    /// <summary>The token expressions a process declares.</summary>
    public interface IBPTokenManager
    {
    }

    /// <summary>A process that stores the documents of a session.</summary>
    public interface IBPOutputProcessEx
    {
        string Name { get; set; }
        BPProcessMode Mode { get; set; }
        string XML { get; }
        void LoadProperties(IBPXMLMarkup pXMLMarkup);
        void SaveProperties(IBPXMLMarkup pXMLMarkup);
        object get_Properties(string Name);
        void set_Properties(string Name, object pVal);
        object GetPropertyNames();
        string GetDocumentProperty(string bstrPropertyName);
        object GetDocumentPropertyNames();
        IBPTokenManager GetTokenManager();
        void SetDocumentProperties(IBPDocumentEx pBPDocumentEx);
        void ClearCache();
        void Store(object document);
    }
}
