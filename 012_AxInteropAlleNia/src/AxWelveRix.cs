/*
 * Wraps an ActiveX control as a Windows Forms control: AxWelveRix, an AxHost subclass, exposes the
 * control's properties, methods and events. Every property accessor and method checks the private
 * ocx reference. While ocx is null it throws AxHost.InvalidActiveXStateException; otherwise it
 * passes its arguments to ocx and returns the result unchanged. On Windows, AttachInterfaces fills
 * ocx from GetOcx, and CreateSink connects an AxWelveRixEventMulticaster to the control's
 * _DWelveRixEvents interface through a ConnectionPointCookie. On other platforms the constructor
 * installs a WelveRixStandIn, and CreateHandle and ProcessMnemonic step aside for it. Each event
 * keeps its handlers in a private delegate field, which a matching internal RaiseOn method
 * invokes.
 */
namespace AxInterop.AlleNia
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;

    /// <summary>
    /// Represents the AxHost wrapper class for the ActiveX control. 
    /// </summary>
    [DefaultEvent("NewAnnotation")]
    [DesignTimeVisible(true)]
    [AxHost.Clsid("{ed46b5a3-97d8-485e-bcbf-d93472c550f0}")]
    public class AxWelveRix : AxHost
    {
        /// <summary>
        /// The interface that every property and method forwards to. It stays null until
        /// AttachInterfaces casts the object returned by GetOcx, or until the constructor assigns a
        /// WelveRixStandIn on a platform other than Win32NT. While it is null, every forwarding
        /// member throws InvalidActiveXStateException instead of calling through. If the cast in
        /// AttachInterfaces throws, the field keeps whatever it held before.
        /// </summary>
        private Interop.AlleNia._DWelveRix ocx = null;

        /// <summary>
        /// Event listener that receives this control in its constructor. CreateSink creates one and
        /// connects it through cookie. Off Windows, the constructor creates one and hands it to the
        /// WelveRixStandIn as its sink.
        /// </summary>
        private AxWelveRixEventMulticaster eventMulticaster;

        /// <summary>
        /// Connection between the control's _DWelveRixEvents connection point and eventMulticaster.
        /// Only CreateSink sets it and only DetachSink uses it. It remains null if the
        /// ConnectionPointCookie constructor in CreateSink throws.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// Handlers of the public MouseDownEvent event, held as one multicast delegate; null means
        /// nobody is subscribed. Every backing field here is named after its event with Event
        /// appended, so MouseDownEvent yields MouseDownEventEvent. RaiseOnMouseDownEvent reads this
        /// field.
        /// </summary>
        private _DWelveRixEvents_MouseDownEventHandler MouseDownEventEvent = null;


        /// <summary>
        /// Handlers of MouseUpEvent. It starts null and becomes non-null once a handler is added;
        /// RaiseOnMouseUpEvent invokes it.
        /// </summary>
        private _DWelveRixEvents_MouseUpEventHandler MouseUpEventEvent = null;


        /// <summary>
        /// Handlers of NewAnnotation, the event named by the DefaultEvent attribute on the class. A
        /// designer double-click on the control therefore wires a handler into this field.
        /// </summary>
        private _DWelveRixEvents_NewAnnotationEventHandler NewAnnotationEvent = null;

        /// <summary>
        /// Handlers of SelectAnnotation; RaiseOnSelectAnnotation invokes them.
        /// </summary>
        private _DWelveRixEvents_SelectAnnotationEventHandler SelectAnnotationEvent = null;

        /// <summary>
        /// Handlers of AnnotationChanged; RaiseOnAnnotationChanged invokes them.
        /// </summary>
        private _DWelveRixEvents_AnnotationChangedEventHandler AnnotationChangedEvent = null;

        /// <summary>
        /// Handlers of DeleteAnnotationRequest. Only RaiseOnDeleteAnnotationRequest invokes them;
        /// DeleteAnnotation does not.
        /// </summary>
        private _DWelveRixEvents_DeleteAnnotationRequestEventHandler DeleteAnnotationRequestEvent = null;

        /// <summary>
        /// Handlers of AnnotationColorRequest; RaiseOnAnnotationColorRequest invokes them.
        /// </summary>
        private _DWelveRixEvents_AnnotationColorRequestEventHandler AnnotationColorRequestEvent = null;

        /// <summary>
        /// Handlers of the OpenAnnotationEvent event. The event name already ends in Event, so the
        /// appended suffix doubles it.
        /// </summary>
        private _DWelveRixEvents_OpenAnnotationEventHandler OpenAnnotationEventEvent = null;

        /// <summary>
        /// Handlers of ContextSelection; RaiseOnContextSelection invokes them.
        /// </summary>
        private _DWelveRixEvents_ContextSelectionEventHandler ContextSelectionEvent = null;

        /// <summary>
        /// Handlers of PageScroll; RaiseOnPageScroll invokes them.
        /// </summary>
        private _DWelveRixEvents_PageScrollEventHandler PageScrollEvent = null;

        /// <summary>
        /// Handlers of ToolModeRequest. Setting the ToolMode property does not touch this field.
        /// </summary>
        private _DWelveRixEvents_ToolModeRequestEventHandler ToolModeRequestEvent = null;

        /// <summary>
        /// Handlers of ZoomPercentChanged. Neither ZoomIn, ZoomOut nor the ZoomPercent setter
        /// invokes it directly.
        /// </summary>
        private _DWelveRixEvents_ZoomPercentChangedEventHandler ZoomPercentChangedEvent = null;

        /// <summary>
        /// Handlers of OffsetsChanged. Setting XOffset or YOffset does not invoke it from this
        /// class.
        /// </summary>
        private _DWelveRixEvents_OffsetsChangedEventHandler OffsetsChangedEvent = null;

        /// <summary>
        /// Handlers of RotationChanged; RaiseOnRotationChanged invokes them.
        /// </summary>
        private _DWelveRixEvents_RotationChangedEventHandler RotationChangedEvent = null;

        /// <summary>
        /// Handlers of ControlError; RaiseOnControlError invokes them.
        /// </summary>
        private _DWelveRixEvents_ControlErrorEventHandler ControlErrorEvent = null;

        /// <summary>
        /// Handlers of TextRequest; RaiseOnTextRequest invokes them.
        /// </summary>
        private _DWelveRixEvents_TextRequestEventHandler TextRequestEvent = null;

        /// <summary>
        /// Handlers of ImageRequest; RaiseOnImageRequest invokes them.
        /// </summary>
        private _DWelveRixEvents_ImageRequestEventHandler ImageRequestEvent = null;

        /// <summary>
        /// Passes to AxHost the class id that the Clsid attribute also carries, so both name the
        /// same ActiveX class. On Windows this constructor does not assign ocx; that happens later
        /// in AttachInterfaces. Until then every member throws.
        /// </summary>
        public AxWelveRix()
            : base("ed46b5a3-97d8-485e-bcbf-d93472c550f0")
        {
            // Registers AboutBox with AxHost's about-box support. AboutBox itself checks ocx, so a
            // request made before attachment throws InvalidActiveXStateException rather than
            // showing anything.
            SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(AboutBox));
            // Off Windows AxHost cannot create the ActiveX control: its managed stand-in takes its
            // place, with the event listener as its sink.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // Creates the listener and stores it in eventMulticaster within the same
                // expression, so the WelveRixStandIn receives a sink at construction.
                // PlatformID.Win32NT covers the NT-based Windows family; any other value, such as
                // Unix or MacOSX, takes this branch.
                ocx = new Interop.AlleNia.WelveRixStandIn(eventMulticaster = new AxWelveRixEventMulticaster(this));
            }
        }

        /// <summary>
        /// DispId(1) records the dispatch id of this property in the control's interface. Hidden
        /// keeps the designer from writing the value into generated code, where reading it at
        /// design time would throw while ocx is null.
        /// </summary>
        [DispId(1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string FileName
        {
            // Reads from ocx on every call with nothing cached here, so the value always reflects
            // the control's current state.
            get
            {
                if (ocx == null)
                {
                    // PropertyGet tells the exception which kind of access failed, so its message
                    // separates a failed read from a failed write of the same property.
                    throw new AxHost.InvalidActiveXStateException("FileName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.FileName;
            }

            // The string goes to ocx without any check; a null value is passed along like any
            // other.
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FileName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.FileName = value;
            }
        }
        /// <summary>
        /// Both accessors forward, so this width can be written through the wrapper as well as
        /// read. The int reaches ocx as given, with no range check.
        /// </summary>
        [DispId(2)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int ActualWidth
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ActualWidth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ActualWidth;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ActualWidth", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ActualWidth = value;
            }
        }
        /// <summary>
        /// Same pattern as ActualWidth under DispId 3; the height is forwarded without bounds
        /// checks in either direction.
        /// </summary>
        [DispId(3)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int ActualHeight
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ActualHeight", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ActualHeight;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ActualHeight", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ActualHeight = value;
            }
        }
        /// <summary>
        /// The name keeps the control's own lower-case spelling. Zero or negative values pass
        /// through unchanged, since only ocx being null is checked.
        /// </summary>
        [DispId(4)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int dpiX
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("dpiX", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.dpiX;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("dpiX", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.dpiX = value;
            }
        }
        /// <summary>
        /// Matches dpiX for the vertical axis. The two are independent properties, so changing both
        /// takes two separate calls to ocx.
        /// </summary>
        [DispId(5)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int dpiY
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("dpiY", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.dpiY;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("dpiY", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.dpiY = value;
            }
        }
        /// <summary>
        /// A bool forwarded in both directions. The getter reports what ocx holds at that moment,
        /// not a copy kept in this class.
        /// </summary>
        [DispId(6)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ReadOnly
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ReadOnly", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ReadOnly;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ReadOnly", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ReadOnly = value;
            }
        }
        /// <summary>
        /// ToolMode is a short, so only -32768 to 32767 can be set. In C#, a constant such as 5
        /// converts implicitly, but an int variable needs an explicit (short) cast. Setting it
        /// raises no ToolModeRequest from this class.
        /// </summary>
        [DispId(7)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short ToolMode
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ToolMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ToolMode;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ToolMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ToolMode = value;
            }
        }
        /// <summary>
        /// Forwarded exactly like the other int properties; the wrapper adds nothing beyond the
        /// null check.
        /// </summary>
        [DispId(8)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int Brightness_NotImpl
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Brightness_NotImpl", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Brightness_NotImpl;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Brightness_NotImpl", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Brightness_NotImpl = value;
            }
        }
        /// <summary>
        /// The whole int goes across in one call. Setting or testing individual bits is left to the
        /// caller, who reads the value, changes it and writes it back.
        /// </summary>
        [DispId(9)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int DisplayFlags
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DisplayFlags", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DisplayFlags;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DisplayFlags", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.DisplayFlags = value;
            }
        }
        /// <summary>
        /// A short, like ToolMode. The setter raises no RotationChanged event itself; that event
        /// can only arrive through RaiseOnRotationChanged.
        /// </summary>
        [DispId(10)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short Rotation
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Rotation", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Rotation;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Rotation", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Rotation = value;
            }
        }
        /// <summary>
        /// A string forwarded both ways. Note that AxHost's own Text property is separate from this
        /// one and is not routed here.
        /// </summary>
        [DispId(11)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Caption
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Caption;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Caption = value;
            }
        }
        /// <summary>
        /// A bool passed straight through; nothing in this class changes its own layout when the
        /// value changes.
        /// </summary>
        [DispId(12)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HasScrollBars
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HasScrollBars", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.HasScrollBars;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HasScrollBars", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.HasScrollBars = value;
            }
        }
        /// <summary>
        /// XOffset and YOffset are separate properties. Moving both takes two forwarded calls, and
        /// any OffsetsChanged notification comes only through the sink.
        /// </summary>
        [DispId(13)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int XOffset
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("XOffset", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.XOffset;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("XOffset", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.XOffset = value;
            }
        }
        /// <summary>
        /// The vertical counterpart of XOffset, under DispId 14, with the same checks.
        /// </summary>
        [DispId(14)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int YOffset
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("YOffset", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.YOffset;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("YOffset", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.YOffset = value;
            }
        }
        /// <summary>
        /// A short, so a value such as 150 passes unchanged, while anything above 32767 cannot be
        /// expressed in this type.
        /// </summary>
        [DispId(15)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short ZoomPercent
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ZoomPercent", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ZoomPercent;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ZoomPercent", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ZoomPercent = value;
            }
        }
        /// <summary>
        /// Also a short, read and written independently of ZoomPercent; this class keeps no link
        /// between the two.
        /// </summary>
        [DispId(16)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short ZoomFit
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ZoomFit", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ZoomFit;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ZoomFit", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ZoomFit = value;
            }
        }
        /// <summary>
        /// An int forwarded both ways; the wrapper does not check it against AnnCount.
        /// </summary>
        [DispId(17)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int AnnSelected
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AnnSelected", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.AnnSelected;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AnnSelected", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.AnnSelected = value;
            }
        }
        /// <summary>
        /// Has a setter as well as a getter, and both forward. The wrapper keeps no count of its
        /// own, so the value always comes from ocx.
        /// </summary>
        [DispId(18)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int AnnCount
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AnnCount", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.AnnCount;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AnnCount", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.AnnCount = value;
            }
        }
        /// <summary>
        /// A bool forwarded both ways, under DispId 19.
        /// </summary>
        [DispId(19)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool SeeThruRedactions
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SeeThruRedactions", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.SeeThruRedactions;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SeeThruRedactions", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.SeeThruRedactions = value;
            }
        }
        /// <summary>
        /// An int forwarded unchanged, whether counting starts at 0 or 1 is not decided here.
        /// </summary>
        [DispId(20)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int TiffPageNum
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TiffPageNum", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.TiffPageNum;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TiffPageNum", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.TiffPageNum = value;
            }
        }
        /// <summary>
        /// Forwarded like the other int properties, under DispId 21, the highest id used in this
        /// class.
        /// </summary>
        [DispId(21)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int Prop2NotImpl
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Prop2NotImpl", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Prop2NotImpl;
            }

            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Prop2NotImpl", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Prop2NotImpl = value;
            }
        }



        /// <summary>
        /// Add and remove rebuild the delegate stored in MouseDownEventEvent. Delegate.Combine on a
        /// null field returns the new handler itself, and Delegate.Remove of the only handler
        /// returns null. Adding the same handler twice stores it twice, so it runs twice per event
        /// until it is removed twice.
        /// </summary>
        public event _DWelveRixEvents_MouseDownEventHandler MouseDownEvent
        {
            add
            {
                MouseDownEventEvent = (_DWelveRixEvents_MouseDownEventHandler)System.Delegate.Combine(MouseDownEventEvent, value);
            }

            remove
            {
                // Removing a handler that was never added returns the field unchanged. When a
                // handler appears twice, Delegate.Remove drops only its last occurrence.
                MouseDownEventEvent = (_DWelveRixEvents_MouseDownEventHandler)System.Delegate.Remove(MouseDownEventEvent, value);
            }
        }

        /// <summary>
        /// Same add/remove pattern over MouseUpEventEvent; passing a null value to either accessor
        /// leaves the field as it was.
        /// </summary>
        public event _DWelveRixEvents_MouseUpEventHandler MouseUpEvent
        {
            add
            {
                MouseUpEventEvent = (_DWelveRixEvents_MouseUpEventHandler)System.Delegate.Combine(MouseUpEventEvent, value);
            }

            remove
            {
                MouseUpEventEvent = (_DWelveRixEvents_MouseUpEventHandler)System.Delegate.Remove(MouseUpEventEvent, value);
            }
        }

        /// <summary>
        /// The default event of the class. Handlers added here run, in the order they were added,
        /// each time RaiseOnNewAnnotation is called.
        /// </summary>
        public event _DWelveRixEvents_NewAnnotationEventHandler NewAnnotation
        {
            add
            {
                NewAnnotationEvent = (_DWelveRixEvents_NewAnnotationEventHandler)System.Delegate.Combine(NewAnnotationEvent, value);
            }

            remove
            {
                NewAnnotationEvent = (_DWelveRixEvents_NewAnnotationEventHandler)System.Delegate.Remove(NewAnnotationEvent, value);
            }
        }

        /// <summary>
        /// Combine/Remove over SelectAnnotationEvent; the field is replaced with a new delegate,
        /// never modified in place.
        /// </summary>
        public event _DWelveRixEvents_SelectAnnotationEventHandler SelectAnnotation
        {
            add
            {
                SelectAnnotationEvent = (_DWelveRixEvents_SelectAnnotationEventHandler)System.Delegate.Combine(SelectAnnotationEvent, value);
            }

            remove
            {
                SelectAnnotationEvent = (_DWelveRixEvents_SelectAnnotationEventHandler)System.Delegate.Remove(SelectAnnotationEvent, value);
            }
        }

        /// <summary>
        /// Handlers added here are invoked by RaiseOnAnnotationChanged with the sender and event
        /// object it receives.
        /// </summary>
        public event _DWelveRixEvents_AnnotationChangedEventHandler AnnotationChanged
        {
            add
            {
                AnnotationChangedEvent = (_DWelveRixEvents_AnnotationChangedEventHandler)System.Delegate.Combine(AnnotationChangedEvent, value);
            }

            remove
            {
                AnnotationChangedEvent = (_DWelveRixEvents_AnnotationChangedEventHandler)System.Delegate.Remove(AnnotationChangedEvent, value);
            }
        }

        /// <summary>
        /// Subscribing here does not stop DeleteAnnotation from working; that method forwards to
        /// ocx without consulting these handlers.
        /// </summary>
        public event _DWelveRixEvents_DeleteAnnotationRequestEventHandler DeleteAnnotationRequest
        {
            add
            {
                DeleteAnnotationRequestEvent = (_DWelveRixEvents_DeleteAnnotationRequestEventHandler)System.Delegate.Combine(DeleteAnnotationRequestEvent, value);
            }

            remove
            {
                DeleteAnnotationRequestEvent = (_DWelveRixEvents_DeleteAnnotationRequestEventHandler)System.Delegate.Remove(DeleteAnnotationRequestEvent, value);
            }
        }

        /// <summary>
        /// Same pattern over AnnotationColorRequestEvent.
        /// </summary>
        public event _DWelveRixEvents_AnnotationColorRequestEventHandler AnnotationColorRequest
        {
            add
            {
                AnnotationColorRequestEvent = (_DWelveRixEvents_AnnotationColorRequestEventHandler)System.Delegate.Combine(AnnotationColorRequestEvent, value);
            }

            remove
            {
                AnnotationColorRequestEvent = (_DWelveRixEvents_AnnotationColorRequestEventHandler)System.Delegate.Remove(AnnotationColorRequestEvent, value);
            }
        }

        /// <summary>
        /// Public event name ending in Event; its backing field is OpenAnnotationEventEvent.
        /// </summary>
        public event _DWelveRixEvents_OpenAnnotationEventHandler OpenAnnotationEvent
        {
            add
            {
                OpenAnnotationEventEvent = (_DWelveRixEvents_OpenAnnotationEventHandler)System.Delegate.Combine(OpenAnnotationEventEvent, value);
            }

            remove
            {
                OpenAnnotationEventEvent = (_DWelveRixEvents_OpenAnnotationEventHandler)System.Delegate.Remove(OpenAnnotationEventEvent, value);
            }
        }

        /// <summary>
        /// Same pattern over ContextSelectionEvent.
        /// </summary>
        public event _DWelveRixEvents_ContextSelectionEventHandler ContextSelection
        {
            add
            {
                ContextSelectionEvent = (_DWelveRixEvents_ContextSelectionEventHandler)System.Delegate.Combine(ContextSelectionEvent, value);
            }

            remove
            {
                ContextSelectionEvent = (_DWelveRixEvents_ContextSelectionEventHandler)System.Delegate.Remove(ContextSelectionEvent, value);
            }
        }

        /// <summary>
        /// Same pattern over PageScrollEvent.
        /// </summary>
        public event _DWelveRixEvents_PageScrollEventHandler PageScroll
        {
            add
            {
                PageScrollEvent = (_DWelveRixEvents_PageScrollEventHandler)System.Delegate.Combine(PageScrollEvent, value);
            }

            remove
            {
                PageScrollEvent = (_DWelveRixEvents_PageScrollEventHandler)System.Delegate.Remove(PageScrollEvent, value);
            }
        }

        /// <summary>
        /// Same pattern over ToolModeRequestEvent.
        /// </summary>
        public event _DWelveRixEvents_ToolModeRequestEventHandler ToolModeRequest
        {
            add
            {
                ToolModeRequestEvent = (_DWelveRixEvents_ToolModeRequestEventHandler)System.Delegate.Combine(ToolModeRequestEvent, value);
            }

            remove
            {
                ToolModeRequestEvent = (_DWelveRixEvents_ToolModeRequestEventHandler)System.Delegate.Remove(ToolModeRequestEvent, value);
            }
        }

        /// <summary>
        /// Same pattern over ZoomPercentChangedEvent.
        /// </summary>
        public event _DWelveRixEvents_ZoomPercentChangedEventHandler ZoomPercentChanged
        {
            add
            {
                ZoomPercentChangedEvent = (_DWelveRixEvents_ZoomPercentChangedEventHandler)System.Delegate.Combine(ZoomPercentChangedEvent, value);
            }

            remove
            {
                ZoomPercentChangedEvent = (_DWelveRixEvents_ZoomPercentChangedEventHandler)System.Delegate.Remove(ZoomPercentChangedEvent, value);
            }
        }

        /// <summary>
        /// Same pattern over OffsetsChangedEvent.
        /// </summary>
        public event _DWelveRixEvents_OffsetsChangedEventHandler OffsetsChanged
        {
            add
            {
                OffsetsChangedEvent = (_DWelveRixEvents_OffsetsChangedEventHandler)System.Delegate.Combine(OffsetsChangedEvent, value);
            }

            remove
            {
                OffsetsChangedEvent = (_DWelveRixEvents_OffsetsChangedEventHandler)System.Delegate.Remove(OffsetsChangedEvent, value);
            }
        }

        /// <summary>
        /// Same pattern over RotationChangedEvent.
        /// </summary>
        public event _DWelveRixEvents_RotationChangedEventHandler RotationChanged
        {
            add
            {
                RotationChangedEvent = (_DWelveRixEvents_RotationChangedEventHandler)System.Delegate.Combine(RotationChangedEvent, value);
            }

            remove
            {
                RotationChangedEvent = (_DWelveRixEvents_RotationChangedEventHandler)System.Delegate.Remove(RotationChangedEvent, value);
            }
        }

        /// <summary>
        /// Handlers here see errors only as ControlError events; exceptions thrown by the
        /// forwarding members are not routed here.
        /// </summary>
        public event _DWelveRixEvents_ControlErrorEventHandler ControlError
        {
            add
            {
                ControlErrorEvent = (_DWelveRixEvents_ControlErrorEventHandler)System.Delegate.Combine(ControlErrorEvent, value);
            }

            remove
            {
                ControlErrorEvent = (_DWelveRixEvents_ControlErrorEventHandler)System.Delegate.Remove(ControlErrorEvent, value);
            }
        }

        /// <summary>
        /// Same pattern over TextRequestEvent.
        /// </summary>
        public event _DWelveRixEvents_TextRequestEventHandler TextRequest
        {
            add
            {
                TextRequestEvent = (_DWelveRixEvents_TextRequestEventHandler)System.Delegate.Combine(TextRequestEvent, value);
            }

            remove
            {
                TextRequestEvent = (_DWelveRixEvents_TextRequestEventHandler)System.Delegate.Remove(TextRequestEvent, value);
            }
        }

        /// <summary>
        /// The last event; its remove accessor, like all the others, leaves the field null once no
        /// handler remains.
        /// </summary>
        public event _DWelveRixEvents_ImageRequestEventHandler ImageRequest
        {
            add
            {
                ImageRequestEvent = (_DWelveRixEvents_ImageRequestEventHandler)System.Delegate.Combine(ImageRequestEvent, value);
            }

            remove
            {
                ImageRequestEvent = (_DWelveRixEvents_ImageRequestEventHandler)System.Delegate.Remove(ImageRequestEvent, value);
            }
        }
        #region Methods Supported


        /// <summary>
        /// Four coordinates forwarded in left, top, right, bottom order. Nothing here checks that
        /// left ≤ right or top ≤ bottom.
        /// </summary>
        public virtual void SetTextFound(int nLeft, int nTop, int nRight, int nBottom)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetTextFound", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetTextFound(nLeft, nTop, nRight, nBottom);
        }

        /// <summary>
        /// No arguments and no result; only the null check runs before the call.
        /// </summary>
        public virtual void SearchFcn2NotImpl()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SearchFcn2NotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SearchFcn2NotImpl();
        }

        /// <summary>
        /// Read half of a pair with set_ControlProperty, both keyed by an int id. The int comes
        /// back from ocx unchanged.
        /// </summary>
        public virtual int get_ControlProperty(int nPropID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_ControlProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = ocx.get_ControlProperty(nPropID);
            return result;
        }

        /// <summary>
        /// nPropID and the value go to ocx as given; no list of valid ids is kept in this class.
        /// </summary>
        public virtual void set_ControlProperty(int nPropID, int param0)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("set_ControlProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.set_ControlProperty(nPropID, param0);
        }

        /// <summary>
        /// String counterpart of get_ControlProperty, keyed by nStringID; the string returned by
        /// ocx is handed back as is.
        /// </summary>
        public virtual string get_ControlString(int nStringID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_ControlString", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string result = ocx.get_ControlString(nStringID);
            return result;
        }

        /// <summary>
        /// Forwards the id and the string; null is not rejected here.
        /// </summary>
        public virtual void set_ControlString(int nStringID, string param0)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("set_ControlString", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.set_ControlString(nStringID, param0);
        }

        /// <summary>
        /// Both keys, nID and nProperty, are passed through as given, and the int result is ocx's.
        /// </summary>
        public virtual int get_AnnProperty(int nID, int nProperty)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_AnnProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = ocx.get_AnnProperty(nID, nProperty);
            return result;
        }

        /// <summary>
        /// Writes param0 for the same (nID, nProperty) pair that get_AnnProperty reads.
        /// </summary>
        public virtual void set_AnnProperty(int nID, int nProperty, int param0)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("set_AnnProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.set_AnnProperty(nID, nProperty, param0);
        }

        /// <summary>
        /// The string result for nID is returned directly from ocx.
        /// </summary>
        public virtual string get_AnnText(int nID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_AnnText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string result = ocx.get_AnnText(nID);
            return result;
        }

        /// <summary>
        /// Forwards nID and the text; nothing here checks that an annotation with that id exists.
        /// </summary>
        public virtual void set_AnnText(int nID, string param0)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("set_AnnText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.set_AnnText(nID, param0);
        }

        /// <summary>
        /// Returns the int from ocx for nID unchanged.
        /// </summary>
        public virtual int get_AnnStateFlags(int nID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_AnnStateFlags", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = ocx.get_AnnStateFlags(nID);
            return result;
        }

        /// <summary>
        /// The whole flag word is replaced in one call. To change a single bit, read it with
        /// get_AnnStateFlags, alter it and write it back.
        /// </summary>
        public virtual void set_AnnStateFlags(int nID, int param0)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("set_AnnStateFlags", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.set_AnnStateFlags(nID, param0);
        }

        /// <summary>
        /// Also the target of the delegate registered in the constructor. A request AxHost makes
        /// before attachment therefore ends in InvalidActiveXStateException.
        /// </summary>
        public virtual void AboutBox()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AboutBox();
        }

        /// <summary>
        /// pvarData is passed by reference, so any object the control writes back is visible to the
        /// caller after the call. The bool result is returned unchanged.
        /// </summary>
        public virtual bool SetData(ref object pvarData)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.SetData(ref pvarData);
            return result;
        }

        /// <summary>
        /// Both ints are forwarded as given, and the bool result comes straight from ocx.
        /// </summary>
        public virtual bool OnEditCommand(int nCmd, int bGetUpdate)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("OnEditCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.OnEditCommand(nCmd, bGetUpdate);
            return result;
        }

        /// <summary>
        /// Returns an int rather than a bool, as ocx does; ClearModified is the matching reset
        /// call.
        /// </summary>
        public virtual int GetModified()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetModified", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = ocx.GetModified();
            return result;
        }

        /// <summary>
        /// No arguments; a later GetModified reads whatever ocx then reports.
        /// </summary>
        public virtual void ClearModified()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ClearModified", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ClearModified();
        }

        /// <summary>
        /// nRotation is a short, so an int variable needs a cast, e.g. (short)90. The bool result
        /// is ocx's.
        /// </summary>
        public virtual bool RotateImageFile(short nRotation)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("RotateImageFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.RotateImageFile(nRotation);
            return result;
        }

        /// <summary>
        /// Five arguments passed in order. strItemText may be null as far as this wrapper is
        /// concerned.
        /// </summary>
        public virtual bool SetContextMenuItem(int nID, int nMenu, string strItemText, int nFlags, int bHidden)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetContextMenuItem", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.SetContextMenuItem(nID, nMenu, strItemText, nFlags, bHidden);
            return result;
        }

        /// <summary>
        /// No arguments; clears nothing held in this class, since menu items live only in ocx.
        /// </summary>
        public virtual void DeleteAllContextItems()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("DeleteAllContextItems", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.DeleteAllContextItems();
        }

        /// <summary>
        /// No arguments and no result; only the null check guards the call.
        /// </summary>
        public virtual void ReversePolarity()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ReversePolarity", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ReversePolarity();
        }

        /// <summary>
        /// Same guard-and-forward shape as every method here, with no arguments.
        /// </summary>
        public virtual void MiscFcn1NotImpl()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("MiscFcn1NotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.MiscFcn1NotImpl();
        }

        /// <summary>
        /// Same shape as MiscFcn1NotImpl.
        /// </summary>
        public virtual void MiscFcn2NotImpl()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("MiscFcn2NotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.MiscFcn2NotImpl();
        }

        /// <summary>
        /// hDC is an int, so a handle held as IntPtr must be converted first. IntPtr.ToInt32 throws
        /// OverflowException on a 64-bit process when the value does not fit in 32 bits.
        /// pnStickyIndex is by reference, so the caller sees any value ocx writes back.
        /// </summary>
        public virtual void Print(int hDC, int nFlags, ref int pnStickyIndex)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("Print", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Print(hDC, nFlags, ref pnStickyIndex);
        }

        /// <summary>
        /// Two int margins forwarded as given; the wrapper neither stores nor validates them.
        /// </summary>
        public virtual void SetPrinterMargins(int lLeftMarginPx, int lTopMarginPx)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetPrinterMargins", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetPrinterMargins(lLeftMarginPx, lTopMarginPx);
        }

        /// <summary>
        /// crColor is a uint while the other numbers are ints, so a colour held in an int needs an
        /// unchecked cast to pass a value with its top bit set. pvarData is by reference, as in
        /// SetData.
        /// </summary>
        public virtual bool AddWatermark(ref object pvarData, int nXPos, int nYPos, int nSizePercent, uint crColor, int bDisplay)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AddWatermark", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.AddWatermark(ref pvarData, nXPos, nYPos, nSizePercent, crColor, bDisplay);
            return result;
        }

        /// <summary>
        /// nFlags goes in, and the int result from ocx comes back unchanged.
        /// </summary>
        public virtual int GetPageOrientation(int nFlags)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetPageOrientation", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = ocx.GetPageOrientation(nFlags);
            return result;
        }

        /// <summary>
        /// No arguments; removes nothing on the managed side, since the wrapper keeps no watermark
        /// list.
        /// </summary>
        public virtual void DeleteAllWatermarks()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("DeleteAllWatermarks", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.DeleteAllWatermarks();
        }

        /// <summary>
        /// Guard and forward with no arguments.
        /// </summary>
        public virtual void PrintFcn2NotImpl()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("PrintFcn2NotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.PrintFcn2NotImpl();
        }

        /// <summary>
        /// No arguments. Any resulting change of ZoomPercent happens inside ocx, and
        /// ZoomPercentChanged reaches handlers only if the control raises it through the sink.
        /// </summary>
        public virtual void ZoomIn()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ZoomIn", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ZoomIn();
        }

        /// <summary>
        /// Counterpart of ZoomIn, with the same lack of local state or events.
        /// </summary>
        public virtual void ZoomOut()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ZoomOut", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ZoomOut();
        }

        /// <summary>
        /// The four ref ints are written by ocx. Because they are ref rather than out, C# callers
        /// must assign them, for example to 0, before the call. nFlags goes in by value.
        /// </summary>
        public virtual void GetZoomRect(ref int pnLeft, ref int pnTop, ref int pnWidth, ref int pnHeight, int nFlags)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetZoomRect", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetZoomRect(ref pnLeft, ref pnTop, ref pnWidth, ref pnHeight, nFlags);
        }

        /// <summary>
        /// Takes left, top, width and height, unlike SetTextFound and SetAnnPosition, which take
        /// right and bottom. A rectangle from (10, 20) to (110, 70) is passed here as 10, 20, 100,
        /// 50.
        /// </summary>
        public virtual void SetZoomRect(int nLeft, int nTop, int nWidth, int nHeight, int bSetDragRect)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetZoomRect", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetZoomRect(nLeft, nTop, nWidth, nHeight, bSetDragRect);
        }

        /// <summary>
        /// nID and nZoomCmd are forwarded as given.
        /// </summary>
        public virtual void ZoomAnnotation(int nID, int nZoomCmd)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ZoomAnnotation", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ZoomAnnotation(nID, nZoomCmd);
        }

        /// <summary>
        /// Both shorts are ref, so callers must initialise them before the call and then read back
        /// the values ocx leaves in them.
        /// </summary>
        public virtual void GetCustomScale(ref short pnScaleM, ref short pnScaleN)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetCustomScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetCustomScale(ref pnScaleM, ref pnScaleN);
        }

        /// <summary>
        /// Two shorts forwarded by value; GetCustomScale has the matching pair of ref shorts.
        /// </summary>
        public virtual void SetCustomScale(short nScaleM, short nScaleN)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetCustomScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCustomScale(nScaleM, nScaleN);
        }

        /// <summary>
        /// Takes ints, whereas SetCustomScale takes shorts, so values above 32767 can be passed
        /// here but not there.
        /// </summary>
        public virtual void SetSizingLimit(int nMaxScaleM, int nMaxScaleN, int bLimitZoomOut)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetSizingLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetSizingLimit(nMaxScaleM, nMaxScaleN, bLimitZoomOut);
        }

        /// <summary>
        /// Guard and forward with no arguments.
        /// </summary>
        public virtual void ZoomFcn1NotImpl()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ZoomFcn1NotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ZoomFcn1NotImpl();
        }

        /// <summary>
        /// Same as ZoomFcn1NotImpl.
        /// </summary>
        public virtual void ZoomFcn2NotImpl()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ZoomFcn2NotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ZoomFcn2NotImpl();
        }

        /// <summary>
        /// Seven arguments forwarded in order. The caller supplies nID, and the bool result is
        /// whatever ocx returns. No NewAnnotation event is raised by this class.
        /// </summary>
        public virtual bool AddAnnotation(int nID, int nType, int nLeft, int nTop, int nRight, int nBottom, int nStateFlags)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AddAnnotation", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.AddAnnotation(nID, nType, nLeft, nTop, nRight, nBottom, nStateFlags);
            return result;
        }

        /// <summary>
        /// Forwards at once. No DeleteAnnotationRequest handler is consulted by the wrapper before
        /// the call.
        /// </summary>
        public virtual void DeleteAnnotation(int nID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("DeleteAnnotation", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.DeleteAnnotation(nID);
        }

        /// <summary>
        /// No arguments. AnnCount afterwards is whatever ocx reports.
        /// </summary>
        public virtual void DeleteAllAnnotations()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("DeleteAllAnnotations", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.DeleteAllAnnotations();
        }

        /// <summary>
        /// Forwards nID. OpenAnnotationEvent handlers run only if the control raises the event
        /// through the sink.
        /// </summary>
        public virtual void OpenAnnotation(int nID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("OpenAnnotation", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.OpenAnnotation(nID);
        }

        /// <summary>
        /// Coordinates come back through ref in left, top, right, bottom order, the order
        /// SetAnnPosition takes, so the results can be passed straight back.
        /// </summary>
        public virtual void GetAnnPosition(int nID, ref int pnLeft, ref int pnTop, ref int pnRight, ref int pnBottom)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetAnnPosition", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetAnnPosition(nID, ref pnLeft, ref pnTop, ref pnRight, ref pnBottom);
        }

        /// <summary>
        /// Four edges in left, top, right, bottom order, as GetAnnPosition returns them.
        /// </summary>
        public virtual void SetAnnPosition(int nID, int nLeft, int nTop, int nRight, int nBottom)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetAnnPosition", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetAnnPosition(nID, nLeft, nTop, nRight, nBottom);
        }

        /// <summary>
        /// Returns the object from ocx as is; its type is whatever the control produces.
        /// </summary>
        public virtual object GetAnnData(int nID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetAnnData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object result = ocx.GetAnnData(nID);
            return result;
        }

        /// <summary>
        /// pvarData is by reference, as in SetData, and the bool result is ocx's.
        /// </summary>
        public virtual bool SetAnnData(int nID, ref object pvarData)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetAnnData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.SetAnnData(nID, ref pvarData);
            return result;
        }

        /// <summary>
        /// Both ids go to ocx. Any handler code that stores annotation ids has to follow the change
        /// itself.
        /// </summary>
        public virtual bool ReassignAnnotID(int nOldID, int nNewID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ReassignAnnotID", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.ReassignAnnotID(nOldID, nNewID);
            return result;
        }

        /// <summary>
        /// nID forwarded, and the bool result returned unchanged.
        /// </summary>
        public virtual bool AnnotationUndo(int nID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AnnotationUndo", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.AnnotationUndo(nID);
            return result;
        }

        /// <summary>
        /// Same shape as AnnotationUndo.
        /// </summary>
        public virtual bool AnnotationRedoNotImpl(int nID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AnnotationRedoNotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = ocx.AnnotationRedoNotImpl(nID);
            return result;
        }

        /// <summary>
        /// Guard and forward with no arguments.
        /// </summary>
        public virtual void AnnFcn1NotImpl()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AnnFcn1NotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AnnFcn1NotImpl();
        }

        /// <summary>
        /// Same as AnnFcn1NotImpl.
        /// </summary>
        public virtual void AnnFcn2NotImpl()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AnnFcn2NotImpl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AnnFcn2NotImpl();
        }

        /// <summary>
        /// Four edges in left, top, right, bottom order. The int result from ocx is returned
        /// unchanged.
        /// </summary>
        public virtual int AddSearchHit(int nLeft, int nTop, int nRight, int nBottom)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AddSearchHit", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = ocx.AddSearchHit(nLeft, nTop, nRight, nBottom);
            return result;
        }

        /// <summary>
        /// Three ints forwarded, and the int result returned unchanged.
        /// </summary>
        public virtual int AddStickyNoteHit(int nID, int nStart, int nEnd)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AddStickyNoteHit", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = ocx.AddStickyNoteHit(nID, nStart, nEnd);
            return result;
        }

        /// <summary>
        /// bScrollTo is a bool here, while most flag arguments in this class are ints.
        /// </summary>
        public virtual int SetCurrentSearchHit(int nHitNumber, bool bScrollTo)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetCurrentSearchHit", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = ocx.SetCurrentSearchHit(nHitNumber, bScrollTo);
            return result;
        }

        /// <summary>
        /// No arguments; no search-hit state is kept on the managed side.
        /// </summary>
        public virtual void DeleteAllSearchHits()
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("DeleteAllSearchHits", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.DeleteAllSearchHits();
        }


        #endregion


        #region Underlying ActiveX Control Support Code

        /// <summary>
        /// Replaces eventMulticaster with a new listener, then connects it to ocx's
        /// _DWelveRixEvents connection point. ocx must already hold the control, or the
        /// ConnectionPointCookie constructor throws.
        /// </summary>
        protected override void CreateSink()
        {
            // Any exception is caught and dropped, so a failed connection leaves cookie unset and
            // the wrapper raises none of the control's events, with no error reported.
            try
            {
                /// Create an instance of our event listener class.
                eventMulticaster = new AxWelveRixEventMulticaster(this);
                /// Listen for events from the Activex control.
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(Interop.AlleNia._DWelveRixEvents));
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Undoes CreateSink by disconnecting cookie.
        /// </summary>
        protected override void DetachSink()
        {
            // When CreateSink never set cookie, the call throws, and that exception, like any
            // other, is caught and ignored.
            try
            {
                /// If we have previously attached the event listener then detach it.
                cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }



        /// <summary>
        /// Off Windows there is no ActiveX window to create: the stand-in is shown in this
        /// control's place instead.
        /// </summary>
        protected override void CreateHandle()
        {
            // The pattern test both checks the type and binds standIn, so the branch runs only
            // when the constructor installed the WelveRixStandIn.
            if (ocx is Interop.AlleNia.WelveRixStandIn standIn)
            {
                standIn.ShowInPlaceOf(this);
                // Returns without calling base.CreateHandle, so AxHost creates no ActiveX window
                // for this control.
                return;
            }
            // On Windows this is the normal AxHost path that creates the ActiveX control's window.
            base.CreateHandle();
        }

        /// <summary>
        /// Nor is there an ActiveX window for AxHost's mnemonic handling to ask: a key the form
        /// offers its controls passes this one by (the stand-in is offered it as a control of the form).
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            // The && short-circuits: with the WelveRixStandIn present, the result is false and
            // base.ProcessMnemonic is never called; otherwise base's answer is returned unchanged.
            return !(ocx is Interop.AlleNia.WelveRixStandIn) && base.ProcessMnemonic(charCode);
        }

        /// <summary>
        /// Called when the ActiveX control has been created.
        /// This is the cast to the Ocx type generated when 
        /// building the AxHost class and extracting metadata from the proxy - this is where we get
        /// the instance of the ActiveX contol.
        /// </summary>
        protected override void AttachInterfaces()
        {
            // An InvalidCastException from the cast, or any other exception, is swallowed. ocx
            // then keeps its previous value, and every member goes on throwing
            // InvalidActiveXStateException.
            try
            {
                ocx = (Interop.AlleNia._DWelveRix)GetOcx();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Invokes every MouseDownEvent handler in subscription order with the sender and event
        /// object as given. If no handler is subscribed, nothing happens. An exception from one
        /// handler stops the later ones and propagates to the caller.
        /// </summary>
        internal void RaiseOnMouseDownEvent(object sender, _DWelveRixEvents_MouseDownEvent e)
        {
            if (MouseDownEventEvent != null)
            {
                MouseDownEventEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for MouseUpEvent handlers.
        /// </summary>
        internal void RaiseOnMouseUpEvent(object sender, _DWelveRixEvents_MouseUpEvent e)
        {
            if (MouseUpEventEvent != null)
            {
                MouseUpEventEvent(sender, e);
            }
        }

        /// <summary>
        /// Raises NewAnnotation, the class's default event, with the arguments passed in unchanged.
        /// </summary>
        internal void RaiseOnNewAnnotation(object sender, _DWelveRixEvents_NewAnnotationEvent e)
        {
            if (NewAnnotationEvent != null)
            {
                NewAnnotationEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for SelectAnnotation.
        /// </summary>
        internal void RaiseOnSelectAnnotation(object sender, _DWelveRixEvents_SelectAnnotationEvent e)
        {
            if (SelectAnnotationEvent != null)
            {
                SelectAnnotationEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for AnnotationChanged.
        /// </summary>
        internal void RaiseOnAnnotationChanged(object sender, _DWelveRixEvents_AnnotationChangedEvent e)
        {
            if (AnnotationChangedEvent != null)
            {
                AnnotationChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Handlers see the same event object in turn, so anything one handler sets on it is
        /// visible to the next.
        /// </summary>
        internal void RaiseOnDeleteAnnotationRequest(object sender, _DWelveRixEvents_DeleteAnnotationRequestEvent e)
        {
            if (DeleteAnnotationRequestEvent != null)
            {
                DeleteAnnotationRequestEvent(sender, e);
            }
        }

        /// <summary>
        /// Same pattern; the event object e is shared by all subscribed handlers.
        /// </summary>
        internal void RaiseOnAnnotationColorRequest(object sender, _DWelveRixEvents_AnnotationColorRequestEvent e)
        {
            if (AnnotationColorRequestEvent != null)
            {
                AnnotationColorRequestEvent(sender, e);
            }
        }

        /// <summary>
        /// Reads the doubled-suffix field OpenAnnotationEventEvent.
        /// </summary>
        internal void RaiseOnOpenAnnotationEvent(object sender, _DWelveRixEvents_OpenAnnotationEvent e)
        {
            if (OpenAnnotationEventEvent != null)
            {
                OpenAnnotationEventEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for ContextSelection.
        /// </summary>
        internal void RaiseOnContextSelection(object sender, _DWelveRixEvents_ContextSelectionEvent e)
        {
            if (ContextSelectionEvent != null)
            {
                ContextSelectionEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for PageScroll.
        /// </summary>
        internal void RaiseOnPageScroll(object sender, _DWelveRixEvents_PageScrollEvent e)
        {
            if (PageScrollEvent != null)
            {
                PageScrollEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for ToolModeRequest.
        /// </summary>
        internal void RaiseOnToolModeRequest(object sender, _DWelveRixEvents_ToolModeRequestEvent e)
        {
            if (ToolModeRequestEvent != null)
            {
                ToolModeRequestEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for ZoomPercentChanged.
        /// </summary>
        internal void RaiseOnZoomPercentChanged(object sender, _DWelveRixEvents_ZoomPercentChangedEvent e)
        {
            if (ZoomPercentChangedEvent != null)
            {
                ZoomPercentChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for OffsetsChanged.
        /// </summary>
        internal void RaiseOnOffsetsChanged(object sender, _DWelveRixEvents_OffsetsChangedEvent e)
        {
            if (OffsetsChangedEvent != null)
            {
                OffsetsChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for RotationChanged.
        /// </summary>
        internal void RaiseOnRotationChanged(object sender, _DWelveRixEvents_RotationChangedEvent e)
        {
            if (RotationChangedEvent != null)
            {
                RotationChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation. With no handler, the control's error goes unseen by
        /// managed code.
        /// </summary>
        internal void RaiseOnControlError(object sender, _DWelveRixEvents_ControlErrorEvent e)
        {
            if (ControlErrorEvent != null)
            {
                ControlErrorEvent(sender, e);
            }
        }

        /// <summary>
        /// Same null check and invocation for TextRequest.
        /// </summary>
        internal void RaiseOnTextRequest(object sender, _DWelveRixEvents_TextRequestEvent e)
        {
            if (TextRequestEvent != null)
            {
                TextRequestEvent(sender, e);
            }
        }

        /// <summary>
        /// The last raise method. Like the others, it reads the field once for the check and again
        /// for the call.
        /// </summary>
        internal void RaiseOnImageRequest(object sender, _DWelveRixEvents_ImageRequestEvent e)
        {
            if (ImageRequestEvent != null)
            {
                ImageRequestEvent(sender, e);
            }
        }

        #endregion

    }

}
