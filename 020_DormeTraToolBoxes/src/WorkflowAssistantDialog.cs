/*
 * Hosts a COM ActiveX control inside Windows Forms and gives it a typed .NET surface. Every public
 * method and property fetches the live control object through GetOcx and casts it to the matching
 * COM interface. If there is no control object yet, the member throws
 * InvalidActiveXStateException; otherwise it forwards the call unchanged. Callbacks flow the other
 * way: two nested sink objects, built once in the constructor, are registered with the control's
 * connection points and turn each incoming call into a .NET event invocation. Registration is
 * counted per sink, so the first handler added to a group connects the sink and removing the last
 * one disconnects it, with Advise and Unadvise serialized by a lock on the control instance.
 */
namespace DormeTra.ToolBoxes {
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Windows.Forms;
    /// <summary>
    /// ToolboxItem and DesignTimeVisible let the form designer offer this wrapper and place it on a
    /// form. The class ID passed to the AxHost base constructor selects which ActiveX class is
    /// created. The class also implements ICmnVisual and IResourceProviderEvents, whose members are
    /// routed to the same control object and the same resource sink.
    /// </summary>
    [ToolboxItem(true)]
    [DesignTimeVisible(true)]
    public class WorkflowAssistantDialog : AxHost, ICmnVisual, IResourceProviderEvents {
        /// <summary>
        /// Connection-point cookie for the UI helper callback sink, where zero means not connected.
        /// Advise fills it from IConnectionPoint.Advise, and Unadvise resets it to zero when the
        /// last registration goes away. The message string, help, tooltip, enter-modal and
        /// leave-modal events all share this one cookie.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallback;
        /// <summary>
        /// Count of outstanding Advise calls for the UI helper sink. Each event add raises it by
        /// one, and each remove that actually dropped a handler lowers it by one. The real
        /// disconnect happens only when Unadvise sees this at 1 with a non-zero cookie.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallbackRefCount;
        /// <summary>
        /// Sink object handed to the UI helper connection point. It is created once in the
        /// constructor and reused for every Advise, so the same instance stays registered with the
        /// control from connect to disconnect.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;
        /// <summary>
        /// Connection-point cookie for the resource sink, with zero meaning not connected.
        /// OnGetResources, OnResourceCreated, OnResourceChanged and OnResourceSelectionChanged all
        /// share it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIResourceProvider;
        /// <summary>
        /// Registration count for the resource sink. It is kept in step with the four resource
        /// events the same way the UI helper count is kept for its five events.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIResourceProviderRefCount;
        /// <summary>
        /// Sink registered on the resource connection point. It is built once in the constructor
        /// with this control as its parent, so its Fire methods can reach the resource handler
        /// fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IResourceProviderClass pIResourceProviderClass;
        /// <summary>
        /// Multicast delegate behind OnSetMessageString. The sink reads this field at fire time, so
        /// a handler added or removed takes effect on the next callback without touching the
        /// connection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal SetMessageStringHandler pSetMessageStringHandler;
        /// <summary>
        /// Handlers for OnSetHelp; FireSetHelp invokes them with the numeric ID the control
        /// supplies.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal SetHelpHandler pSetHelpHandler;
        /// <summary>
        /// Handlers for OnSetToolTip. They share a by-reference string, so each one can rewrite the
        /// text handed back to the control.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal SetToolTipHandler pSetToolTipHandler;
        /// <summary>
        /// Handlers for OnEnterModal; every handler in the list receives the same by-reference
        /// Cancel flag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal EnterModalHandler pEnterModalHandler;
        /// <summary>
        /// Handlers for OnLeaveModal, which carry no arguments.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal LeaveModalHandler pLeaveModalHandler;
        /// <summary>
        /// Handlers for OnGetResources, using the delegate type declared by
        /// IResourceProviderEvents. The resource object is passed by reference, so handlers can
        /// supply or replace it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IResourceProviderEvents.GetResourcesHandler pGetResourcesHandler;
        /// <summary>
        /// Handlers for OnResourceCreated, invoked with the resource type and the resource object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IResourceProviderEvents.ResourceCreatedHandler pResourceCreatedHandler;
        /// <summary>
        /// Handlers for OnResourceChanged, invoked with the resource type and the resource object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IResourceProviderEvents.ResourceChangedHandler pResourceChangedHandler;
        /// <summary>
        /// Handlers for OnResourceSelectionChanged, invoked with the resource type and the resource
        /// object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IResourceProviderEvents.ResourceSelectionChangedHandler pResourceSelectionChangedHandler;
        /// <summary>
        /// Passes the control's class ID to AxHost, then resets all connection state and creates
        /// both sink objects. The flag named fail becomes true only after the last step succeeds,
        /// so it actually records success. If any earlier statement throws, it is still false and
        /// the finally block disposes the AxHost base before the exception leaves the constructor.
        /// </summary>
        public WorkflowAssistantDialog() : 
                base("E0A9DBA8-B0BE-4E48-9549-04CDBEEDB249") {
            // Stays false until the whole try body has run; the finally block reads it to decide
            // whether to dispose.
            bool fail = false;
            try {
                // A zero cookie and a zero count put the UI helper group in the disconnected state
                // that Advise checks for on the first event add.
                this.iCookieICmnVisualUIHelperCallback = 0;
                this.iCookieICmnVisualUIHelperCallbackRefCount = 0;
                this.pSetMessageStringHandler = null;
                this.pSetHelpHandler = null;
                this.pSetToolTipHandler = null;
                this.pEnterModalHandler = null;
                this.pLeaveModalHandler = null;
                // The sink keeps a reference to this control so its Fire methods can read the
                // handler fields when a callback arrives.
                this.pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
                this.iCookieIResourceProvider = 0;
                this.iCookieIResourceProviderRefCount = 0;
                this.pGetResourcesHandler = null;
                this.pResourceCreatedHandler = null;
                this.pResourceChangedHandler = null;
                this.pResourceSelectionChangedHandler = null;
                // The resource sink is built the same way, so both sinks exist before any event
                // add can pass them to Advise.
                this.pIResourceProviderClass = new IResourceProviderClass(this);
                // Reached only when every assignment above succeeded; from here on the finally
                // block leaves the control alive.
                fail = true;
            }
            finally {
                // Taken only when an exception escaped the try body, so a half-built control
                // disposes its AxHost part before the exception propagates to the caller.
                if ((fail == false)) {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Hands an engine object to the control's Attach after converting it with
        /// IWorkflowAssistantDialogConvertInParameter.ObjectToObject. Detach is the matching call
        /// on the same interface.
        /// </summary>
        public void Attach(object Engine) {
            // GetOcx returns null until the underlying ActiveX object exists. Calling this too
            // early therefore ends in the exception below rather than a null dereference.
            IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
            if ((_arg == null)) {
                throw new AxHost.InvalidActiveXStateException("Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            _arg.Attach(IWorkflowAssistantDialogConvertInParameter.ObjectToObject(Engine));
            // Keeps this wrapper reachable until the COM call has returned, so the garbage
            // collector cannot finalize it and release the control mid-call. Every forwarding
            // member ends with the same call.
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Counterpart to Attach. It needs the control object just as Attach does and throws the
        /// same exception once that object is gone.
        /// </summary>
        public void Detach() {
            IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
            if ((_arg == null)) {
                throw new AxHost.InvalidActiveXStateException("Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            _arg.Detach();
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Passes the workflow file path to the control unchanged. Nothing here checks for null,
        /// empty or missing paths, so how those are handled is decided by the control.
        /// </summary>
        public void CreateWorkflow(string WFFile) {
            IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
            if ((_arg == null)) {
                throw new AxHost.InvalidActiveXStateException("CreateWorkflow", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            _arg.CreateWorkflow(WFFile);
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Forwards the file path to ModifyWorkflow on the control with the same state check as
        /// CreateWorkflow.
        /// </summary>
        public void ModifyWorkflow(string WFFile) {
            IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
            if ((_arg == null)) {
                throw new AxHost.InvalidActiveXStateException("ModifyWorkflow", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            _arg.ModifyWorkflow(WFFile);
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Like ModifyWorkflow, with a step index forwarded as given. Any range check on
        /// lFirstStepIndex, including negative values, happens inside the control, not here.
        /// </summary>
        public void ModifyWorkflowEx(string WFFile, int lFirstStepIndex) {
            IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
            if ((_arg == null)) {
                throw new AxHost.InvalidActiveXStateException("ModifyWorkflowEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            _arg.ModifyWorkflowEx(WFFile, lFirstStepIndex);
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Write-only, since there is no getter. Browsable(false) with Hidden serialization keeps
        /// it out of the property grid and out of generated designer code, so it has to be set in
        /// code at run time.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(60)]
        public IntPtr ParentWindowHandle {
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ParentWindowHandle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The handle is forwarded as a raw IntPtr. The wrapper keeps no copy and does not
                // check that it names an existing window.
                _arg.ParentWindowHandle = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// This bool property and those after it follow one pattern: each get and set goes straight
        /// to the control with no cached copy. Reading a value is a COM round trip, and setting one
        /// before the control object exists throws instead of being stored. Each DispId must stay
        /// paired with its name, because the IDs do not follow declaration order.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(61)]
        public bool ShowLoadFiles {
            // Declares the returned bool as a one-byte unsigned value for marshaling, matching the
            // parameter attribute on the setter.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFiles", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The result is captured first so that KeepAlive runs after the COM call and the
                // value is returned only afterwards.
                bool _ret_val = _arg.ShowLoadFiles;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFiles", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowLoadFiles = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowScanImages under dispatch ID 62; both accessors forward directly and throw the get
        /// or set variant of the state exception when there is no control object.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(62)]
        public bool ShowScanImages {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowScanImages", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowScanImages;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowScanImages", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowScanImages = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowLoadFromSharePoint under dispatch ID 63. Its attributes are listed in a different
        /// order from the neighbouring properties, which has no effect.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(63)]
        public bool ShowLoadFromSharePoint {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromSharePoint", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowLoadFromSharePoint;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromSharePoint", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowLoadFromSharePoint = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowLoadFromFTP under dispatch ID 64, the last of the consecutive IDs before two load
        /// options declared with higher numbers.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        public bool ShowLoadFromFTP {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromFTP", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowLoadFromFTP;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromFTP", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowLoadFromFTP = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowLoadFromODMA uses dispatch ID 77, so it is declared here out of numeric order next
        /// to the other load options.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(77)]
        public bool ShowLoadFromODMA {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromODMA", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowLoadFromODMA;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromODMA", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowLoadFromODMA = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowLoadFromLotusNotes uses dispatch ID 78, also out of numeric order.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(78)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowLoadFromLotusNotes {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromLotusNotes", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowLoadFromLotusNotes;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromLotusNotes", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowLoadFromLotusNotes = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowOpenOPD resumes the sequence at dispatch ID 65 after the two out-of-order load
        /// properties.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(65)]
        public bool ShowOpenOPD {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowOpenOPD", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowOpenOPD;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowOpenOPD", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowOpenOPD = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowEnhanceImages under dispatch ID 66, forwarded in both directions without caching.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(66)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowEnhanceImages {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowEnhanceImages", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowEnhanceImages;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowEnhanceImages", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowEnhanceImages = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowZoneImages under dispatch ID 67.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(67)]
        public bool ShowZoneImages {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowZoneImages", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowZoneImages;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowZoneImages", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowZoneImages = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowRecognize under dispatch ID 68.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(68)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        public bool ShowRecognize {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowRecognize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowRecognize;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowRecognize", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowRecognize = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowCorrectResult under dispatch ID 69.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(69)]
        public bool ShowCorrectResult {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowCorrectResult", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowCorrectResult;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowCorrectResult", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowCorrectResult = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSaveToSharePoint under dispatch ID 70, the first of the save-side toggles.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(70)]
        public bool ShowSaveToSharePoint {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToSharePoint", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSaveToSharePoint;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToSharePoint", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSaveToSharePoint = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSendInMail under dispatch ID 71.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(71)]
        public bool ShowSendInMail {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSendInMail", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSendInMail;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSendInMail", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSendInMail = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSaveToFTP under dispatch ID 72.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(72)]
        public bool ShowSaveToFTP {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToFTP", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSaveToFTP;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToFTP", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSaveToFTP = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSave under dispatch ID 73.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(73)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowSave {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSave", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSave;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSave", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSave = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSaveToODMA uses dispatch ID 76 and is declared before IDs 75 and 74.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(76)]
        public bool ShowSaveToODMA {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToODMA", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSaveToODMA;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToODMA", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSaveToODMA = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSaveToClipboard under dispatch ID 75.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(75)]
        public bool ShowSaveToClipboard {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToClipboard", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSaveToClipboard;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToClipboard", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSaveToClipboard = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSaveAsOPD under dispatch ID 74, the lowest of the three declared in descending
        /// order.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(74)]
        public bool ShowSaveAsOPD {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveAsOPD", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSaveAsOPD;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveAsOPD", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSaveAsOPD = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowLoadDigitalCameraFiles under dispatch ID 80.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(80)]
        public bool ShowLoadDigitalCameraFiles {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadDigitalCameraFiles", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowLoadDigitalCameraFiles;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadDigitalCameraFiles", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowLoadDigitalCameraFiles = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowMarkText under dispatch ID 85.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(85)]
        public bool ShowMarkText {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowMarkText", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowMarkText;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowMarkText", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowMarkText = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowExtractFormData under dispatch ID 86.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(86)]
        public bool ShowExtractFormData {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowExtractFormData", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowExtractFormData;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowExtractFormData", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowExtractFormData = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// EditMode is the only int property and has no MarshalAs attribute. The value is forwarded
        /// with no range check here, so which numbers are accepted is decided by the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(79)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int EditMode {
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("EditMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int _ret_val = _arg.EditMode;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("EditMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.EditMode = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSaveToDropbox uses dispatch ID 88 and is declared before its load counterpart at 87.
        /// </summary>
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(88)]
        public bool ShowSaveToDropbox {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToDropbox", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSaveToDropbox;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToDropbox", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSaveToDropbox = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowLoadFromDropbox under dispatch ID 87.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(87)]
        public bool ShowLoadFromDropbox {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromDropbox", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowLoadFromDropbox;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromDropbox", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowLoadFromDropbox = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowSaveToEvernote uses dispatch ID 90 and is declared before its load counterpart at
        /// 89.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(90)]
        public bool ShowSaveToEvernote {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToEvernote", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowSaveToEvernote;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowSaveToEvernote", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowSaveToEvernote = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// ShowLoadFromEvernote under dispatch ID 89, the last forwarded property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(System.ComponentModel.BindableSupport.Yes)]
        [System.Runtime.InteropServices.DispIdAttribute(89)]
        public bool ShowLoadFromEvernote {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromEvernote", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool _ret_val = _arg.ShowLoadFromEvernote;
                System.GC.KeepAlive(this);
                return _ret_val;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                IWorkflowAssistantDialog _arg = ((IWorkflowAssistantDialog)(this.GetOcx()));
                if ((_arg == null)) {
                    throw new AxHost.InvalidActiveXStateException("ShowLoadFromEvernote", AxHost.ActiveXInvokeKind.PropertySet);
                }
                _arg.ShowLoadFromEvernote = value;
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Goes through the ICmnVisual interface of the same control object instead of
        /// IWorkflowAssistantDialog, converting the argument with
        /// ICmnVisualConvertInParameter.ObjectToObject. It is virtual, so a subclass can intercept
        /// it.
        /// </summary>
        public virtual void Int_Attach(object IproObject) {
            ICmnVisual _arg = ((ICmnVisual)(this.GetOcx()));
            if ((_arg == null)) {
                throw new AxHost.InvalidActiveXStateException("Int_Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            _arg.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Counterpart of Int_Attach on the ICmnVisual interface. It throws the same state
        /// exception when there is no control object.
        /// </summary>
        public virtual void Int_Detach() {
            ICmnVisual _arg = ((ICmnVisual)(this.GetOcx()));
            if ((_arg == null)) {
                throw new AxHost.InvalidActiveXStateException("Int_Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            _arg.Int_Detach();
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Add first combines the handler into pSetMessageStringHandler, then calls Advise. Advise
        /// connects the UI helper sink on the first add in this group and otherwise only raises the
        /// shared count. For example, adding OnSetMessageString and then OnSetHelp connects once
        /// and leaves the count at 2.
        /// </summary>
        public event SetMessageStringHandler OnSetMessageString {
            add {
                // Combining before Advise means a callback arriving as soon as the sink connects
                // already finds this handler in the field.
                this.pSetMessageStringHandler = (SetMessageStringHandler)System.Delegate.Combine(this.pSetMessageStringHandler, value);
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);

            }
            remove {
                // Unadvise decrements the shared count only when this handler was in the list and
                // has been removed.
                SetMessageStringHandler previous = this.pSetMessageStringHandler;
                this.pSetMessageStringHandler = (SetMessageStringHandler)System.Delegate.Remove(this.pSetMessageStringHandler, value);
                // Worked example with the count at 2: removing one registered handler drops the
                // count to 1 and leaves the sink connected. Removing the last one sees count 1,
                // disconnects, zeroes the cookie and leaves the count at 0.
                if (!object.ReferenceEquals(previous, this.pSetMessageStringHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);

            }
        }
        /// <summary>
        /// Shares the UI helper cookie and count with the other four UI events, so adding a handler
        /// after any of them only increments the count.
        /// </summary>
        public event SetHelpHandler OnSetHelp {
            add {
                this.pSetHelpHandler = (SetHelpHandler)System.Delegate.Combine(this.pSetHelpHandler, value);
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);

            }
            // Same guarded remove as OnSetMessageString, applied to the help handler list.
            remove {
                SetHelpHandler previous = this.pSetHelpHandler;
                this.pSetHelpHandler = (SetHelpHandler)System.Delegate.Remove(this.pSetHelpHandler, value);
                if (!object.ReferenceEquals(previous, this.pSetHelpHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);

            }
        }
        /// <summary>
        /// Tooltip handlers join the same UI helper group; the add still calls Advise so the shared
        /// count covers this registration too.
        /// </summary>
        public event SetToolTipHandler OnSetToolTip {
            add {
                this.pSetToolTipHandler = (SetToolTipHandler)System.Delegate.Combine(this.pSetToolTipHandler, value);
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);

            }
            // Compares the list before and after Remove, so Unadvise runs only when a handler was
            // actually taken out.
            remove {
                SetToolTipHandler previous = this.pSetToolTipHandler;
                this.pSetToolTipHandler = (SetToolTipHandler)System.Delegate.Remove(this.pSetToolTipHandler, value);
                if (!object.ReferenceEquals(previous, this.pSetToolTipHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);

            }
        }
        /// <summary>
        /// Enter-modal handlers use the same shared connection as the other UI events.
        /// </summary>
        public event EnterModalHandler OnEnterModal {
            add {
                this.pEnterModalHandler = (EnterModalHandler)System.Delegate.Combine(this.pEnterModalHandler, value);
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);

            }
            // Guarded remove for the enter-modal list, decrementing the shared UI helper count
            // only on an actual removal.
            remove {
                EnterModalHandler previous = this.pEnterModalHandler;
                this.pEnterModalHandler = (EnterModalHandler)System.Delegate.Remove(this.pEnterModalHandler, value);
                if (!object.ReferenceEquals(previous, this.pEnterModalHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);

            }
        }
        /// <summary>
        /// Leave-modal handlers complete the five events that share the UI helper cookie.
        /// </summary>
        public event LeaveModalHandler OnLeaveModal {
            add {
                this.pLeaveModalHandler = (LeaveModalHandler)System.Delegate.Combine(this.pLeaveModalHandler, value);
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);

            }
            // Guarded remove for the leave-modal list, following the same rule as the other four
            // UI events.
            remove {
                LeaveModalHandler previous = this.pLeaveModalHandler;
                this.pLeaveModalHandler = (LeaveModalHandler)System.Delegate.Remove(this.pLeaveModalHandler, value);
                if (!object.ReferenceEquals(previous, this.pLeaveModalHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);

            }
        }
        /// <summary>
        /// Uses the resource cookie, count and sink instead of the UI helper ones. Unlike the five
        /// UI events it is virtual, and its delegate type is declared by IResourceProviderEvents.
        /// </summary>
        public virtual event IResourceProviderEvents.GetResourcesHandler OnGetResources {
            add {
                this.pGetResourcesHandler = (IResourceProviderEvents.GetResourcesHandler)System.Delegate.Combine(this.pGetResourcesHandler, value);
                this.Advise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount, this.pIResourceProviderClass);

            }
            // Guarded remove against the resource count; removing a handler that was never added
            // leaves both the list and the count unchanged.
            remove {
                IResourceProviderEvents.GetResourcesHandler previous = this.pGetResourcesHandler;
                this.pGetResourcesHandler = (IResourceProviderEvents.GetResourcesHandler)System.Delegate.Remove(this.pGetResourcesHandler, value);
                if (!object.ReferenceEquals(previous, this.pGetResourcesHandler))
                    this.Unadvise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount);

            }
        }
        /// <summary>
        /// Joins the resource group, so it connects the resource sink only if none of the other
        /// three resource events has a registration.
        /// </summary>
        public virtual event IResourceProviderEvents.ResourceCreatedHandler OnResourceCreated {
            add {
                this.pResourceCreatedHandler = (IResourceProviderEvents.ResourceCreatedHandler)System.Delegate.Combine(this.pResourceCreatedHandler, value);
                this.Advise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount, this.pIResourceProviderClass);

            }
            remove {
                IResourceProviderEvents.ResourceCreatedHandler previous = this.pResourceCreatedHandler;
                this.pResourceCreatedHandler = (IResourceProviderEvents.ResourceCreatedHandler)System.Delegate.Remove(this.pResourceCreatedHandler, value);
                if (!object.ReferenceEquals(previous, this.pResourceCreatedHandler))
                    this.Unadvise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount);

            }
        }
        /// <summary>
        /// Resource-changed handlers share the resource connection and its count.
        /// </summary>
        public virtual event IResourceProviderEvents.ResourceChangedHandler OnResourceChanged {
            add {
                this.pResourceChangedHandler = (IResourceProviderEvents.ResourceChangedHandler)System.Delegate.Combine(this.pResourceChangedHandler, value);
                this.Advise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount, this.pIResourceProviderClass);

            }
            remove {
                IResourceProviderEvents.ResourceChangedHandler previous = this.pResourceChangedHandler;
                this.pResourceChangedHandler = (IResourceProviderEvents.ResourceChangedHandler)System.Delegate.Remove(this.pResourceChangedHandler, value);
                if (!object.ReferenceEquals(previous, this.pResourceChangedHandler))
                    this.Unadvise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount);

            }
        }
        /// <summary>
        /// Selection-change handlers are the fourth member of the resource group.
        /// </summary>
        public virtual event IResourceProviderEvents.ResourceSelectionChangedHandler OnResourceSelectionChanged {
            add {
                this.pResourceSelectionChangedHandler = (IResourceProviderEvents.ResourceSelectionChangedHandler)System.Delegate.Combine(this.pResourceSelectionChangedHandler, value);
                this.Advise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount, this.pIResourceProviderClass);

            }
            remove {
                IResourceProviderEvents.ResourceSelectionChangedHandler previous = this.pResourceSelectionChangedHandler;
                this.pResourceSelectionChangedHandler = (IResourceProviderEvents.ResourceSelectionChangedHandler)System.Delegate.Remove(this.pResourceSelectionChangedHandler, value);
                if (!object.ReferenceEquals(previous, this.pResourceSelectionChangedHandler))
                    this.Unadvise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount);

            }
        }
        /// <summary>
        /// Registers pEvents on the connection point whose interface GUID is that of the given
        /// type, or just counts if already registered. The cookie and count are passed by reference
        /// so one method serves both sink groups.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents) {
            // Locks on the control itself, so adds and removes on any event are serialized and the
            // cookie and count stay consistent.
            System.Threading.Monitor.Enter(this);
            try {
                // Only the first registration in a group makes COM calls; later ones only raise
                // the count.
                if ((iCookie == 0)) {
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint icp = null;
                    // The connection point is looked up by the GUID of the managed interface type
                    // passed in, so that type must carry the same GUID as the control's outgoing
                    // interface.
                    System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.GetOcx()));
                    System.Guid managedGuid = type.GUID;
                    cpc.FindConnectionPoint(ref managedGuid, out icp);
                    // Returns the cookie that Unadvise later needs to disconnect this sink.
                    icp.Advise(pEvents, out iCookie);
                    // The connection point is released straight away and only the cookie is kept;
                    // Unadvise looks the connection point up again.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(icp);
                    // A zero cookie is treated as not connected. The count is not raised, so the
                    // next add tries to connect again.
                    if ((iCookie != 0)) {
                        iRefCount = (iRefCount + 1);
                    }
                }
                else {
                    // Already connected, so only the count changes.
                    iRefCount = (iRefCount + 1);
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Disconnects only when a cookie is set and this is the last registration; otherwise it
        /// only decrements. Starting from count 2, the first call takes it to 1 with the cookie
        /// kept, and the second disconnects, sets the cookie to 0 and leaves the count at 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount) {
            System.Threading.Monitor.Enter(this);
            try {
                // Both conditions are needed: a zero cookie means there is nothing to disconnect,
                // and a count above 1 means other handlers in the group still rely on the
                // connection.
                if (((iCookie != 0) 
                            && (iRefCount == 1))) {
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint icp = null;
                    System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.GetOcx()));
                    System.Guid managedGuid = type.GUID;
                    cpc.FindConnectionPoint(ref managedGuid, out icp);
                    icp.Unadvise(iCookie);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(icp);
                    // Resetting the cookie lets a later Advise connect afresh instead of only
                    // counting.
                    iCookie = 0;
                }
                // Runs in both branches, including right after a disconnect, which is what takes
                // the count from 1 to 0.
                iRefCount = (iRefCount + -1);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Wraps the base creation of the ActiveX object in a CActivationContext that is disposed
        /// once creation finishes or fails.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override object CreateInstanceCore(System.Guid clsid) {
            CActivationContext ctx = default(CActivationContext);
            object retval;
            CActivationContext tempCtx = new CActivationContext();
            // Set only after base.CreateInstanceCore returns, so the finally block can tell a
            // failed creation from a successful one.
            bool created = false;
            try {
                ctx = tempCtx;
                System.GC.KeepAlive(this);
                retval = base.CreateInstanceCore(clsid);
                created = true;
            }
            finally {
                // On failure the context is disposed here and the exception keeps propagating. On
                // success this is skipped and the dispose after the block runs instead, so the
                // context is disposed exactly once either way.
                if ((created == false)) {
                    ((IDisposable)ctx).Dispose();
                }
            }
            ((IDisposable)ctx).Dispose();
            return retval;
        }
        /// <summary>
        /// Messages numbered 44 and 78 go straight to DefWndProc, skipping AxHost's own WndProc
        /// handling. Every other message takes the normal AxHost path.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void WndProc(ref Message m) {
            switch (m.Msg) {
                case 44:
                case 78:
                    this.DefWndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// Sink the control calls through its outgoing UI helper interface. Each Fire method reads
        /// the matching handler field on the parent at call time, so no re-registration is needed
        /// when handlers change.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback{
            public WorkflowAssistantDialog pParent;
            public ICmnVisualUIHelperCallbackClass(WorkflowAssistantDialog pparent) {
                this.pParent = pparent;
            }
            /// <summary>
            /// Takes the invocation list as an array, so handlers added or removed during this pass
            /// do not affect it. Each handler runs in its own try with an empty catch, so an
            /// exception from one is discarded and the rest still run. No error is reported back to
            /// the control.
            /// </summary>
            public virtual void FireSetMessageString(string MessageString) {
                if ((this.pParent.pSetMessageStringHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pSetMessageStringHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((SetMessageStringHandler)(pHandler))(MessageString);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                // Keeps the sink reachable until every handler has returned.
                System.GC.KeepAlive(this);
            }
            /// <summary>
            /// Same pattern as FireSetMessageString; each handler receives the ID unchanged, and
            /// exceptions from handlers are dropped.
            /// </summary>
            public virtual void FireSetHelp(int ID) {
                if ((this.pParent.pSetHelpHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pSetHelpHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((SetHelpHandler)(pHandler))(ID);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            /// <summary>
            /// ToolTip is passed by reference through every handler in list order, so each sees the
            /// text left by the one before. The value after the last handler goes back to the
            /// control. For example, if one handler sets "Save" and the next appends " (Ctrl+S)",
            /// the control receives "Save (Ctrl+S)"; a write made before a handler throws also
            /// stays.
            /// </summary>
            public virtual void FireSetToolTip(int ID, ref string ToolTip) {
                if ((this.pParent.pSetToolTipHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pSetToolTipHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((SetToolTipHandler)(pHandler))(ID, ref ToolTip);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            /// <summary>
            /// Every handler shares Cancel by reference, so a later handler can overwrite an
            /// earlier one's choice. If handler A sets it to true and handler B then sets it to
            /// false, the control sees false. With no handlers, Cancel returns as the control
            /// passed it.
            /// </summary>
            public virtual void FireEnterModal(ref bool Cancel) {
                if ((this.pParent.pEnterModalHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pEnterModalHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((EnterModalHandler)(pHandler))(ref Cancel);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            /// <summary>
            /// Calls each leave-modal handler with no arguments, isolating each call in its own try
            /// in the same way.
            /// </summary>
            public virtual void FireLeaveModal() {
                if ((this.pParent.pLeaveModalHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pLeaveModalHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((LeaveModalHandler)(pHandler))();
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Sink for the resource connection point, following the same pattern as the UI helper sink
        /// but reading the four resource handler fields.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IResourceProviderClass : CEventClass, IResourceProvider{
            public WorkflowAssistantDialog pParent;
            public IResourceProviderClass(WorkflowAssistantDialog pparent) {
                this.pParent = pparent;
            }
            /// <summary>
            /// Resources is shared by reference, so a handler can fill it and a later handler can
            /// replace what an earlier one supplied. With no handlers registered, it goes back to
            /// the control exactly as the control passed it.
            /// </summary>
            public virtual void FireGetResources(RESOURCE_TYPE Type, ref object Resources) {
                if ((this.pParent.pGetResourcesHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pGetResourcesHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((IResourceProviderEvents.GetResourcesHandler)(pHandler))(Type, ref Resources);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            /// <summary>
            /// Passes the type and resource to each created handler by value; handler exceptions
            /// are swallowed one by one.
            /// </summary>
            public virtual void FireResourceCreated(RESOURCE_TYPE Type, object Resource) {
                if ((this.pParent.pResourceCreatedHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pResourceCreatedHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((IResourceProviderEvents.ResourceCreatedHandler)(pHandler))(Type, Resource);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            /// <summary>
            /// Same dispatch for resource changes; the invocation list is taken once, before any
            /// handler runs.
            /// </summary>
            public virtual void FireResourceChanged(RESOURCE_TYPE Type, object Resource) {
                if ((this.pParent.pResourceChangedHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pResourceChangedHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((IResourceProviderEvents.ResourceChangedHandler)(pHandler))(Type, Resource);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            /// <summary>
            /// Same dispatch for selection changes; an empty handler field skips the loop and only
            /// the KeepAlive runs.
            /// </summary>
            public virtual void FireResourceSelectionChanged(RESOURCE_TYPE Type, object Resource) {
                if ((this.pParent.pResourceSelectionChangedHandler != null)) {
                    foreach (System.Delegate pHandler in this.pParent.pResourceSelectionChangedHandler.GetInvocationList()) {
                        if ((pHandler != null)) {
                            {
                                try {
                                    ((IResourceProviderEvents.ResourceSelectionChangedHandler)(pHandler))(Type, Resource);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Signature for OnSetMessageString handlers, receiving the control's message text.
        /// </summary>
        public delegate void SetMessageStringHandler(string MessageString) ;
        /// <summary>
        /// Signature for OnSetHelp handlers, receiving a numeric ID from the control.
        /// </summary>
        public delegate void SetHelpHandler(int ID) ;
        /// <summary>
        /// Signature for OnSetToolTip handlers; the ref string carries the tooltip text in and out.
        /// </summary>
        public delegate void SetToolTipHandler(int ID, ref string ToolTip) ;
        /// <summary>
        /// Signature for OnEnterModal handlers; the ref bool lets a handler set Cancel for the
        /// control to read back.
        /// </summary>
        public delegate void EnterModalHandler(ref bool Cancel) ;
        /// <summary>
        /// Signature for OnLeaveModal handlers, with no parameters.
        /// </summary>
        public delegate void LeaveModalHandler() ;
    }
}
