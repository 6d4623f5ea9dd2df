/*
 * Declares eleven delegate types that return void and serve as callback signatures. Every
 * parameter is a plain int, uint or bool, and none of them is a ref or out parameter. Any method
 * with a matching parameter list can be attached to one of them.
 */
namespace Interop.FenvoNix
{
    /// <summary>
    /// ComVisible(false) keeps each delegate here out of what the assembly exposes to COM, while
    /// .NET callers can still use it. ComAliasName tags defColor as stdole.OLE_COLOR, carried as a
    /// 32-bit unsigned value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_AnnotationColorRequestEventHandler(int nID, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_COLOR")] uint defColor);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_AnnotationSelectedEventHandler(int nID);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_ContextSelectionEventHandler(int nID);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_CriticalErrorEventHandler(int err);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_DeleteAnnotationRequestEventHandler(int nID, bool bUIPrompt);

    /// <summary>
    /// This is the only delegate without parameters, so a handler receives nothing but the call
    /// itself.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_FontRequestEventHandler();

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_NewAnnotationEventHandler(int nID, uint dwStyle, int nStart, int nEnd, bool bLinkToImage);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_TextEditingEventHandler(bool bModified);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_TextFindResultEventHandler(uint dwEventType, bool bReverseFind, int nMin, int nMax);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_TextModeChangeEventHandler(uint dwMode);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DLFTextEvents_TextModeRequestEventHandler(uint dwMode);
}
