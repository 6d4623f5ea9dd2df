/*
 * Wraps an ActiveX editor control so managed code can use it through ordinary properties, methods
 * and events. Nearly every member follows one shape: fetch the live control with GetOcx, cast it
 * to the interface that carries the member (IEditorView for most, and ICmnVisual,
 * ICmnVisualUIHelper or IResourceUser for the rest), throw InvalidActiveXStateException if no
 * control exists yet, forward the call, then call GC.KeepAlive on the wrapper. Events run the
 * other way. Subscribing stores the delegate in a field and, through Advise, connects one of two
 * nested sink objects to the control's connection point; the control then calls the sink's Fire
 * methods, which call the stored delegates. Each sink has its own cookie and subscription count,
 * and Unadvise disconnects it when the last counted subscription is removed. Because every member
 * needs the created control, none of them can be used before AxHost has created it.
 */
using DormeTra;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;

namespace DormeTra.ToolBoxes
{
    /// <summary>
    /// Every public member reaches the same control object that GetOcx returns, cast to whichever
    /// interface carries that member. The wrapper holds no document or editing state of its own,
    /// only the cookies, counts, handler fields and sinks that event delivery needs.
    /// </summary>
    [ToolboxItem(true)]
    [DesignTimeVisible(true)]
    public class EditorView : AxHost, ICmnVisual, ICmnVisualUIHelper, IResourceUser, ICmnVisualUIHelperCallbackEvents
    {
        /// <summary>
        /// Cookie the control returned when the editor-event sink was connected. Zero means no
        /// connection is open. Advise connects only while it is zero, and Unadvise disconnects only
        /// while it is nonzero, then sets it back to zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIEditorViewEvents;
        /// <summary>
        /// Counted subscriptions across all five editor events, shared by them. Every add raises it
        /// once a connection exists, and every remove that really takes a handler out lowers it.
        /// The removal made while it is 1 also closes the connection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIEditorViewEventsRefCount;
        /// <summary>
        /// Sink passed to the control's connection point for editor events. The constructor builds
        /// it once with this wrapper as parent, and every later connection reuses it, so its Fire
        /// methods always read the handler fields of this instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IEditorViewEventsClass pIEditorViewEventsClass;
        /// <summary>
        /// Cookie for the UI-helper callback connection. It is kept apart from the editor-event
        /// cookie so that either connection can open or close without touching the other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallback;
        /// <summary>
        /// Subscription count for the five UI-helper callback events. Advise and Unadvise handle it
        /// exactly as they handle the editor-event count, but independently of that count.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallbackRefCount;
        /// <summary>
        /// Sink handed to the control for UI-helper callbacks. Its Fire methods read the five
        /// callback handler fields of this wrapper.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;
        /// <summary>
        /// Multicast delegate behind OnSelChange. It is null while nobody listens, and then
        /// FireSelChange calls nothing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal SelChangeHandler pSelChangeHandler;
        /// <summary>
        /// Handlers for OnCharacterProperties. FireCharacterProperties passes each one the object
        /// the control supplies, without any conversion.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal CharacterPropertiesHandler pCharacterPropertiesHandler;
        /// <summary>
        /// Handlers for OnPopupRect. While this is null, FirePopupRect returns without calling
        /// anything.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal PopupRectHandler pPopupRectHandler;
        /// <summary>
        /// Handlers for OnTrainingDataChange. FireTrainingDataChange calls them in subscription
        /// order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal TrainingDataChangeHandler pTrainingDataChangeHandler;
        /// <summary>
        /// Handlers for OnUserDictRequired. Like the other editor-event fields, it is changed by
        /// the event accessors and read by the sink.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal UserDictRequiredHandler pUserDictRequiredHandler;
        /// <summary>
        /// Handlers for OnSetMessageString. FireSetMessageString hands each one the string received
        /// from the control.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;
        /// <summary>
        /// Handlers for OnSetHelp. Each one is passed the integer id the control reports.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;
        /// <summary>
        /// Handlers for OnSetToolTip. They share one ref string, so each handler can read and
        /// replace the text the previous handler left, and the final text goes back to the control.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;
        /// <summary>
        /// Handlers for OnEnterModal. They share one ref bool Cancel, and whatever the last handler
        /// leaves in it goes back to the control.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;
        /// <summary>
        /// Handlers for OnLeaveModal, which take no arguments.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;
        /// <summary>
        /// Delegate types for the five editor events. All of them return void, so no handler result
        /// reaches the control, and only CharacterPropertiesHandler takes an argument.
        /// </summary>
        public delegate void SelChangeHandler();
        public delegate void CharacterPropertiesHandler(object Char);
        public delegate void PopupRectHandler();
        public delegate void TrainingDataChangeHandler();
        public delegate void UserDictRequiredHandler();
        /// <summary>
        /// Passes the control's class id string to AxHost, which uses it when it creates the
        /// control. The body sets both cookies and both counts to zero, sets every handler field to
        /// null, and builds the two sink objects with this wrapper as their parent. If any step
        /// before flag = true throws, the finally block disposes the base control, so a half-built
        /// wrapper is released before the exception leaves the constructor.
        /// </summary>
        public EditorView() : base("80F90CED-3077-49D0-A6E2-6F2595301F30")
        {
            bool flag = false;
            try
            {
                this.iCookieIEditorViewEvents = 0;
                this.iCookieIEditorViewEventsRefCount = 0;
                this.pSelChangeHandler = null;
                this.pCharacterPropertiesHandler = null;
                this.pPopupRectHandler = null;
                this.pTrainingDataChangeHandler = null;
                this.pUserDictRequiredHandler = null;
                // The sink must exist before any event add runs, because Advise hands this object
                // to the control. Creating it here means no accessor ever sees a null sink.
                this.pIEditorViewEventsClass = new IEditorViewEventsClass(this);
                this.iCookieICmnVisualUIHelperCallback = 0;
                this.iCookieICmnVisualUIHelperCallbackRefCount = 0;
                this.pSetMessageStringHandler = null;
                this.pSetHelpHandler = null;
                this.pSetToolTipHandler = null;
                this.pEnterModalHandler = null;
                this.pLeaveModalHandler = null;
                this.pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
                // Set only after every step above has succeeded. The finally block reads it to
                // tell normal completion apart from an exception.
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    // Releases what AxHost has set up so far. The exception that skipped flag =
                    // true then continues out to the caller.
                    base.Dispose(true);
                }
            }
        }

