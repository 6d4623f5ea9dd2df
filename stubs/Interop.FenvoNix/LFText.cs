// Stands in for the part of the text viewer ActiveX control's type library (the COM interop
// assembly Interop.FenvoNix) that 009 does not hold: the control's properties that 016's wrapper
// reads and writes, the coclass interface LFText and the event interface _DLFTextEvents_Event
// that LFTextClass and 009's event provider name, and the rest of that provider. Declarations
// only; the managed control that implements _DLFText here is LFTextStandIn.cs.
namespace Interop.FenvoNix
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial interface _DLFText
    {
        [DispId(1)]
        string PageText { get; set; }
        [DispId(2)]
        uint EditMode { get; set; }
        [DispId(3)]
        uint RequestFiringModes { get; set; }
        [DispId(4)]
        bool TextReadOnly { get; set; }
        [DispId(5)]
        bool AnnotationsReadOnly { get; set; }
        [DispId(6)]
        bool HasImage { get; set; }
        [DispId(7)]
        bool CanDraw { get; set; }
        [DispId(8)]
        int SeeThruBlackouts { get; set; }
        [DispId(9)]
        int SelectedAnnotation { get; set; }
        [DispId(10)]
        uint get_ControlColor(uint dwColorID);
        [DispId(10)]
        void set_ControlColor(uint dwColorID, uint param0);
    }

    /// <summary>
    /// The coclass interface: the control's members and its events together.
    /// </summary>
    [ComImport, Guid("BEDB2C17-14DB-4953-B7FB-B701201EF94E"), CoClass(typeof(LFTextClass))]
    public interface LFText : _DLFText, _DLFTextEvents_Event
    {
    }

    /// <summary>
    /// The events as .NET events; 009's provider implements it over the connection point.
    /// </summary>
    [ComEventInterface(typeof(_DLFTextEvents), typeof(_DLFTextEvents_EventProvider)), ComVisible(false)]
    public interface _DLFTextEvents_Event
    {
        event _DLFTextEvents_TextModeChangeEventHandler TextModeChange;
        event _DLFTextEvents_TextModeRequestEventHandler TextModeRequest;
        event _DLFTextEvents_TextEditingEventHandler TextEditing;
        event _DLFTextEvents_ContextSelectionEventHandler ContextSelection;
        event _DLFTextEvents_NewAnnotationEventHandler NewAnnotation;
        event _DLFTextEvents_DeleteAnnotationRequestEventHandler DeleteAnnotationRequest;
        event _DLFTextEvents_AnnotationColorRequestEventHandler AnnotationColorRequest;
        event _DLFTextEvents_FontRequestEventHandler FontRequest;
        event _DLFTextEvents_TextFindResultEventHandler TextFindResult;
        event _DLFTextEvents_CriticalErrorEventHandler CriticalError;
        event _DLFTextEvents_AnnotationSelectedEventHandler AnnotationSelected;
    }

    public partial class LFTextClass
    {
        [DispId(1)]
        public virtual extern string PageText { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        public virtual extern uint EditMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        public virtual extern uint RequestFiringModes { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(4)]
        public virtual extern bool TextReadOnly { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(5)]
        public virtual extern bool AnnotationsReadOnly { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(6)]
        public virtual extern bool HasImage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(7)]
        public virtual extern bool CanDraw { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(8)]
        public virtual extern int SeeThruBlackouts { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(9)]
        public virtual extern int SelectedAnnotation { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern uint get_ControlColor(uint dwColorID);
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_ControlColor(uint dwColorID, uint param0);
        public virtual extern event _DLFTextEvents_TextModeChangeEventHandler TextModeChange;
        public virtual extern event _DLFTextEvents_TextModeRequestEventHandler TextModeRequest;
        public virtual extern event _DLFTextEvents_TextEditingEventHandler TextEditing;
        public virtual extern event _DLFTextEvents_ContextSelectionEventHandler ContextSelection;
        public virtual extern event _DLFTextEvents_NewAnnotationEventHandler NewAnnotation;
        public virtual extern event _DLFTextEvents_DeleteAnnotationRequestEventHandler DeleteAnnotationRequest;
        public virtual extern event _DLFTextEvents_AnnotationColorRequestEventHandler AnnotationColorRequest;
        public virtual extern event _DLFTextEvents_FontRequestEventHandler FontRequest;
        public virtual extern event _DLFTextEvents_TextFindResultEventHandler TextFindResult;
        public virtual extern event _DLFTextEvents_CriticalErrorEventHandler CriticalError;
        public virtual extern event _DLFTextEvents_AnnotationSelectedEventHandler AnnotationSelected;
    }

    sealed partial class _DLFTextEvents_EventProvider
    {
        event _DLFTextEvents_TextModeChangeEventHandler _DLFTextEvents_Event.TextModeChange { add { add_TextModeChange(value); } remove { remove_TextModeChange(value); } }
        event _DLFTextEvents_TextModeRequestEventHandler _DLFTextEvents_Event.TextModeRequest { add { add_TextModeRequest(value); } remove { remove_TextModeRequest(value); } }
        event _DLFTextEvents_TextEditingEventHandler _DLFTextEvents_Event.TextEditing { add { add_TextEditing(value); } remove { remove_TextEditing(value); } }
        event _DLFTextEvents_ContextSelectionEventHandler _DLFTextEvents_Event.ContextSelection { add { add_ContextSelection(value); } remove { remove_ContextSelection(value); } }
        event _DLFTextEvents_NewAnnotationEventHandler _DLFTextEvents_Event.NewAnnotation { add { add_NewAnnotation(value); } remove { remove_NewAnnotation(value); } }
        event _DLFTextEvents_DeleteAnnotationRequestEventHandler _DLFTextEvents_Event.DeleteAnnotationRequest { add { add_DeleteAnnotationRequest(value); } remove { remove_DeleteAnnotationRequest(value); } }
        event _DLFTextEvents_AnnotationColorRequestEventHandler _DLFTextEvents_Event.AnnotationColorRequest { add { add_AnnotationColorRequest(value); } remove { remove_AnnotationColorRequest(value); } }
        event _DLFTextEvents_FontRequestEventHandler _DLFTextEvents_Event.FontRequest { add { add_FontRequest(value); } remove { remove_FontRequest(value); } }
        event _DLFTextEvents_TextFindResultEventHandler _DLFTextEvents_Event.TextFindResult { add { add_TextFindResult(value); } remove { remove_TextFindResult(value); } }
        event _DLFTextEvents_CriticalErrorEventHandler _DLFTextEvents_Event.CriticalError { add { add_CriticalError(value); } remove { remove_CriticalError(value); } }
        event _DLFTextEvents_AnnotationSelectedEventHandler _DLFTextEvents_Event.AnnotationSelected { add { add_AnnotationSelected(value); } remove { remove_AnnotationSelected(value); } }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point.
        /// </summary>
        public void Finalize()
        {
            // Because a C# method named Finalize is an ordinary method, this stub's teardown runs
            // only when called and never from the garbage collector. In the generated interop
            // provider it is the type's finalizer, which Dispose also calls. The generated
            // provider also catches and drops exceptions thrown by Unadvise or the release, while
            // here they propagate to the caller.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    return;
                foreach (_DLFTextEvents_SinkHelper sh in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                if (Marshal.IsComObject(m_ConnectionPoint))
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
