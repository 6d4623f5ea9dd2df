/*
 * Hosts a COM ActiveX workflow view inside Windows Forms so that forms can place it in the
 * designer and call it from managed code. Each method and property fetches the live control
 * through GetOcx and casts it to IWorkflowView or ICmnVisual. It throws
 * InvalidActiveXStateException when no instance exists, forwards the call, and keeps the wrapper
 * reachable until the call returns. Color properties convert between System.Drawing.Color and OLE
 * color values in both directions. Control events arrive at a nested sink object, which hands each
 * one to the delegates stored in this class. All five events share one connection-point cookie and
 * one reference count, so the sink is connected on the first counted subscription and disconnected
 * when the last counted one is removed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DormeTra.ToolBoxes
{
    /// <summary>
    /// ToolboxItem and DesignTimeVisible let the designer offer this wrapper in the toolbox and
    /// show it on the design surface. The class also implements ICmnVisual, whose two methods are
    /// forwarded near the end of the class.
    /// </summary>
    [ToolboxItem(true)]            
    [DesignTimeVisible(true)]
    public class WorkflowView : System.Windows.Forms.AxHost, ICmnVisual
    {
        /// <summary>
        /// These are the standard Win32 message identifiers for WM_MEASUREITEM and WM_NOTIFY.
        /// WndProc sends exactly these two to DefWndProc instead of to AxHost's own handler.
        /// </summary>
        private const int WM_MEASUREITEM = 0x002C;
        /// <summary>
        /// Matched in WndProc together with WM_MEASUREITEM. Any other message still goes through
        /// base.WndProc.
        /// </summary>
        private const int WM_NOTIFY = 0x004E;

        /// <summary>
        /// Cookie returned by the connection point when the sink is advised. Zero means the sink is
        /// not connected, and both Advise and Unadvise branch on that.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIWorkflowViewEvents;
        /// <summary>
        /// Count of subscriptions that went through Advise while a cookie existed, shared by all
        /// five events. Unadvise disconnects only when it finds this at 1 and a nonzero cookie.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIWorkflowViewEventsRefCount;
        /// <summary>
        /// The single sink object passed to every Advise call. It is created in the constructor and
        /// reads the handler fields below when the control raises an event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IWorkflowViewEventsClass pIWorkflowViewEventsClass;
        /// <summary>
        /// Multicast delegate that the OnWorkflowChanged accessors build with Combine and Remove.
        /// It is null while no handler is attached, and the sink checks for that before firing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowChangedHandler pWorkflowChangedHandler;
        /// <summary>
        /// Invocation list for OnStationClicked. The sink's FireStationClicked walks it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal StationClickedHandler pStationClickedHandler;
        /// <summary>
        /// Invocation list for OnObjectClicked. The sink's FireObjectClicked walks it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ObjectClickedHandler pObjectClickedHandler;
        /// <summary>
        /// Invocation list for OnKeyPressed. The sink's FireKeyPressed walks it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal KeyPressedHandler pKeyPressedHandler;
        /// <summary>
        /// Invocation list for OnViewerModeChanged. The sink's FireViewerModeChanged walks it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ViewerModeChangedHandler pViewerModeChangedHandler;
        /// <summary>
        /// The string handed to the AxHost base constructor is the class id AxHost uses when it
        /// later creates the ActiveX instance. Constructing the wrapper does not yet create the
        /// control.
        /// </summary>
        public WorkflowView()
            : base("05E97C5B-2412-4735-A007-6C51ED5C7C06")
        {
            // Stays false until every field is set. The finally block reads it to tell a completed
            // constructor from one that threw.
            bool success = false;
            try
            {
                // These assignments repeat the defaults the fields already have. They spell out
                // the starting state: no connection, a zero count and no handlers for any event.
                iCookieIWorkflowViewEvents = 0;
                iCookieIWorkflowViewEventsRefCount = 0;
                pWorkflowChangedHandler = null;
                pStationClickedHandler = null;
                pObjectClickedHandler = null;
                pKeyPressedHandler = null;
                pViewerModeChangedHandler = null;
                // The sink is built last because it needs a reference to this wrapper. If it
                // throws, success stays false and the wrapper is disposed.
                pIWorkflowViewEventsClass = new IWorkflowViewEventsClass(this);
                success = true;
            }
            finally
            {
                // There is no catch here, so after the dispose step the original exception still
                // reaches the caller of the constructor.
                if (!success)
                {
                    // Disposes the partly built wrapper so a failed construction does not leave an
                    // undisposed AxHost behind.
                    this.Dispose(true);
                }
            }
        }
        //---------------------------------------------------------------
        //
        // Methods
        //
        //---------------------------------------------------------------
        public void Attach(
            object Document)
        {
            // GetOcx returns null while no ActiveX instance exists, for example before the control
            // has been created. The cast then fails to find anything to call, so the guard below
            // turns that case into a clear exception. Every method and property in this class
            // repeats this guard.
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                // InvalidActiveXStateException carries the member name and the kind of access,
                // MethodInvoke here. PropertyGet or PropertySet are used in the accessors.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Attach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The document object passes through IWorkflowViewConvertInParameter.ObjectToObject
            // before it reaches the control. Detach takes no argument and relies on the control to
            // know what is attached.
            pocx.Attach((object)IWorkflowViewConvertInParameter.ObjectToObject((object)Document));
            // Keeps this wrapper reachable until the COM call above has returned, so finalization
            // cannot release the control in the middle of a call. Every forwarder ends with the
            // same line.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards to the control with no argument and no result. The same null guard applies, so
        /// calling it before the control exists throws.
        /// </summary>
        public void Detach()
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Detach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.Detach();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Plain forwarder with no parameters. Any refresh work it triggers happens inside the
        /// control.
        /// </summary>
        public void UpdateCtrl()
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UpdateCtrl", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.UpdateCtrl();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Plain forwarder. Afterwards the color properties below read back whatever defaults the
        /// control has applied, converted to System.Drawing.Color.
        /// </summary>
        public void SetDefaultColors()
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDefaultColors", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.SetDefaultColors();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// StationIndex and Partial are passed through unchanged. This wrapper does no range check
        /// against StationCount, so any bounds handling belongs to the control.
        /// </summary>
        public void EnsureStationVisible(
            int StationIndex,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            bool Partial)
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnsureStationVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.EnsureStationVisible(StationIndex, Partial);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The three results are declared ref here but passed to the control as out. Whatever the
        /// caller stores in HitRes, ItemID and SubItemID beforehand is not sent. After the call
        /// they hold the values the control wrote for the point at x and y.
        /// </summary>
        public void HitTest(int x, int y, ref WFVHHITTESTRESULT HitRes, ref uint ItemID, ref uint SubItemID)
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HitTest", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.HitTest(x, y, out HitRes, out ItemID, out SubItemID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the control's string as is, with no conversion. Whether an unknown lID yields
        /// null, an empty string or an error is decided by the control.
        /// </summary>
        public string QueryNodeInfo(
            int lID,
            WFVINFOTYPE InfoType)
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("QueryNodeInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = pocx.QueryNodeInfo(lID, InfoType);
            GC.KeepAlive(this);
            return ret;
        }

        /// <summary>
        /// Forwards the node id unchanged. The tooltip colors used come from TooltipTextClr and
        /// TooltipBKClr.
        /// </summary>
        public void PopupToolTip(
            int lID)
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PopupToolTip", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.PopupToolTip(lID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards the node id unchanged. CollapseAllNodes and ExpandAllNodes below act on every
        /// node without an id.
        /// </summary>
        public void ToggleNode(
            int lID)
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ToggleNode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.ToggleNode(lID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Plain forwarder with no parameters or result.
        /// </summary>
        public void CollapseAllNodes()
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CollapseAllNodes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.CollapseAllNodes();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Plain forwarder with no parameters or result.
        /// </summary>
        public void ExpandAllNodes()
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ExpandAllNodes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.ExpandAllNodes();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Plain forwarder. Reload below is a separate call on the control.
        /// </summary>
        public void Clear()
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Clear", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.Clear();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Plain forwarder with no parameters or result.
        /// </summary>
        public void Reload()
        {
            IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Reload", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.Reload();
            GC.KeepAlive(this);
        }

        //---------------------------------------------------------------
        //
        // Properties
        //
        //---------------------------------------------------------------
        [Bindable(BindableSupport.Yes)]
        [DispId(50)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WFVVIEWERMODE ViewerMode
        {
            // Returns the control's current WFVVIEWERMODE without conversion. Like every property
            // here it is hidden from designer serialization, so no value is written into generated
            // form code and it is always read live.
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ViewerMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                WFVVIEWERMODE ret = pocx.ViewerMode;
                GC.KeepAlive(this);
                return ret;
            } 
            // Passes the enum value straight to the control. No range check is made in managed
            // code.
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ViewerMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.ViewerMode = value;
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Boolean property forwarded both ways. The casts to bool in its accessors do not change
        /// the value.
        /// </summary>
        [DispId(51)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ProcessObjectEvents
        {
            // The return MarshalAs attribute declares a one-byte unsigned marshaling for this
            // accessor's bool. The setter carries the matching param attribute.
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ProcessObjectEvents", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool ret = pocx.ProcessObjectEvents;
                GC.KeepAlive(this);
                return (bool)ret;
            } 
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ProcessObjectEvents", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.ProcessObjectEvents = (bool)value;
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Uses the negative stock OLE dispatch id for the border-visible property, not one of the
        /// control's own positive ids.
        /// </summary>
        [DispId(-519)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public bool BorderVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool ret = pocx.BorderVisible;
                GC.KeepAlive(this);
                return (bool)ret;
            } 
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.BorderVisible = (bool)value;
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Declared without override or new, so it hides Control.TabStop. Code holding this object
        /// through a Control reference uses the Windows Forms property, not the ActiveX one.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(-516)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TabStop
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TabStop", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool ret = pocx.TabStop;
                GC.KeepAlive(this);
                return (bool)ret;
            } 
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TabStop", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.TabStop = (bool)value;
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Maps to the stock back-color dispatch id. Both accessors convert at the boundary so
        /// managed callers only see System.Drawing.Color.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(-501)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color ViewBKClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ViewBKClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // GetColorFromOleColor is the AxHost helper that turns the OLE color value from
                // the control into a System.Drawing.Color. The later cast is a no-op.
                System.Drawing.Color ret = GetColorFromOleColor(pocx.ViewBKClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ViewBKClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                // GetOleColorFromColor turns the managed color back into an OLE color value before
                // it is handed to the control.
                pocx.ViewBKClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern as ViewBKClr, using the control's own dispatch id 60.
        /// </summary>
        [DispId(60)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public System.Drawing.Color GridLineClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridLineClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.GridLineClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridLineClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.GridLineClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern. PopupToolTip shows a tooltip drawn with this text color.
        /// </summary>
        [DispId(61)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public System.Drawing.Color TooltipTextClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.TooltipTextClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.TooltipTextClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern, for the tooltip background.
        /// </summary>
        [DispId(62)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public System.Drawing.Color TooltipBKClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipBKClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.TooltipBKClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipBKClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.TooltipBKClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern with dispatch id 63. The value is read and written live through
        /// the control.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(63)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color StationPipeClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationPipeClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.StationPipeClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationPipeClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.StationPipeClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern with dispatch id 64.
        /// </summary>
        [DispId(64)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public System.Drawing.Color StationTextClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.StationTextClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.StationTextClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern with dispatch id 65.
        /// </summary>
        [DispId(65)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public System.Drawing.Color StationProgressClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationProgressClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.StationProgressClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationProgressClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.StationProgressClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern with dispatch id 66.
        /// </summary>
        [DispId(66)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public System.Drawing.Color StationProgressTextClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationProgressTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.StationProgressTextClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationProgressTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.StationProgressTextClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern with dispatch id 67.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(67)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color ObjectProgressClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ObjectProgressClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.ObjectProgressClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ObjectProgressClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.ObjectProgressClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern with dispatch id 68.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(68)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color ObjectProgressTextClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ObjectProgressTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.ObjectProgressTextClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ObjectProgressTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.ObjectProgressTextClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Maps to the stock fore-color dispatch id, alongside the stock back-color id used by
        /// ViewBKClr.
        /// </summary>
        [DispId(-513)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public System.Drawing.Color ObjectTextClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ObjectTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.ObjectTextClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ObjectTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.ObjectTextClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern with dispatch id 69.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(69)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color SelectedObjectTextClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectedObjectTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.SelectedObjectTextClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectedObjectTextClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.SelectedObjectTextClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Same conversion pattern with dispatch id 70.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(70)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color ArrowClr
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArrowClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.Drawing.Color ret = GetColorFromOleColor(pocx.ArrowClr);
                GC.KeepAlive(this);
                return (System.Drawing.Color)ret;
            } 
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArrowClr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.ArrowClr = GetOleColorFromColor(value);
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Read-only and hidden from the property grid through Browsable(false). The value is
        /// whatever the control reports at the moment of the call.
        /// </summary>
        [DispId(80)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int StationWidth
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int ret = pocx.StationWidth;
                GC.KeepAlive(this);
                return (int)ret;
            } 
        }
        /// <summary>
        /// Read-only companion to StationWidth. It also throws InvalidActiveXStateException when no
        /// control exists.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(81)]
        [Browsable(false)]
        public int StationHeight
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int ret = pocx.StationHeight;
                GC.KeepAlive(this);
                return (int)ret;
            } 
        }
        /// <summary>
        /// Read-only and not cached. Each read crosses into the control.
        /// </summary>
        [DispId(82)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int WorkflowWidth
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WorkflowWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int ret = pocx.WorkflowWidth;
                GC.KeepAlive(this);
                return (int)ret;
            } 
        }
        /// <summary>
        /// Read-only companion to WorkflowWidth.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(83)]
        [Browsable(false)]
        public int WorkflowHeight
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WorkflowHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int ret = pocx.WorkflowHeight;
                GC.KeepAlive(this);
                return (int)ret;
            } 
        }
        /// <summary>
        /// Read-only count reported by the control. EnsureStationVisible takes a station index but
        /// does not check it against this value.
        /// </summary>
        [DispId(84)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int StationCount
        {
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StationCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                int ret = pocx.StationCount;
                GC.KeepAlive(this);
                return (int)ret;
            } 
        }
        /// <summary>
        /// Bindable boolean forwarded both ways with one-byte marshaling on its accessors.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(85)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ElasticStations
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ElasticStations", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool ret = pocx.ElasticStations;
                GC.KeepAlive(this);
                return (bool)ret;
            } 
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                IWorkflowView pocx = (IWorkflowView)(this.GetOcx());
                if (pocx == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ElasticStations", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pocx.ElasticStations = (bool)value;
                GC.KeepAlive(this);
            } 
        }
        /// <summary>
        /// Every add goes through Advise and every remove that takes a delegate out goes through
        /// Unadvise. Each add and each such remove therefore moves the shared reference count,
        /// whichever of the five events it belongs to.
        /// </summary>
        public event WorkflowChangedHandler OnWorkflowChanged
        {
            // The handler is combined first and the sink advised second. So by the time the
            // connection exists, the delegate is already in the field the sink reads.
            add
            {
                // Combine returns a new delegate instance. The remove accessor depends on that to
                // detect a real removal.
                pWorkflowChangedHandler = (WorkflowChangedHandler)System.Delegate.Combine(pWorkflowChangedHandler, value);
                // Trace of the shared count: first add with cookie 0 connects and sets the count
                // to 1, and a second add on any of the five events raises it to 2. Removing one
                // leaves 1 and stays connected, and removing the other finds 1 and disconnects.
                this.Advise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount, pIWorkflowViewEventsClass);
            }
            remove
            {
                // The old instance is kept so a reference comparison can tell whether Remove took
                // anything out. Removing a handler that was never added returns the same instance
                // and leaves the count alone.
                WorkflowChangedHandler previous = pWorkflowChangedHandler;
                pWorkflowChangedHandler = (WorkflowChangedHandler)System.Delegate.Remove(pWorkflowChangedHandler, value);
                if (!object.ReferenceEquals(previous, pWorkflowChangedHandler))
                {
                    // Reached only when the list changed, so each counted add is balanced by at
                    // most one Unadvise.
                    this.Unadvise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount);
                }
            }
        }
        /// <summary>
        /// Same pattern as OnWorkflowChanged, sharing the same cookie and count.
        /// </summary>
        public event StationClickedHandler OnStationClicked
        {
            add
            {
                // Combined before Advise, as in the other add accessors.
                pStationClickedHandler = (StationClickedHandler)System.Delegate.Combine(pStationClickedHandler, value);
                this.Advise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount, pIWorkflowViewEventsClass);
            }
            remove
            {
                StationClickedHandler previous = pStationClickedHandler;
                pStationClickedHandler = (StationClickedHandler)System.Delegate.Remove(pStationClickedHandler, value);
                // Reference comparison as in OnWorkflowChanged. An unmatched remove changes
                // nothing.
                if (!object.ReferenceEquals(previous, pStationClickedHandler))
                {
                    this.Unadvise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount);
                }
            }
        }
        /// <summary>
        /// Same pattern, sharing the one connection with the other four events.
        /// </summary>
        public event ObjectClickedHandler OnObjectClicked
        {
            add
            {
                pObjectClickedHandler = (ObjectClickedHandler)System.Delegate.Combine(pObjectClickedHandler, value);
                this.Advise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount, pIWorkflowViewEventsClass);
            }
            remove
            {
                ObjectClickedHandler previous = pObjectClickedHandler;
                pObjectClickedHandler = (ObjectClickedHandler)System.Delegate.Remove(pObjectClickedHandler, value);
                // Only an actual removal reaches Unadvise.
                if (!object.ReferenceEquals(previous, pObjectClickedHandler))
                {
                    this.Unadvise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount);
                }
            }
        }
        /// <summary>
        /// Same pattern, sharing the one connection with the other four events.
        /// </summary>
        public event KeyPressedHandler OnKeyPressed
        {
            add
            {
                pKeyPressedHandler = (KeyPressedHandler)System.Delegate.Combine(pKeyPressedHandler, value);
                this.Advise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount, pIWorkflowViewEventsClass);
            }
            remove
            {
                KeyPressedHandler previous = pKeyPressedHandler;
                pKeyPressedHandler = (KeyPressedHandler)System.Delegate.Remove(pKeyPressedHandler, value);
                // Only an actual removal reaches Unadvise.
                if (!object.ReferenceEquals(previous, pKeyPressedHandler))
                {
                    this.Unadvise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount);
                }
            }
        }
        /// <summary>
        /// Same pattern, sharing the one connection with the other four events.
        /// </summary>
        public event ViewerModeChangedHandler OnViewerModeChanged
        {
            add
            {
                pViewerModeChangedHandler = (ViewerModeChangedHandler)System.Delegate.Combine(pViewerModeChangedHandler, value);
                this.Advise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount, pIWorkflowViewEventsClass);
            }
            remove
            {
                ViewerModeChangedHandler previous = pViewerModeChangedHandler;
                pViewerModeChangedHandler = (ViewerModeChangedHandler)System.Delegate.Remove(pViewerModeChangedHandler, value);
                // Only an actual removal reaches Unadvise.
                if (!object.ReferenceEquals(previous, pViewerModeChangedHandler))
                {
                    this.Unadvise(typeof(IWorkflowViewEvents), ref iCookieIWorkflowViewEvents, ref iCookieIWorkflowViewEventsRefCount);
                }
            }
        }
        /// <summary>
        /// Signature for OnWorkflowChanged, which carries no data.
        /// </summary>
        public delegate void WorkflowChangedHandler();
        /// <summary>
        /// The trailing ref bool is shared by every handler in the list. The value left after the
        /// last handler is what flows back through the sink's ref parameter.
        /// </summary>
        public delegate void StationClickedHandler(
            int lPosX,
            int lPosY,
            int lClickEvent,
            int lStationID,
            ref bool bEnableDefaultProcessing);
        /// <summary>
        /// Same shape as StationClickedHandler, with an object id in place of the station id.
        /// </summary>
        public delegate void ObjectClickedHandler(
            int lPosX,
            int lPosY,
            int lClickEvent,
            int lObjectID,
            ref bool bEnableDefaultProcessing);
        /// <summary>
        /// Key event signature with the same ref flag for default processing.
        /// </summary>
        public delegate void KeyPressedHandler(
            int lVKeyCode,
            int lKeyEvent,
            int lItemID,
            ref bool bEnableDefaultProcessing);
        /// <summary>
        /// Carries only the new mode. The handler can read other state through ViewerMode.
        /// </summary>
        public delegate void ViewerModeChangedHandler(
            WFVVIEWERMODE eNewViewerMode);

        /// <summary>
        /// Implements IWorkflowViewEvents, so the control's connection point calls into this
        /// object. Each call fans out to the matching delegate field on the parent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IWorkflowViewEventsClass : CEventClass, IWorkflowViewEvents
        {
            /// <summary>
            /// Back-reference set once in the constructor. Every Fire method reads the parent's
            /// current delegate fields through it.
            /// </summary>
            public WorkflowView pParent;
            public IWorkflowViewEventsClass(
                WorkflowView pparent)
            {
                // Stores the wrapper that owns the handler lists. The sink keeps no handlers of
                // its own.
                this.pParent = pparent;
            }
            /// <summary>
            /// Called by the control through the event interface. With no handler attached it
            /// returns without invoking anything.
            /// </summary>
            public virtual void FireWorkflowChanged()
            {
                // The field is null when no handler has been added or all were removed, and
                // GetInvocationList would fail on null.
                if (pParent.pWorkflowChangedHandler != null)
                {
                    // GetInvocationList returns an array snapshot. A handler removed while this
                    // loop runs is still called in the current round.
                    foreach (System.Delegate d in pParent.pWorkflowChangedHandler.GetInvocationList())
                    {
                        if (d != null)
                        {
                            // The empty catch drops any exception from one handler, so later
                            // handlers still run and nothing propagates back into the control's
                            // call.
                            try
                            {
                                ((WorkflowChangedHandler)d)();
                            }
                            catch
                            {
                            }
                            
                        }
                    }
                }
                // Keeps the sink reachable until all handlers have returned.
                GC.KeepAlive(this);
            }
            /// <summary>
            /// The ref flag is passed along the chain in order. If the first of two handlers sets
            /// it to false, the second sees false, and false is what the control receives unless
            /// the second sets it back.
            /// </summary>
            public virtual void FireStationClicked(
                int lPosX,
                int lPosY,
                int lClickEvent,
                int lStationID,
                ref bool bEnableDefaultProcessing)
            {
                // Null means no subscriber, so the control's call returns with the flag as the
                // control sent it.
                if (pParent.pStationClickedHandler != null)
                {
                    // Snapshot iteration, as in FireWorkflowChanged.
                    foreach (System.Delegate d in pParent.pStationClickedHandler.GetInvocationList())
                    {
                        if (d != null)
                        {
                            // A handler that throws after changing the flag still leaves the
                            // changed value for later handlers and for the control.
                            try
                            {
                                ((StationClickedHandler)d)(lPosX, lPosY, lClickEvent, lStationID, ref bEnableDefaultProcessing);
                            }
                            catch
                            {
                            }
                            
                        }
                    }
                }
                // Keeps the sink reachable until the fan-out is done.
                GC.KeepAlive(this);
            }
            /// <summary>
            /// Same fan-out and flag passing as FireStationClicked, using the object-click handler
            /// list.
            /// </summary>
            public virtual void FireObjectClicked(
                int lPosX,
                int lPosY,
                int lClickEvent,
                int lObjectID,
                ref bool bEnableDefaultProcessing)
            {
                // Null guard for the case where there is no subscriber.
                if (pParent.pObjectClickedHandler != null)
                {
                    // Snapshot iteration, as in the other Fire methods.
                    foreach (System.Delegate d in pParent.pObjectClickedHandler.GetInvocationList())
                    {
                        if (d != null)
                        {
                            // Exceptions from a handler are discarded so the remaining handlers
                            // still run.
                            try
                            {
                                ((ObjectClickedHandler)d)(lPosX, lPosY, lClickEvent, lObjectID, ref bEnableDefaultProcessing);
                            }
                            catch
                            {
                            }
                            
                        }
                    }
                }
                // Keeps the sink reachable until the fan-out is done.
                GC.KeepAlive(this);
            }
            /// <summary>
            /// Same fan-out for key events. The ref flag is shared across handlers as described for
            /// FireStationClicked.
            /// </summary>
            public virtual void FireKeyPressed(
                int lVKeyCode,
                int lKeyEvent,
                int lItemID,
                ref bool bEnableDefaultProcessing)
            {
                // Null guard for the case where there is no subscriber.
                if (pParent.pKeyPressedHandler != null)
                {
                    // Snapshot iteration, as in the other Fire methods.
                    foreach (System.Delegate d in pParent.pKeyPressedHandler.GetInvocationList())
                    {
                        if (d != null)
                        {
                            // Exceptions from a handler are discarded so the remaining handlers
                            // still run.
                            try
                            {
                                ((KeyPressedHandler)d)(lVKeyCode, lKeyEvent, lItemID, ref bEnableDefaultProcessing);
                            }
                            catch
                            {
                            }
                            
                        }
                    }
                }
                // Keeps the sink reachable until the fan-out is done.
                GC.KeepAlive(this);
            }
            /// <summary>
            /// Passes the new mode to each handler. There is no ref flag, so handlers cannot
            /// influence the control here.
            /// </summary>
            public virtual void FireViewerModeChanged(
                WFVVIEWERMODE eNewViewerMode)
            {
                // Null guard for the case where there is no subscriber.
                if (pParent.pViewerModeChangedHandler != null)
                {
                    // Snapshot iteration, as in the other Fire methods.
                    foreach (System.Delegate d in pParent.pViewerModeChangedHandler.GetInvocationList())
                    {
                        if (d != null)
                        {
                            // Exceptions from a handler are discarded so the remaining handlers
                            // still run.
                            try
                            {
                                ((ViewerModeChangedHandler)d)(eNewViewerMode);
                            }
                            catch
                            {
                            }
                            
                        }
                    }
                }
                // Keeps the sink reachable until the fan-out is done.
                GC.KeepAlive(this);
            }
        }

            /// <summary>
            /// ICmnVisual member. It casts the same instance to ICmnVisual instead of
            /// IWorkflowView, and passes the argument through
            /// ICmnVisualConvertInParameter.ObjectToObject before forwarding.
            /// </summary>
            public virtual void Int_Attach(
            object IproObject)
        {
            // The cast goes to the common interface, so this works for any control that GetOcx
            // returns and that implements ICmnVisual.
            ICmnVisual pocx = (ICmnVisual)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Int_Attach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The converted object goes to the control's Int_Attach. Int_Detach below takes no
            // argument.
            pocx.Int_Attach((object)ICmnVisualConvertInParameter.ObjectToObject((object)IproObject));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Virtual ICmnVisual forwarder with the same null guard and keep-alive as the other
        /// methods.
        /// </summary>
        public virtual void Int_Detach()
        {
            ICmnVisual pocx = (ICmnVisual)(this.GetOcx());
            if (pocx == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Int_Detach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pocx.Int_Detach();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Connects the sink when no cookie exists; otherwise it only counts another subscription.
        /// The ref parameters are the shared cookie and count fields, so every event's add accessor
        /// updates the same two values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(
            System.Type type,
            ref int iCookie,
            ref int iRefCount,
            object pEvents)
        {
            // Locks on this wrapper so that Advise and Unadvise never interleave their read and
            // update of the cookie and count.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A cookie of 0 means not connected. Only then is the connection point looked up
                // and the sink advised.
                if (iCookie == 0)
                {
                    IConnectionPoint point = null;
                    // The GUID of the event interface type identifies which connection point the
                    // control should return.
                    System.Guid guid = type.GUID;
                    ((IConnectionPointContainer)(this.GetOcx())).FindConnectionPoint(ref guid, out point);
                    // The control hands back a cookie that Unadvise needs later to disconnect this
                    // same sink.
                    point.Advise(pEvents, out iCookie);
                    // Releases this wrapper's reference to the connection point object. The sink
                    // stays connected through the cookie.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(point);
                    // If the control returned a zero cookie, the count is not raised, and the next
                    // add tries to connect again.
                    if (iCookie != 0)
                    {
                        iRefCount++;
                    }
                }
                else
                {
                    // Already connected, so this subscription is only counted.
                    iRefCount++;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Disconnects the sink only when exactly one counted subscription remains and a cookie
        /// exists, then lowers the count. It uses the same lock as Advise.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(
            System.Type type,
            ref int iCookie,
            ref int iRefCount)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The count is still decremented when no cookie exists; the remove accessors call
                // this only for a handler they actually removed.
                if ((iCookie != 0) && (iRefCount == 1))
                {
                    IConnectionPoint point = null;
                    System.Guid guid = type.GUID;
                    ((IConnectionPointContainer)(this.GetOcx())).FindConnectionPoint(ref guid, out point);
                    // Disconnects using the cookie saved by Advise, then releases the connection
                    // point reference.
                    point.Unadvise(iCookie);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(point);
                    // Resets the cookie so the next Advise call connects afresh.
                    iCookie = 0;
                }
                // This runs on every call, whether or not the connection was torn down.
                iRefCount += -1;
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates the ActiveX instance inside a CActivationContext. The context is created before
        /// base.CreateInstanceCore runs and disposed once afterwards on either path.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override object CreateInstanceCore(System.Guid clsid)
        {
            // Declared outside the try so both the finally block and the code after it can reach
            // the same object.
            CActivationContext context = default(CActivationContext);
            object ret;
            CActivationContext ctx = new CActivationContext();
            bool success = false;
            try
            {
                context = ctx;
                GC.KeepAlive(this);
                // AxHost creates the control from the class id given to the base constructor.
                ret = base.CreateInstanceCore(clsid);
                success = true;
            }
            finally
            {
                // Runs only when creation threw. The exception then leaves the method, so the
                // dispose after the finally block is skipped and the context is disposed exactly
                // once.
                if (!success)
                {
                    ((IDisposable)(context)).Dispose();
                }
            }
            ((IDisposable)(context)).Dispose();
            // On success the context has been disposed by the line above before the new instance
            // is returned.
            return ret;
        }
        /// <summary>
        /// Window procedure override that singles out two messages by number. Everything else keeps
        /// AxHost's normal processing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void WndProc(
            ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_MEASUREITEM:
                case WM_NOTIFY:
                    // DefWndProc skips AxHost.WndProc, so AxHost's own handling of these two
                    // messages does not run for this control.
                    this.DefWndProc(ref m);
                    break;
                default:
                    // All other messages take the normal AxHost path.
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