        #region Methods      
        /// <summary>
        /// Converts the document with IEditorViewConvertInParameter.ObjectToObject, the same
        /// conversion EditorViewControl.Load uses, and hands the result to the control. GetOcx
        /// returns null until AxHost has created the control. In that case the member throws
        /// InvalidActiveXStateException, naming itself and the kind of access, instead of failing
        /// inside the call. Every member below checks the same way.
        /// </summary>
        public void Attach(object Document)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Attach), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.Attach(IEditorViewConvertInParameter.ObjectToObject(Document));
            // Keeps the wrapper reachable until the control call above has returned, so the
            // garbage collector cannot finalize it and release the control in the middle of the
            // call. Most members in this class end with the same line.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards with no argument. It clears no wrapper state, so event subscriptions and their
        /// connections stay as they were after a detach.
        /// </summary>
        public void Detach()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Detach), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.Detach();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards directly and changes no wrapper state. Any updating that happens is done
        /// entirely by the control.
        /// </summary>
        public void UpdateCtrl()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(UpdateCtrl), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.UpdateCtrl();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Hidden serialization stops the designer from writing this value into generated form
        /// code, so it must be set in code once the control exists; set any earlier, GetOcx returns
        /// null and the setter throws. Bindable marks it for data binding. The same pair of
        /// attributes recurs on most properties below.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(-519)]
        public bool BorderVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(BorderVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool borderVisible = pIEditorView.BorderVisible;
                GC.KeepAlive(this);
                return borderVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(BorderVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.BorderVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// TECFORMATS goes to and from the control unchanged. There is no range check here, so an
        /// integer cast to the enum that matches no named value still reaches the control, which
        /// decides what to do with it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(103)]
        public TECFORMATS Format
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(Format), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                TECFORMATS format = pIEditorView.Format;
                GC.KeepAlive(this);
                return format;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(Format), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.Format = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Plain int forwarded both ways. Zero, negative or very large values are not filtered
        /// here, so the control alone decides how to treat them.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(104)]
        public int Zoom
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(Zoom), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int zoom = pIEditorView.Zoom;
                GC.KeepAlive(this);
                return zoom;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(Zoom), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.Zoom = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// No value is cached in the wrapper. The getter asks the control each time, so it reflects
        /// changes the control made on its own as well as earlier sets through this property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(105)]
        public bool NonPrintingCharsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(NonPrintingCharsVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool nonPrintingCharsVisible = pIEditorView.NonPrintingCharsVisible;
                GC.KeepAlive(this);
                return nonPrintingCharsVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(NonPrintingCharsVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.NonPrintingCharsVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Boolean forwarded as given. Setting the same value twice makes two calls to the control,
        /// because the wrapper does not compare against the current value first.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(106)]
        public bool MarkersVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(MarkersVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool markersVisible = pIEditorView.MarkersVisible;
                GC.KeepAlive(this);
                return markersVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(MarkersVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.MarkersVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The getter throws when the control is absent, so code that reads this during form
        /// construction must wait until the control has been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(107)]
        public bool HeaderFooterVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(HeaderFooterVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool headerFooterVisible = pIEditorView.HeaderFooterVisible;
                GC.KeepAlive(this);
                return headerFooterVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(HeaderFooterVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.HeaderFooterVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Boolean forwarded to the control. The MarshalAs U1 attributes on its accessors, as on
        /// every bool member here, declare the value as a one-byte boolean.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(108)]
        public bool ReadingOrderVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ReadingOrderVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool readingOrderVisible = pIEditorView.ReadingOrderVisible;
                GC.KeepAlive(this);
                return readingOrderVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ReadingOrderVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ReadingOrderVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// TECMEASUREMENTS value passed through untouched. The wrapper converts no units, so any
        /// conversion tied to a change happens inside the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(109)]
        public TECMEASUREMENTS Measurement
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(Measurement), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                TECMEASUREMENTS measurement = pIEditorView.Measurement;
                GC.KeepAlive(this);
                return measurement;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(Measurement), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.Measurement = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// If the control throws during the set, the exception propagates to the caller and the
        /// GC.KeepAlive after it does not run. The same holds for every forwarding member here.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(110)]
        public bool EnableWordWrap
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableWordWrap), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool enableWordWrap = pIEditorView.EnableWordWrap;
                GC.KeepAlive(this);
                return enableWordWrap;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableWordWrap), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.EnableWordWrap = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Boolean passed through. The getter returns what the control reports, not the last value
        /// assigned through this wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(111)]
        public bool HighlightFillableFields
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(HighlightFillableFields), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool highlightFillableFields = pIEditorView.HighlightFillableFields;
                GC.KeepAlive(this);
                return highlightFillableFields;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(HighlightFillableFields), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.HighlightFillableFields = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Get and set each fetch the control again through GetOcx instead of holding a reference,
        /// so a control that AxHost has recreated is picked up on the next access.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(112)]
        public bool RulerVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(RulerVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool rulerVisible = pIEditorView.RulerVisible;
                GC.KeepAlive(this);
                return rulerVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(RulerVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.RulerVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Visibility flag forwarded to the control. The wrapper itself changes no layout and no
        /// child controls; it only passes the value on.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(113)]
        public bool FormattingToolbarVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(FormattingToolbarVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool formattingToolbarVisible = pIEditorView.FormattingToolbarVisible;
                GC.KeepAlive(this);
                return formattingToolbarVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(FormattingToolbarVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.FormattingToolbarVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Independent flag with its own dispatch id. Setting it does not touch
        /// FormattingToolbarVisible or the other toolbar flags in this wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(114)]
        public bool FormDrawingToolbarVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(FormDrawingToolbarVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool formDrawingToolbarVisible = pIEditorView.FormDrawingToolbarVisible;
                GC.KeepAlive(this);
                return formDrawingToolbarVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(FormDrawingToolbarVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.FormDrawingToolbarVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// When the control is absent, reading this throws InvalidActiveXStateException instead of
        /// returning false, so a caller cannot mistake a missing control for a hidden toolbar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(115)]
        public bool FormArrangementToolbarVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(FormArrangementToolbarVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool formArrangementToolbarVisible = pIEditorView.FormArrangementToolbarVisible;
                GC.KeepAlive(this);
                return formArrangementToolbarVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(FormArrangementToolbarVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.FormArrangementToolbarVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Pass-through flag. The set returns once the control's own setter has returned.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(116)]
        public bool MarkTextToolbarVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(MarkTextToolbarVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool markTextToolbarVisible = pIEditorView.MarkTextToolbarVisible;
                GC.KeepAlive(this);
                return markTextToolbarVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(MarkTextToolbarVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.MarkTextToolbarVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Flag forwarded unchanged, with the same null check and KeepAlive as its neighbours.
        /// Nothing else in the wrapper reads it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(117)]
        public bool CharacterMapVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(CharacterMapVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool characterMapVisible = pIEditorView.CharacterMapVisible;
                GC.KeepAlive(this);
                return characterMapVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(CharacterMapVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.CharacterMapVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Display flag only. Proofing itself starts through StartProofing, which this property
        /// never calls.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(118)]
        public bool ProofingBarVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ProofingBarVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool proofingBarVisible = pIEditorView.ProofingBarVisible;
                GC.KeepAlive(this);
                return proofingBarVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ProofingBarVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ProofingBarVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Its attributes are listed in a different order from its neighbours, which has no effect
        /// in C#. It is still hidden from designer serialization and bindable.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(119)]
        public bool VerifierVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(VerifierVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool verifierVisible = pIEditorView.VerifierVisible;
                GC.KeepAlive(this);
                return verifierVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(VerifierVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.VerifierVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// A separate dispatch member from VerifierVisible and EnableVerifier. The wrapper does not
        /// keep the three consistent with one another.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(120)]
        public bool VerifierDynamic
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(VerifierDynamic), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool verifierDynamic = pIEditorView.VerifierDynamic;
                GC.KeepAlive(this);
                return verifierDynamic;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(VerifierDynamic), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.VerifierDynamic = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwarded flag. Changing it alters no other wrapper state, and any link to
        /// VerifierVisible or VerifierDynamic is handled inside the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(121)]
        public bool EnableVerifier
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableVerifier), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool enableVerifier = pIEditorView.EnableVerifier;
                GC.KeepAlive(this);
                return enableVerifier;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableVerifier), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.EnableVerifier = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Pass-through switch. NondictWordColor is a separate property, so turning this off does
        /// not reset the colour in the wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(122)]
        public bool EnableNondictWordMarking
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableNondictWordMarking), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool enableNondictWordMarking = pIEditorView.EnableNondictWordMarking;
                GC.KeepAlive(this);
                return enableNondictWordMarking;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableNondictWordMarking), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.EnableNondictWordMarking = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwarded flag. The Fire methods do not check it, so OnTrainingDataChange is delivered
        /// whenever the control raises it, whatever this property holds.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(123)]
        public bool EnableIntelliTrain
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableIntelliTrain), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool enableIntelliTrain = pIEditorView.EnableIntelliTrain;
                GC.KeepAlive(this);
                return enableIntelliTrain;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableIntelliTrain), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.EnableIntelliTrain = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Int forwarded both ways with no clamping. The wrapper checks it against no range, so any
        /// limits apply inside the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(124)]
        public int SuspectCharConfidenceThreshold
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SuspectCharConfidenceThreshold), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int suspectCharConfidenceThreshold = pIEditorView.SuspectCharConfidenceThreshold;
                GC.KeepAlive(this);
                return suspectCharConfidenceThreshold;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SuspectCharConfidenceThreshold), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SuspectCharConfidenceThreshold = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Converts between System.Drawing.Color and the control's OLE colour, which is laid out as
        /// 0x00BBGGRR. For example, Color.FromArgb(0x12, 0x34, 0x56) is sent as 0x00563412, and
        /// reading 0x00563412 back gives R 0x12, G 0x34, B 0x56. Alpha does not survive the round
        /// trip, so a semi-transparent colour comes back opaque.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(125)]
        public System.Drawing.Color SuspectCharColor
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SuspectCharColor), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color colorFromOleColor = AxHost.GetColorFromOleColor(pIEditorView.SuspectCharColor);
                GC.KeepAlive(this);
                return colorFromOleColor;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SuspectCharColor), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SuspectCharColor = AxHost.GetOleColorFromColor(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Uses the same conversion as SuspectCharColor. GetOleColorFromColor goes through
        /// ColorTranslator.ToOle, so a system colour such as SystemColors.Window is sent as its
        /// system-colour code, not as RGB bytes.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(126)]
        public System.Drawing.Color RejectCharColor
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(RejectCharColor), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color colorFromOleColor = AxHost.GetColorFromOleColor(pIEditorView.RejectCharColor);
                GC.KeepAlive(this);
                return colorFromOleColor;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(RejectCharColor), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.RejectCharColor = AxHost.GetOleColorFromColor(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// OLE colour conversion as above. For example, Color.Red goes out as 0x000000FF, because
        /// red sits in the lowest byte.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(127)]
        public System.Drawing.Color LearntCharColor
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(LearntCharColor), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color colorFromOleColor = AxHost.GetColorFromOleColor(pIEditorView.LearntCharColor);
                GC.KeepAlive(this);
                return colorFromOleColor;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(LearntCharColor), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.LearntCharColor = AxHost.GetOleColorFromColor(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Converted both ways like the other colour properties. An OLE value with the high bit
        /// set, which is a system-colour code, comes back as the matching system colour rather than
        /// a fixed RGB value.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(128)]
        public System.Drawing.Color MissingCharColor
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(MissingCharColor), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color colorFromOleColor = AxHost.GetColorFromOleColor(pIEditorView.MissingCharColor);
                GC.KeepAlive(this);
                return colorFromOleColor;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(MissingCharColor), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.MissingCharColor = AxHost.GetOleColorFromColor(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// A separate property from SuspectCharColor, with its own dispatch member, so setting one
        /// leaves the other unchanged in the wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(129)]
        public System.Drawing.Color SuspectWordColor
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SuspectWordColor), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color colorFromOleColor = AxHost.GetColorFromOleColor(pIEditorView.SuspectWordColor);
                GC.KeepAlive(this);
                return colorFromOleColor;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SuspectWordColor), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SuspectWordColor = AxHost.GetOleColorFromColor(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Converted like the other colours. For example, Color.FromArgb(0, 0, 255) goes out as
        /// 0x00FF0000, because blue sits in the third byte from the bottom.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(130)]
        public System.Drawing.Color NondictWordColor
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(NondictWordColor), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color colorFromOleColor = AxHost.GetColorFromOleColor(pIEditorView.NondictWordColor);
                GC.KeepAlive(this);
                return colorFromOleColor;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(NondictWordColor), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.NondictWordColor = AxHost.GetOleColorFromColor(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwarded flag. PrintText and PrintTextEx below go straight to the control, so whether a
        /// dialog appears depends on how the control uses this value, not on this wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(131)]
        public bool EnablePrintDialog
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnablePrintDialog), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool enablePrintDialog = pIEditorView.EnablePrintDialog;
                GC.KeepAlive(this);
                return enablePrintDialog;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnablePrintDialog), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.EnablePrintDialog = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwards with no arguments and returns when the control's call returns. An exception
        /// from the control propagates unchanged.
        /// </summary>
        public void PrintText()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(PrintText), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.PrintText();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Page bounds pass through unchecked. FromPage greater than ToPage, zero and negative
        /// numbers all reach the control as given, and the wrapper does not define whether pages
        /// count from 0 or from 1.
        /// </summary>
        public void PrintTextEx(int FromPage, int ToPage)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(PrintTextEx), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.PrintTextEx(FromPage, ToPage);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The public parameters are ref, but they go to the control as out, so whatever the caller
        /// puts in Width and Height is not read. Both hold the control's values on return.
        /// </summary>
        public void GetTextExtent(ref int Width, ref int Height)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetTextExtent), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // C# allows a ref variable to be passed as an out argument. The callee must assign
            // both, so the incoming values are overwritten.
            pIEditorView.GetTextExtent(out Width, out Height);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Read-only, with no setter. Of the members shown, SelText is the only property that
        /// writes text. Browsable false keeps it out of the property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(135)]
        public string Text
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(Text), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                string text = pIEditorView.Text;
                GC.KeepAlive(this);
                return text;
            }
        }

        /// <summary>
        /// Read-only value fetched from the control. It is not computed from Text, so reading Text
        /// and TextLength are two separate calls to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(136)]
        public int TextLength
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(TextLength), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int textLength = pIEditorView.TextLength;
                GC.KeepAlive(this);
                return textLength;
            }
        }

        /// <summary>
        /// Set without any check against TextLength, so a negative or too-large start goes to the
        /// control as given. SelStart and SelLength are separate calls, and no single call here
        /// sets both.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(137)]
        public int SelStart
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelStart), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int selStart = pIEditorView.SelStart;
                GC.KeepAlive(this);
                return selStart;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelStart), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelStart = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Int forwarded unchanged. The wrapper does not adjust zero, negative or oversized
        /// lengths.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(138)]
        public int SelLength
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelLength), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int selLength = pIEditorView.SelLength;
                GC.KeepAlive(this);
                return selLength;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelLength), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelLength = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Reads and writes the control's selected text. An empty string or null is forwarded as
        /// given, and what replacing the selection does is up to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(139)]
        public string SelText
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelText), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                string selText = pIEditorView.SelText;
                GC.KeepAlive(this);
                return selText;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelText), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelText = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Bool forwarded live. When the selection mixes formats, the single bool returned is
        /// whatever the control reports, because this wrapper has no third state.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(140)]
        public bool SelBold
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelBold), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool selBold = pIEditorView.SelBold;
                GC.KeepAlive(this);
                return selBold;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelBold), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelBold = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Formatting flag for the selection, forwarded both ways. Setting it with an empty
        /// selection still makes the call to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(141)]
        public bool SelItalic
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelItalic), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool selItalic = pIEditorView.SelItalic;
                GC.KeepAlive(this);
                return selItalic;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelItalic), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelItalic = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Same live pass-through as SelBold and SelItalic. The three flags are independent calls,
        /// so setting one leaves the others as the control holds them.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(142)]
        public bool SelUnderline
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelUnderline), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool selUnderline = pIEditorView.SelUnderline;
                GC.KeepAlive(this);
                return selUnderline;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelUnderline), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelUnderline = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwarded selection flag. The wrapper keeps no record of it between calls.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(143)]
        public bool SelStrikeThru
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelStrikeThru), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool selStrikeThru = pIEditorView.SelStrikeThru;
                GC.KeepAlive(this);
                return selStrikeThru;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelStrikeThru), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelStrikeThru = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwarded independently of SelSubscript. The wrapper does not clear one when the other
        /// is set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(144)]
        public bool SelSuperscript
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelSuperscript), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool selSuperscript = pIEditorView.SelSuperscript;
                GC.KeepAlive(this);
                return selSuperscript;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelSuperscript), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelSuperscript = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Pass-through selection flag. Any exclusivity with SelSuperscript is handled by the
        /// control, not here.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(145)]
        public bool SelSubscript
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelSubscript), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool selSubscript = pIEditorView.SelSubscript;
                GC.KeepAlive(this);
                return selSubscript;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelSubscript), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelSubscript = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Typed object rather than string, so whatever the control returns, including non-string
        /// values, reaches the caller uncast. Cast or check the result before using it as a name.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(146)]
        public object SelFontName
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelFontName), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                object selFontName = pIEditorView.SelFontName;
                GC.KeepAlive(this);
                return selFontName;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelFontName), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelFontName = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Object in both directions. A boxed int, double or any other value is passed as given,
        /// and the control decides which types it accepts.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(147)]
        public object SelFontSize
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelFontSize), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                object selFontSize = pIEditorView.SelFontSize;
                GC.KeepAlive(this);
                return selFontSize;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelFontSize), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelFontSize = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Unlike SuspectCharColor and the other Color properties, this one is an object with no
        /// OLE colour conversion. A System.Drawing.Color assigned here is not turned into
        /// 0x00BBGGRR by the wrapper.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(148)]
        public object SelColor
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelColor), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                object selColor = pIEditorView.SelColor;
                GC.KeepAlive(this);
                return selColor;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelColor), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelColor = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Object-typed like SelColor, so there is no colour conversion. The caller must supply
        /// whatever representation the control accepts.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(149)]
        public object SelBkColor
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelBkColor), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                object selBkColor = pIEditorView.SelBkColor;
                GC.KeepAlive(this);
                return selBkColor;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelBkColor), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelBkColor = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Object forwarded both ways. No enum or range is enforced by the wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(150)]
        public object SelAlignment
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelAlignment), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                object selAlignment = pIEditorView.SelAlignment;
                GC.KeepAlive(this);
                return selAlignment;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelAlignment), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelAlignment = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Bool flag forwarded for the selection, read live from the control each time.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(151)]
        public bool SelBullet
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelBullet), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool selBullet = pIEditorView.SelBullet;
                GC.KeepAlive(this);
                return selBullet;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelBullet), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelBullet = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Separate call from SelBullet. The wrapper does not switch one off when the other is
        /// turned on.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(152)]
        public bool SelNumbering
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelNumbering), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool selNumbering = pIEditorView.SelNumbering;
                GC.KeepAlive(this);
                return selNumbering;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelNumbering), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelNumbering = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Object-typed, with no unit conversion in the wrapper, so the value must already be in
        /// whatever form the control expects.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(153)]
        public object SelLeftIndent
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelLeftIndent), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                object selLeftIndent = pIEditorView.SelLeftIndent;
                GC.KeepAlive(this);
                return selLeftIndent;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelLeftIndent), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelLeftIndent = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Same object pass-through as SelLeftIndent, with its own dispatch member.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(154)]
        public object SelRightIndent
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelRightIndent), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                object selRightIndent = pIEditorView.SelRightIndent;
                GC.KeepAlive(this);
                return selRightIndent;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelRightIndent), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelRightIndent = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Object forwarded unchanged. The three indent properties are separate calls, with no
        /// combined setter.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(155)]
        public object SelHangingIndent
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelHangingIndent), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                object selHangingIndent = pIEditorView.SelHangingIndent;
                GC.KeepAlive(this);
                return selHangingIndent;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SelHangingIndent), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.SelHangingIndent = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwarded flag held by the control. Methods here such as Cut, Paste and the SelText
        /// setter still forward their calls whatever its value; whether they take effect is up to
        /// the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(156)]
        public bool ReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ReadOnly), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool readOnly = pIEditorView.ReadOnly;
                GC.KeepAlive(this);
                return readOnly;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ReadOnly), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ReadOnly = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwarded with no argument and no return value, so the caller cannot tell from this call
        /// whether anything was removed.
        /// </summary>
        public void Cut()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Cut), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.Cut();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same forward-only shape as Cut, with no result reported back.
        /// </summary>
        public void Copy()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Copy), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.Copy();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards to the control. Any clipboard content check is done by the control, not by this
        /// wrapper.
        /// </summary>
        public void Paste()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Paste), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.Paste();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards once per call. The wrapper keeps no undo history of its own.
        /// </summary>
        public void Undo()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Undo), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.Undo();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards once per call, mirroring Undo.
        /// </summary>
        public void Redo()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Redo), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.Redo();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the control's bool unchanged. FindWhat, including an empty string or null, and
        /// the TECFINDOPTIONS flags go through without checks.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool FindText(string FindWhat, TECFINDOPTIONS Options)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(FindText), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = pIEditorView.FindText(FindWhat, Options);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same pass-through as FindText with a replacement string. The bool result comes straight
        /// from the control.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ReplaceText(string FindWhat, string ReplaceWith, TECFINDOPTIONS Options)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ReplaceText), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = pIEditorView.ReplaceText(FindWhat, ReplaceWith, Options);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Replaced is passed to the control as out, so its starting value is ignored and replaced
        /// by the control's count. For example, pass 0 and read back whatever number the control
        /// writes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ReplaceAllText(string FindWhat, string ReplaceWith, TECFINDOPTIONS Options, ref int Replaced)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ReplaceAllText), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = pIEditorView.ReplaceAllText(FindWhat, ReplaceWith, Options, out Replaced);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Asks the control to show its dialog and returns when that call returns. Unlike
        /// ShowFindDialogEx, no search text or options flow back to the caller.
        /// </summary>
        public void ShowFindDialog()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ShowFindDialog), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.ShowFindDialog();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// FindWhat and Options are ref in both directions. The values passed in reach the control,
        /// and on return they hold whatever it wrote back. The TECFINDREPLACEBUTTONS result comes
        /// straight from the control.
        /// </summary>
        public TECFINDREPLACEBUTTONS ShowFindDialogEx(ref string FindWhat, ref TECFINDOPTIONS Options)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ShowFindDialogEx), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            TECFINDREPLACEBUTTONS result = pIEditorView.ShowFindDialogEx(ref FindWhat, ref Options);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Dialog call with no arguments or result. Use ShowReplaceDialogEx to get the chosen text
        /// and options back.
        /// </summary>
        public void ShowReplaceDialog()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ShowReplaceDialog), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.ShowReplaceDialog();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// All three arguments are ref both ways. Initial values go into the control, and on return
        /// they carry its values. The button result is returned as received.
        /// </summary>
        public TECFINDREPLACEBUTTONS ShowReplaceDialogEx(ref string FindWhat, ref string ReplaceWith, ref TECFINDOPTIONS Options)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ShowReplaceDialogEx), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            TECFINDREPLACEBUTTONS result = pIEditorView.ShowReplaceDialogEx(ref FindWhat, ref ReplaceWith, ref Options);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Forwards with no arguments. Training progress reaches the caller, if at all, through
        /// OnTrainingDataChange, which this method does not raise itself.
        /// </summary>
        public void StartTraining()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(StartTraining), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.StartTraining();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// HwndParent goes to the control as a raw IntPtr. IntPtr.Zero is forwarded unchanged, and
        /// the wrapper does not check that the handle is a live window.
        /// </summary>
        public void ShowTrainEditDialog(IntPtr HwndParent)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ShowTrainEditDialog), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.ShowTrainEditDialog(HwndParent);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the control's bool. The wrapper tracks no modified state of its own.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsTrainingDataModified()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(IsTrainingDataModified), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = pIEditorView.IsTrainingDataModified();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Both arguments go to the control as out, so their incoming values are ignored and
        /// overwritten with the file name and embedded flag the control reports.
        /// </summary>
        public void GetTrainingData(ref string FileName, ref bool Embedded)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetTrainingData), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.GetTrainingData(out FileName, out Embedded);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// FileName is not checked for null, emptiness or path validity here. Both values reach the
        /// control as given.
        /// </summary>
        public void SaveTrainingData(string FileName, [MarshalAs(UnmanagedType.U1)] bool Embedded)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(SaveTrainingData), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.SaveTrainingData(FileName, Embedded);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards the clear. The wrapper holds no cached training state, so it has nothing of its
        /// own to reset.
        /// </summary>
        public void ClearTrainingData()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ClearTrainingData), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.ClearTrainingData();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// TECPROOFRESULTS passed through both ways with no validation in the wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(175)]
        public TECPROOFRESULTS ProofStopOn
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ProofStopOn), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                TECPROOFRESULTS result = pIEditorView.ProofStopOn;
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ProofStopOn), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ProofStopOn = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Word and CharIndices are filled by the control as out values, replacing what the caller
        /// passed in. The int result is returned exactly as the control gives it.
        /// </summary>
        public int ProofFindNext(ref string Word, ref object CharIndices)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ProofFindNext), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = pIEditorView.ProofFindNext(out Word, out CharIndices);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same out pattern as ProofFindNext, but with no return value. Both arguments hold the
        /// control's values on return.
        /// </summary>
        public void ProofGetFoundWord(ref string Word, ref object CharIndices)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ProofGetFoundWord), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.ProofGetFoundWord(out Word, out CharIndices);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the control's object as is. The caller must cast or inspect it, because the
        /// wrapper imposes no element type.
        /// </summary>
        public object ProofGetSuggestions()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ProofGetSuggestions), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object result = pIEditorView.ProofGetSuggestions();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Returns the string from the control, which may be null or empty; the wrapper does not
        /// substitute a default.
        /// </summary>
        public string ProofGetChangeTo()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ProofGetChangeTo), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string result = pIEditorView.ProofGetChangeTo();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The string is forwarded unchanged. Reading ProofGetChangeTo afterwards asks the control
        /// again and does not reuse this value.
        /// </summary>
        public void ProofSetChangeTo(string Word)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ProofSetChangeTo), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.ProofSetChangeTo(Word);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// ChangeTo and ChangeAll go through as given, and the bool result is the control's.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ProofChange(string ChangeTo, [MarshalAs(UnmanagedType.U1)] bool ChangeAll)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ProofChange), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = pIEditorView.ProofChange(ChangeTo, ChangeAll);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The bool is forwarded unchanged. The call returns when the control's method returns.
        /// </summary>
        public void StartProofing([MarshalAs(UnmanagedType.U1)] bool UseProofingDlg)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(StartProofing), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.StartProofing(UseProofingDlg);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards with no arguments. Any selection that the merge depends on lives in the
        /// control.
        /// </summary>
        public void MergeCells()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(MergeCells), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.MergeCells();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards with no arguments, mirroring MergeCells.
        /// </summary>
        public void SplitCells()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(SplitCells), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.SplitCells();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Boolean forwarded both ways and read live each time.
        /// </summary>
        [DispId(185)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public bool ZoneValidationMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ZoneValidationMode), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool zoneValidationMode = pIEditorView.ZoneValidationMode;
                GC.KeepAlive(this);
                return zoneValidationMode;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ZoneValidationMode), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ZoneValidationMode = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Browsable false keeps it out of the property grid. The int is not range-checked, so an
        /// invalid zone number reaches the control as given.
        /// </summary>
        [DispId(186)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ActiveZone
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ActiveZone), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int activeZone = pIEditorView.ActiveZone;
                GC.KeepAlive(this);
                return activeZone;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ActiveZone), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ActiveZone = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// String forwarded both ways. The value refers to whatever zone the control treats as
        /// current, and the wrapper does not tie it to ActiveZone itself.
        /// </summary>
        [DispId(187)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ZoneText
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ZoneText), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                string zoneText = pIEditorView.ZoneText;
                GC.KeepAlive(this);
                return zoneText;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ZoneText), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ZoneText = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Returns the VISBUTTON array the control produces for the given group, with no filtering
        /// or null replacement.
        /// </summary>
        public VISBUTTON[] GetCustomToolbarButtons(TECCOMMAND Group)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetCustomToolbarButtons), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            VISBUTTON[] customToolbarButtons = pIEditorView.GetCustomToolbarButtons(Group);
            GC.KeepAlive(this);
            return customToolbarButtons;
        }

        /// <summary>
        /// Passes the group and the array as given. A null or empty array is not checked here.
        /// </summary>
        public void SetCustomToolbarButtons(TECCOMMAND Group, VISBUTTON[] Button)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(SetCustomToolbarButtons), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.SetCustomToolbarButtons(Group, Button);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Boolean forwarded live. The buttons themselves are set through SetCustomToolbarButtons,
        /// which this property does not call.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(189)]
        public bool CustomToolbarVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(CustomToolbarVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool customToolbarVisible = pIEditorView.CustomToolbarVisible;
                GC.KeepAlive(this);
                return customToolbarVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(CustomToolbarVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.CustomToolbarVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Same shape as GetCustomToolbarButtons, for menu items of one TECCOMMAND group.
        /// </summary>
        public VISBUTTON[] GetCustomMenuItems(TECCOMMAND Group)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetCustomMenuItems), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            VISBUTTON[] customMenuItems = pIEditorView.GetCustomMenuItems(Group);
            GC.KeepAlive(this);
            return customMenuItems;
        }

        /// <summary>
        /// Hands the array to the control unchanged. The wrapper keeps no copy to compare against
        /// later.
        /// </summary>
        public void SetCustomMenuItems(TECCOMMAND Group, VISBUTTON[] Item)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(SetCustomMenuItems), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.SetCustomMenuItems(Group, Item);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwarded flag. It is a separate call from DefaultMenuVisible, and the wrapper does not
        /// keep the two in step.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(191)]
        public bool CustomMenuVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(CustomMenuVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool customMenuVisible = pIEditorView.CustomMenuVisible;
                GC.KeepAlive(this);
                return customMenuVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(CustomMenuVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.CustomMenuVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Boolean pass-through, read back from the control each time.
        /// </summary>
        [DispId(192)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public bool DefaultMenuVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(DefaultMenuVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool defaultMenuVisible = pIEditorView.DefaultMenuVisible;
                GC.KeepAlive(this);
                return defaultMenuVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(DefaultMenuVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.DefaultMenuVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Array property forwarded both ways. Assigning null or an empty array reaches the control
        /// as given.
        /// </summary>
        [DispId(193)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VISTOOLTIP[] CustomTooltips
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(CustomTooltips), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                VISTOOLTIP[] customTooltips = pIEditorView.CustomTooltips;
                GC.KeepAlive(this);
                return customTooltips;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(CustomTooltips), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.CustomTooltips = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Browsable false and, unlike most flags here, no Bindable attribute. Otherwise it is the
        /// same live pass-through.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(194)]
        public bool LargeToolbarButtons
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(LargeToolbarButtons), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool largeToolbarButtons = pIEditorView.LargeToolbarButtons;
                GC.KeepAlive(this);
                return largeToolbarButtons;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(LargeToolbarButtons), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.LargeToolbarButtons = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwarded flag. The tooltip text itself comes through OnSetToolTip and CustomTooltips,
        /// not through this property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(195)]
        public bool ToolTipsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ToolTipsVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool toolTipsVisible = pIEditorView.ToolTipsVisible;
                GC.KeepAlive(this);
                return toolTipsVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ToolTipsVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ToolTipsVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Boolean forwarded both ways, separate from ToolTipsVisible in the wrapper.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(196)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShortcutKeysInToolTipsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ShortcutKeysInToolTipsVisible), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool shortcutKeysInToolTipsVisible = pIEditorView.ShortcutKeysInToolTipsVisible;
                GC.KeepAlive(this);
                return shortcutKeysInToolTipsVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ShortcutKeysInToolTipsVisible), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ShortcutKeysInToolTipsVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Goes through ICmnVisualUIHelper with ref arguments, so the values passed in are visible
        /// to the control. Note the order here is Enabled then Checked; the TECCOMMAND overload
        /// below takes them in the reverse order.
        /// </summary>
        public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
        {
            ICmnVisualUIHelper pICmnVisualUIHelper = (ICmnVisualUIHelper)base.GetOcx();
            if (pICmnVisualUIHelper == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetCommandState), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pICmnVisualUIHelper.GetCommandState(CommandID, ref Enabled, ref Checked);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// TECCOMMAND overload: the order is Checked then Enabled, the reverse of the int overload,
        /// and both are passed as out, so their incoming values are ignored. Swapping the arguments
        /// compiles without error and returns the flags in the wrong variables.
        /// </summary>
        public void GetCommandState(TECCOMMAND Command, ref bool Checked, ref bool Enabled)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetCommandState), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.GetCommandState(Command, out Checked, out Enabled);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Int command id sent through ICmnVisualUIHelper. The TECCOMMAND overload below uses
        /// IEditorView, a different entry point on the control.
        /// </summary>
        public virtual void ExecuteCommand(int CommandID)
        {
            ICmnVisualUIHelper pICmnVisualUIHelper = (ICmnVisualUIHelper)base.GetOcx();
            if (pICmnVisualUIHelper == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ExecuteCommand), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pICmnVisualUIHelper.ExecuteCommand(CommandID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Enum overload that forwards through IEditorView. No mapping between TECCOMMAND and the
        /// int ids is done in the wrapper.
        /// </summary>
        public void ExecuteCommand(TECCOMMAND Command)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ExecuteCommand), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.ExecuteCommand(Command);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Read-only, with no setter. The value comes from the control on each read, so it can
        /// change between reads.
        /// </summary>
        [Browsable(false)]
        [DispId(199)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SpeechAvailable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(SpeechAvailable), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool speechAvailable = pIEditorView.SpeechAvailable;
                GC.KeepAlive(this);
                return speechAvailable;
            }
        }

        /// <summary>
        /// PageIndex is passed unchecked, and the call does not test SpeechAvailable first.
        /// </summary>
        public void SpeakText(int PageIndex)
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(SpeakText), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.SpeakText(PageIndex);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards with no arguments, whether or not speech is running.
        /// </summary>
        public void StopSpeaking()
        {
            IEditorView pIEditorView = (IEditorView)base.GetOcx();
            if (pIEditorView == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(StopSpeaking), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIEditorView.StopSpeaking();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Boolean forwarded live, with the usual Hidden and Bindable attributes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(202)]
        public bool EnableRedactDocumentDialog
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableRedactDocumentDialog), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool enableRedactDocumentDialog = pIEditorView.EnableRedactDocumentDialog;
                GC.KeepAlive(this);
                return enableRedactDocumentDialog;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableRedactDocumentDialog), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.EnableRedactDocumentDialog = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Boolean pass-through. The value is held by the control, not the wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(203)]
        public bool EnableProofReadDoneDialog
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableProofReadDoneDialog), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool enableProofReadDoneDialog = pIEditorView.EnableProofReadDoneDialog;
                GC.KeepAlive(this);
                return enableProofReadDoneDialog;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(EnableProofReadDoneDialog), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.EnableProofReadDoneDialog = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Carries no Bindable attribute, unlike most properties. The int is not clamped to
        /// 0..MaxScrollX here, so the control handles out-of-range values.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(209)]
        public int ScrollX
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ScrollX), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int scrollX = pIEditorView.ScrollX;
                GC.KeepAlive(this);
                return scrollX;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ScrollX), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ScrollX = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Same as ScrollX for the vertical axis, with no clamping against MaxScrollY.
        /// </summary>
        [DispId(210)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ScrollY
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ScrollY), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int scrollY = pIEditorView.ScrollY;
                GC.KeepAlive(this);
                return scrollY;
            }
            set
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(ScrollY), AxHost.ActiveXInvokeKind.PropertySet);
                }
                pIEditorView.ScrollY = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Read-only limit reported by the control and re-read on every access, so it follows
        /// changes in content or size.
        /// </summary>
        [DispId(211)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public int MaxScrollX
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(MaxScrollX), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int maxScrollX = pIEditorView.MaxScrollX;
                GC.KeepAlive(this);
                return maxScrollX;
            }
        }

        /// <summary>
        /// Read-only vertical counterpart of MaxScrollX.
        /// </summary>
        [DispId(212)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaxScrollY
        {
            get
            {
                IEditorView pIEditorView = (IEditorView)base.GetOcx();
                if (pIEditorView == null)
                {
                    throw new AxHost.InvalidActiveXStateException(nameof(MaxScrollY), AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int maxScrollY = pIEditorView.MaxScrollY;
                GC.KeepAlive(this);
                return maxScrollY;
            }
        }

        /// <summary>
        /// Adding stores the handler, then Advise connects the editor-event sink on the first
        /// subscription and counts every add. For example, adding to OnSelChange and then to
        /// OnPopupRect connects once and leaves the shared count at 2.
        /// </summary>
        public event SelChangeHandler OnSelChange
        {
            add
            {
                pSelChangeHandler += value;
                Advise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount, pIEditorViewEventsClass);
            }
            remove
            {
                // Each remove that takes a handler out lowers the shared count by one. The connection
                // closes when the last counted subscription across all five editor events is removed.
                SelChangeHandler previous = pSelChangeHandler;
                pSelChangeHandler -= value;
                if (!object.ReferenceEquals(previous, pSelChangeHandler))
                    Unadvise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount);
            }
        }

        /// <summary>
        /// Shares its cookie and count with the other four editor events, so a handler here keeps
        /// the single connection open for all of them.
        /// </summary>
        public event CharacterPropertiesHandler OnCharacterProperties
        {
            add
            {
                pCharacterPropertiesHandler += value;
                Advise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount, pIEditorViewEventsClass);
            }
            remove
            {
                CharacterPropertiesHandler previous = pCharacterPropertiesHandler;
                pCharacterPropertiesHandler -= value;
                // Comparing references shows whether -= removed anything. Removing a handler that
                // was never added leaves the delegate unchanged, and then the count must not be
                // lowered.
                if (!object.ReferenceEquals(previous, pCharacterPropertiesHandler))
                    Unadvise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount);
            }
        }

        /// <summary>
        /// Adding the same handler twice stores it twice and counts twice. Each remove takes out
        /// one copy and lowers the count once, so the connection closes only after both copies are
        /// gone.
        /// </summary>
        public event PopupRectHandler OnPopupRect
        {
            add
            {
                pPopupRectHandler += value;
                Advise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount, pIEditorViewEventsClass);
            }
            remove
            {
                PopupRectHandler previous = pPopupRectHandler;
                pPopupRectHandler -= value;
                if (!object.ReferenceEquals(previous, pPopupRectHandler))
                    Unadvise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount);
            }
        }

        /// <summary>
        /// Same add and remove bookkeeping as the other editor events. The order of adds across
        /// events does not matter, because all of them share one counter.
        /// </summary>
        public event TrainingDataChangeHandler OnTrainingDataChange
        {
            add
            {
                pTrainingDataChangeHandler += value;
                Advise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount, pIEditorViewEventsClass);
            }
            remove
            {
                TrainingDataChangeHandler previous = pTrainingDataChangeHandler;
                pTrainingDataChangeHandler -= value;
                if (!object.ReferenceEquals(previous, pTrainingDataChangeHandler))
                    Unadvise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount);
            }
        }

        /// <summary>
        /// Counted with the others. If the count is 1 when this handler is removed, Unadvise closes
        /// the connection for all five editor events.
        /// </summary>
        public event UserDictRequiredHandler OnUserDictRequired
        {
            add
            {
                pUserDictRequiredHandler += value;
                Advise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount, pIEditorViewEventsClass);
            }
            remove
            {
                UserDictRequiredHandler previous = pUserDictRequiredHandler;
                pUserDictRequiredHandler -= value;
                if (!object.ReferenceEquals(previous, pUserDictRequiredHandler))
                    Unadvise(typeof(IEditorViewEvents), ref iCookieIEditorViewEvents, ref iCookieIEditorViewEventsRefCount);
            }
        }

        #endregion

        #region 2017/08/17 strict nested interaction to IPROEngin
        /// <summary>
        /// Separate from Attach. It goes through the ICmnVisual interface with
        /// ICmnVisualConvertInParameter, so the two attach calls reach different entry points of
        /// the control.
        /// </summary>
        public virtual void Int_Attach(object IproObject)
        {
            ICmnVisual pICmnVisual = (ICmnVisual)base.GetOcx();
            if (pICmnVisual == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Int_Attach), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pICmnVisual.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Counterpart of Int_Attach through ICmnVisual. It leaves event connections untouched.
        /// </summary>
        public virtual void Int_Detach()
        {
            ICmnVisual pICmnVisual = (ICmnVisual)base.GetOcx();
            if (pICmnVisual == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(Int_Detach), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pICmnVisual.Int_Detach();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the IntPtr the control gives for the command id. The wrapper keeps no copy of it
        /// and does not free it.
        /// </summary>
        public virtual IntPtr GetMenu(int CommandID)
        {
            ICmnVisualUIHelper pICmnVisualUIHelper = (ICmnVisualUIHelper)base.GetOcx();
            if (pICmnVisualUIHelper == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetMenu), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            IntPtr result = pICmnVisualUIHelper.GetMenu(CommandID);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// String from the control for the command id, returned as is, including null.
        /// </summary>
        public virtual string GetMenuString(int CommandID)
        {
            ICmnVisualUIHelper pICmnVisualUIHelper = (ICmnVisualUIHelper)base.GetOcx();
            if (pICmnVisualUIHelper == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetMenuString), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string menuString = pICmnVisualUIHelper.GetMenuString(CommandID);
            GC.KeepAlive(this);
            return menuString;
        }

        /// <summary>
        /// Same pass-through as GetMenuString, through the same ICmnVisualUIHelper cast.
        /// </summary>
        public virtual string GetMessageString(int CommandID)
        {
            ICmnVisualUIHelper pICmnVisualUIHelper = (ICmnVisualUIHelper)base.GetOcx();
            if (pICmnVisualUIHelper == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(GetMessageString), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string messageString = pICmnVisualUIHelper.GetMessageString(CommandID);
            GC.KeepAlive(this);
            return messageString;
        }

        /// <summary>
        /// Language id forwarded unchanged, with no check against any list in the wrapper.
        /// </summary>
        public virtual void SetUILang(int lID)
        {
            ICmnVisualUIHelper pICmnVisualUIHelper = (ICmnVisualUIHelper)base.GetOcx();
            if (pICmnVisualUIHelper == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(SetUILang), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pICmnVisualUIHelper.SetUILang(lID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Both ids go to the control as given. Nothing is recorded in the wrapper.
        /// </summary>
        public virtual void SetCommandHelpID(int CommandID, int HelpID)
        {
            ICmnVisualUIHelper pICmnVisualUIHelper = (ICmnVisualUIHelper)base.GetOcx();
            if (pICmnVisualUIHelper == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(SetCommandHelpID), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pICmnVisualUIHelper.SetCommandHelpID(CommandID, HelpID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Single help id forwarded unchanged through ICmnVisualUIHelper.
        /// </summary>
        public virtual void SetHelpID(int HelpID)
        {
            ICmnVisualUIHelper pICmnVisualUIHelper = (ICmnVisualUIHelper)base.GetOcx();
            if (pICmnVisualUIHelper == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(SetHelpID), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pICmnVisualUIHelper.SetHelpID(HelpID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards the notification through IResourceUser with the resource object as given; no
        /// converter is applied here, unlike Attach.
        /// </summary>
        public virtual void ResourceAdded(RESOURCE_TYPE Type, object Resource)
        {
            IResourceUser pIResourceUser = (IResourceUser)base.GetOcx();
            if (pIResourceUser == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ResourceAdded), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIResourceUser.ResourceAdded(Type, Resource);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same IResourceUser pass-through as ResourceAdded.
        /// </summary>
        public virtual void ResourceChanged(RESOURCE_TYPE Type, object Resource)
        {
            IResourceUser pIResourceUser = (IResourceUser)base.GetOcx();
            if (pIResourceUser == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ResourceChanged), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIResourceUser.ResourceChanged(Type, Resource);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards the deletion notice. The wrapper holds no resource list to update.
        /// </summary>
        public virtual void ResourceDeleted(RESOURCE_TYPE Type, object Resource)
        {
            IResourceUser pIResourceUser = (IResourceUser)base.GetOcx();
            if (pIResourceUser == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ResourceDeleted), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIResourceUser.ResourceDeleted(Type, Resource);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Carries only the type, with no resource object. It is forwarded unchanged.
        /// </summary>
        public virtual void ResourceInvalidated(RESOURCE_TYPE Type)
        {
            IResourceUser pIResourceUser = (IResourceUser)base.GetOcx();
            if (pIResourceUser == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ResourceInvalidated), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIResourceUser.ResourceInvalidated(Type);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same forwarding shape as the other resource notifications.
        /// </summary>
        public virtual void ResourceSelectionChanged(RESOURCE_TYPE Type, object Resource)
        {
            IResourceUser pIResourceUser = (IResourceUser)base.GetOcx();
            if (pIResourceUser == null)
            {
                throw new AxHost.InvalidActiveXStateException(nameof(ResourceSelectionChanged), AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pIResourceUser.ResourceSelectionChanged(Type, Resource);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Virtual event backed by the callback cookie and count. Subscribing here connects the
        /// UI-helper sink, independently of any editor-event subscriptions.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString
        {
            add
            {
                pSetMessageStringHandler += value;
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
            }
            remove
            {
                ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = pSetMessageStringHandler;
                pSetMessageStringHandler -= value;
                if (!object.ReferenceEquals(previous, pSetMessageStringHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }

        /// <summary>
        /// Counted with the other four callback events. The first add opens the callback
        /// connection, and later adds only raise the count.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp
        {
            add
            {
                pSetHelpHandler += value;
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
            }
            remove
            {
                ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = pSetHelpHandler;
                pSetHelpHandler -= value;
                if (!object.ReferenceEquals(previous, pSetHelpHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }

        /// <summary>
        /// Same add and remove bookkeeping. A remove that matches no stored handler leaves the
        /// callback count as it was.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip
        {
            add
            {
                pSetToolTipHandler += value;
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
            }
            remove
            {
                ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = pSetToolTipHandler;
                pSetToolTipHandler -= value;
                if (!object.ReferenceEquals(previous, pSetToolTipHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }

        /// <summary>
        /// Shares the callback count, so removing the last of these five handlers closes the
        /// connection for all of them.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal
        {
            add
            {
                pEnterModalHandler += value;
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
            }
            remove
            {
                ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = pEnterModalHandler;
                pEnterModalHandler -= value;
                if (!object.ReferenceEquals(previous, pEnterModalHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }

        /// <summary>
        /// Bookkeeping identical to the other callback events.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal
        {
            add
            {
                pLeaveModalHandler += value;
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
            }
            remove
            {
                ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = pLeaveModalHandler;
                pLeaveModalHandler -= value;
                if (!object.ReferenceEquals(previous, pLeaveModalHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        #endregion

        #region COM GLUE CODE
        /// <summary>
        /// Sink the control calls for editor events. Each Fire method takes a snapshot of the
        /// parent's invocation list, so handlers added or removed while firing do not affect the
        /// current round.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IEditorViewEventsClass : CEventClass, IEditorViewEvents
        {
            /// <summary>
            /// Back reference set once in the constructor. The Fire methods read the parent's
            /// handler fields through it at call time, so later subscriptions are seen.
            /// </summary>
            public EditorView pParent;

            public IEditorViewEventsClass(EditorView pparent)
            {
                this.pParent = pparent;
            }

            /// <summary>
            /// Calls each handler in subscription order. An exception from one handler is caught
            /// and dropped, so later handlers still run and nothing propagates back into the
            /// control's call.
            /// </summary>
            public virtual void FireSelChange()
            {
                if (pParent.pSelChangeHandler != null)
                {
                    Delegate[] invocationList = pParent.pSelChangeHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((SelChangeHandler)delegate2)();
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Passes the same Char object to every handler. A handler that throws does not stop
            /// the ones after it.
            /// </summary>
            public virtual void FireCharacterProperties(object Char)
            {
                if (pParent.pCharacterPropertiesHandler != null)
                {
                    Delegate[] invocationList = pParent.pCharacterPropertiesHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((CharacterPropertiesHandler)delegate2)(Char);
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same snapshot-and-catch loop as FireSelChange, with no arguments.
            /// </summary>
            public virtual void FirePopupRect()
            {
                if (pParent.pPopupRectHandler != null)
                {
                    Delegate[] invocationList = pParent.pPopupRectHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((PopupRectHandler)delegate2)();
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Snapshot loop. A null field means no handlers, and the method returns after
            /// KeepAlive.
            /// </summary>
            public virtual void FireTrainingDataChange()
            {
                if (pParent.pTrainingDataChangeHandler != null)
                {
                    Delegate[] invocationList = pParent.pTrainingDataChangeHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((TrainingDataChangeHandler)delegate2)();
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same loop. Exceptions from handlers are swallowed one by one.
            /// </summary>
            public virtual void FireUserDictRequired()
            {
                if (pParent.pUserDictRequiredHandler != null)
                {
                    Delegate[] invocationList = pParent.pUserDictRequiredHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((UserDictRequiredHandler)delegate2)();
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Holds the wrapper's monitor so concurrent subscribers cannot both connect. On the first
        /// subscription, while the cookie is zero, it finds the connection point by the event
        /// interface's GUID, advises the sink, releases the connection point, and counts the
        /// subscription only if a nonzero cookie came back. Later calls just add one. For example,
        /// with the cookie at 0 and the count at 0, a successful advise leaves cookie c and count
        /// 1; the next call leaves count 2.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            Monitor.Enter(this);
            try
            {
                if (iCookie == 0)
                {
                    IConnectionPoint connectionPoint = null;
                    IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)GetOcx();
                    Guid gUID = type.GUID;
                    // The connection point is looked up by the GUID of the event interface type
                    // passed in, so each sink type gets its own point.
                    connectionPointContainer.FindConnectionPoint(ref gUID, out connectionPoint);
                    connectionPoint.Advise(pEvents, out iCookie);
                    // Only the cookie is kept. The connection point is looked up again in
                    // Unadvise, so this reference can be released straight away.
                    Marshal.ReleaseComObject(connectionPoint);
                    if (iCookie != 0)
                    {
                        iRefCount = iRefCount + 1;
                    }
                }
                else
                {
                    iRefCount = iRefCount + 1;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Under the same monitor, disconnects only when a connection exists and this is the last
        /// counted subscription, then zeroes the cookie. For example, with count 2 a call leaves
        /// count 1 and the connection open; the next call unadvises and leaves cookie 0 and count
        /// 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                if (iCookie != 0 && iRefCount == 1)
                {
                    IConnectionPoint connectionPoint = null;
                    IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)GetOcx();
                    Guid gUID = type.GUID;
                    connectionPointContainer.FindConnectionPoint(ref gUID, out connectionPoint);
                    connectionPoint.Unadvise(iCookie);
                    Marshal.ReleaseComObject(connectionPoint);
                    iCookie = 0;
                }
                // Lowered on every call, including calls made while the cookie is already zero.
                iRefCount = iRefCount - 1;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates the control while a CActivationContext is alive. The using block disposes it
        /// once base creation returns or throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override object CreateInstanceCore(Guid clsid)
        {
            using (CActivationContext cActivationContext = new CActivationContext())
            {
                GC.KeepAlive(this);
                object obj = base.CreateInstanceCore(clsid);
                return obj;
            }
        }

        /// <summary>
        /// Message numbers 44 and 78, the same pair the other wrappers write in hex as 0x002c and
        /// 0x004e, go straight to DefWndProc and skip AxHost's own handling. Every other message
        /// takes the normal AxHost path.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 44:
                case 78:
                    DefWndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// Sink for UI-helper callbacks, built like the editor-event sink: snapshot the invocation
        /// list, call each handler, and drop any exception.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
        {
            public EditorView pParent;

            public ICmnVisualUIHelperCallbackClass(EditorView pparent)
            {
                pParent = pparent;
            }

            /// <summary>
            /// Every handler receives the same MessageString. A throwing handler does not stop the
            /// rest.
            /// </summary>
            public virtual void FireSetMessageString(string MessageString)
            {
                if (pParent.pSetMessageStringHandler != null)
                {
                    Delegate[] invocationList = pParent.pSetMessageStringHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i = checked(i + 1))
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)delegate2)(MessageString);
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Passes the integer ID unchanged to each handler in order.
            /// </summary>
            public virtual void FireSetHelp(int ID)
            {
                if (pParent.pSetHelpHandler != null)
                {
                    Delegate[] invocationList = pParent.pSetHelpHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i = checked(i + 1))
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)delegate2)(ID);
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// ToolTip is a ref shared by all handlers. Each sees the text left by the one before,
            /// and the final value returns to the control. A handler that throws keeps whatever it
            /// had already written.
            /// </summary>
            public virtual void FireSetToolTip(int ID, ref string ToolTip)
            {
                if (pParent.pSetToolTipHandler != null)
                {
                    Delegate[] invocationList = pParent.pSetToolTipHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i = checked(i + 1))
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;

                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)delegate2)(ID, ref ToolTip);
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Cancel is chained the same way. The value after the last handler goes back to the
            /// control, so a later handler can undo an earlier handler's cancel.
            /// </summary>
            public virtual void FireEnterModal(ref bool Cancel)
            {
                if (pParent.pEnterModalHandler != null)
                {
                    Delegate[] invocationList = pParent.pEnterModalHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i = checked(i + 1))
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)delegate2)(ref Cancel);
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Argument-free loop like FirePopupRect, reading the callback handler field.
            /// </summary>
            public virtual void FireLeaveModal()
            {
                if (pParent.pLeaveModalHandler != null)
                {
                    Delegate[] invocationList = pParent.pLeaveModalHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i = checked(i + 1))
                    {
                        Delegate delegate2 = invocationList[i];
                        if (delegate2 == null)
                            continue;
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)delegate2)();
                        }
                        catch
                        {
                        }
                    }
                }
                GC.KeepAlive(this);
            }
        }
        #endregion
    }
}
