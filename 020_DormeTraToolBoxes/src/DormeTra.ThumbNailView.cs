/*
 * Wraps an ActiveX thumbnail-view control for Windows Forms in two directions. Each method and
 * property fetches the live control with GetOcx and throws InvalidActiveXStateException when there
 * is none. Otherwise it forwards the call and keeps the wrapper reachable until the call returns.
 * For events, adding a handler stores it in a delegate field and calls Advise, which connects one
 * of two nested sink objects to the control's connection point on first use and only counts later
 * subscriptions. When the control fires, the sink walks the parent's delegate field and calls each
 * handler; removing handlers calls Unadvise, which disconnects once the shared count is at one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace DormeTra.ToolBoxes
{
    /// <summary>
    /// Hosts the control whose class id string is handed to the AxHost base, and exposes the
    /// thumbnail interface, the shared visual and UI-helper interfaces, and six events bridged from
    /// two connection points. The toolbox and design-time attributes make it show up in the Windows
    /// Forms designer.
    /// </summary>
    [ToolboxItem(true)]
[DesignTimeVisible(true)]
public class ThumbnailView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
{
    /// <summary>
    /// Signature of the page-removal event. Cancel is passed by reference through every handler in
    /// list order, so each sees the value the previous one left, and the last value goes back to
    /// the control.
    /// </summary>
    public delegate void RemovePagesHandler(object Document, ref bool Cancel);
    
    /// <summary>
    /// Connection cookie for the page-event sink; zero means not connected. Advise and Unadvise
    /// read and write it only while holding the lock on this instance.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int iCookieIThumbnailViewEvents;
    /// <summary>
    /// Number of live subscriptions sharing the page-event connection. Advise adds one per
    /// subscribe that has a nonzero cookie, and Unadvise subtracts one per call.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int iCookieIThumbnailViewEventsRefCount;
    /// <summary>
    /// Sink object handed to the control's page-event connection point. It is created once in the
    /// constructor and reused for every connect, so reconnecting after a full disconnect registers
    /// the same object again.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal IThumbnailViewEventsClass pIThumbnailViewEventsClass;
    
    /// <summary>
    /// Cookie for the single connection shared by all five UI-helper callback events; zero means
    /// none of them is connected.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal int iCookieICmnVisualUIHelperCallback;
    /// <summary>
    /// Shared subscription count for the five callback events. For example, one OnSetHelp handler
    /// and one OnSetToolTip handler give a count of 2 over one connection.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int iCookieICmnVisualUIHelperCallbackRefCount;
    /// <summary>
    /// Sink for the UI-helper callbacks; each of its Fire methods reads one of the five handler
    /// fields below.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;
    
    
    /// <summary>
    /// Combined OnRemovePages handlers, null while none are attached; the sink checks for null
    /// before firing.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal RemovePagesHandler pRemovePagesHandler;
    
    /// <summary>
    /// The five callback handler fields are multicast delegates built by Combine and Remove in the
    /// event accessors, and each is read by the matching Fire method of the callback sink.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;
    /// <summary>
    /// Passes the control's class id to AxHost, which uses it when the control instance is created.
    /// </summary>
    public ThumbnailView ()
    : base("C293C203-79B4-45AC-8433-278CEFEC5B74"){
        // Stays false until every field below is set. If any step throws, the finally disposes the
        // partly built control before the exception leaves the constructor.
        bool callFinalize = false;
        try{
            iCookieIThumbnailViewEvents=0;
            iCookieIThumbnailViewEventsRefCount=0;
            pRemovePagesHandler=null;
            // The sink keeps a reference to this instance so its Fire method can read
            // pRemovePagesHandler when the control calls back.
            pIThumbnailViewEventsClass=new IThumbnailViewEventsClass(this);
            iCookieICmnVisualUIHelperCallback=0;
            iCookieICmnVisualUIHelperCallbackRefCount=0;
            pSetMessageStringHandler=null;
            pSetHelpHandler=null;
            pSetToolTipHandler=null;
            pEnterModalHandler=null;
            pLeaveModalHandler=null;
            pICmnVisualUIHelperCallbackClass=new ICmnVisualUIHelperCallbackClass(this);
            // Reached only when nothing above threw, which tells the finally not to dispose.
            callFinalize=true;
        }finally{
            if (!callFinalize) {
                Dispose(true);
            }
        }
    }
    /// <summary>
    /// Converts the object with IThumbnailViewConvertInParameter.ObjectToObject and hands it to the
    /// control through the thumbnail interface; it throws when no control instance exists yet.
    /// </summary>
    public void Attach (object IproObject) { 
        // GetOcx yields null when no control instance exists, which is why every wrapper checks it
        // before calling.
        IThumbnailView _Ocx = (IThumbnailView)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.Attach((object)IThumbnailViewConvertInParameter.ObjectToObject(IproObject));
        // Keeps this wrapper reachable until the COM call has returned, so it cannot be collected
        // or finalized while the control is still working on its behalf.
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Counterpart of Attach on the same thumbnail interface, taking no arguments.
    /// </summary>
    public void Detach () { 
        IThumbnailView _Ocx = (IThumbnailView)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.Detach();
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Forwards straight to the control's UpdateCtrl with the same null check and lifetime guard as
    /// the other wrappers.
    /// </summary>
    public void UpdateCtrl () { 
        IThumbnailView _Ocx = (IThumbnailView)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("UpdateCtrl", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.UpdateCtrl();
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Queries a command by integer id through the shared UI-helper interface. Enabled comes before
    /// Checked here, the reverse of the typed overload below, so callers switching overloads must
    /// swap arguments.
    /// </summary>
    public virtual void GetCommandState (int CommandID, ref bool Enabled, ref bool Checked) { 
        ICmnVisualUIHelper _Ocx = (ICmnVisualUIHelper)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.GetCommandState(CommandID, ref Enabled, ref Checked);
        GC.KeepAlive(this);
        }
    /// <summary>
    /// Typed overload on the thumbnail interface, taking Checked before Enabled. Both are passed to
    /// the control as out, so their incoming values are never sent, and only what the control
    /// writes comes back.
    /// </summary>
    public void GetCommandState (THUMBNAILVIEWCOMMAND Command, ref bool Checked, ref bool Enabled) { 
        IThumbnailView _Ocx = (IThumbnailView)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.GetCommandState(Command, out Checked, out Enabled);
        GC.KeepAlive(this);
        }
    /// <summary>
    /// Runs a command by integer id through the UI-helper interface, while the enum overload below
    /// goes through the thumbnail interface instead; both throw when no control instance exists.
    /// </summary>
    public virtual void ExecuteCommand (int CommandID) { 
        ICmnVisualUIHelper _Ocx = (ICmnVisualUIHelper)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.ExecuteCommand(CommandID);
        GC.KeepAlive(this);
    }
    public void ExecuteCommand (THUMBNAILVIEWCOMMAND Command) { 
        IThumbnailView _Ocx = (IThumbnailView)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.ExecuteCommand(Command);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// The DispId ties the property to the control's dispatch member. Hidden serialization keeps
    /// the designer from writing it into generated code, so a value chosen at design time is not
    /// saved there.
    /// </summary>
    [System.Runtime.InteropServices.DispId(105)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public UNITTYPE MeasurementUnits {
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("MeasurementUnits", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            // Read fresh from the control on every get; the wrapper caches nothing, so the value
            // reflects whatever the control currently holds.
            UNITTYPE _RetVal = _Ocx.MeasurementUnits;
            GC.KeepAlive(this);
            return _RetVal;
        }
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("MeasurementUnits", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.MeasurementUnits = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Browsable(false) hides this flag from the property grid, unlike its neighbours. The U1
    /// marshalling on both accessors carries the bool as a single byte.
    /// </summary>
    [System.Runtime.InteropServices.DispId(106)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Browsable(false)]
    public bool EnableAlphaBlend {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnableAlphaBlend", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            bool _RetVal = _Ocx.EnableAlphaBlend;
            GC.KeepAlive(this);
            return _RetVal;
        }
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnableAlphaBlend", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.EnableAlphaBlend = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Same get/set shape as the other flags, but visible in the property grid and marked bindable
    /// for data binding.
    /// </summary>
    [System.Runtime.InteropServices.DispId(107)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public bool EnableTooltips {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnableTooltips", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            bool _RetVal = _Ocx.EnableTooltips;
            GC.KeepAlive(this);
            return _RetVal;
        }
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnableTooltips", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.EnableTooltips = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Uses a negative DispId, unlike the control's own numbered properties; the getter and setter
    /// still go through the thumbnail interface like the rest.
    /// </summary>
    [System.Runtime.InteropServices.DispId(-519)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public bool BorderVisible {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            bool _RetVal = _Ocx.BorderVisible;
            GC.KeepAlive(this);
            return _RetVal;
        }
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.BorderVisible = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Converts between the control's OLE colour value and System.Drawing.Color on every get and
    /// set through AxHost's helpers, so callers never handle the raw OLE value.
    /// </summary>
    [System.Runtime.InteropServices.DispId(-501)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public System.Drawing.Color BackgroundColor {
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("BackgroundColor", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            System.Drawing.Color _RetVal = AxHost.GetColorFromOleColor(_Ocx.BackgroundColor);
            GC.KeepAlive(this);
            return _RetVal;
        }
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("BackgroundColor", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.BackgroundColor = AxHost.GetOleColorFromColor(value);
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Flag forwarded to the control on each set and read back from it on each get, with no local
    /// copy.
    /// </summary>
    [System.Runtime.InteropServices.DispId(108)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public bool EnableMulticolumn {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnableMulticolumn", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            bool _RetVal = _Ocx.EnableMulticolumn;
            GC.KeepAlive(this);
            return _RetVal;
        }
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnableMulticolumn", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.EnableMulticolumn = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Another bindable flag with the same null check, one-byte marshalling and lifetime guard.
    /// </summary>
    [System.Runtime.InteropServices.DispId(109)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public bool EnablePageDrag {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnablePageDrag", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            bool _RetVal = _Ocx.EnablePageDrag;
            GC.KeepAlive(this);
            return _RetVal;
        }
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnablePageDrag", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.EnablePageDrag = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Kept apart from EnablePageDropFromOtherDocument. Each of these two flags is read and written
    /// on the control independently, so setting one leaves the other unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DispId(110)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public bool EnablePageDropFromSameDocument {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnablePageDropFromSameDocument", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            bool _RetVal = _Ocx.EnablePageDropFromSameDocument;
            GC.KeepAlive(this);
            return _RetVal;
        }
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnablePageDropFromSameDocument", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.EnablePageDropFromSameDocument = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Counterpart of the same-document flag above, with its own DispId on the control.
    /// </summary>
    [System.Runtime.InteropServices.DispId(111)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public bool EnablePageDropFromOtherDocument {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnablePageDropFromOtherDocument", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            bool _RetVal = _Ocx.EnablePageDropFromOtherDocument;
            GC.KeepAlive(this);
            return _RetVal;
        }
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnablePageDropFromOtherDocument", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.EnablePageDropFromOtherDocument = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Uses the same OLE colour conversion as BackgroundColor but maps to a separate property on
    /// the control.
    /// </summary>
    [System.Runtime.InteropServices.DispId(112)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public System.Drawing.Color IconBackgroundColor {
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("IconBackgroundColor", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            System.Drawing.Color _RetVal = AxHost.GetColorFromOleColor(_Ocx.IconBackgroundColor);
            GC.KeepAlive(this);
            return _RetVal;
        }
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("IconBackgroundColor", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.IconBackgroundColor = AxHost.GetOleColorFromColor(value);
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Flag passed through unchanged. Like the others it throws InvalidActiveXStateException if
    /// read or written before the control instance exists.
    /// </summary>
    [System.Runtime.InteropServices.DispId(113)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
    public bool OneClickActivate {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("OneClickActivate", AxHost.ActiveXInvokeKind.PropertyGet);
            }
            bool _RetVal = _Ocx.OneClickActivate;
            GC.KeepAlive(this);
            return _RetVal;
        }
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set {
            IThumbnailView _Ocx = (IThumbnailView)GetOcx();
            if (_Ocx == null) {
                throw new AxHost.InvalidActiveXStateException("OneClickActivate", AxHost.ActiveXInvokeKind.PropertySet);
            }
            _Ocx.OneClickActivate = value;
            GC.KeepAlive(this);
        }
        }
    /// <summary>
    /// Goes through the ICmnVisual interface and its own ICmnVisualConvertInParameter converter, a
    /// different interface and converter from Attach. It is virtual, so a subclass can override it.
    /// </summary>
    public virtual void Int_Attach (object IproObject) { 
        ICmnVisual _Ocx = (ICmnVisual)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("Int_Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.Int_Attach((object)ICmnVisualConvertInParameter.ObjectToObject(IproObject));
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Detach counterpart on the ICmnVisual interface.
    /// </summary>
    public virtual void Int_Detach () { 
        ICmnVisual _Ocx = (ICmnVisual)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("Int_Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.Int_Detach();
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Returns the handle the control gives back, unchanged; nothing in this wrapper frees it.
    /// </summary>
    public virtual IntPtr GetMenu (int CommandID) { 
        ICmnVisualUIHelper _Ocx = (ICmnVisualUIHelper)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("GetMenu", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        IntPtr _RetVal = _Ocx.GetMenu(CommandID);
        GC.KeepAlive(this);
        return _RetVal;
    }
    /// <summary>
    /// Passes the control's string through unchanged, including a null if the control returns one.
    /// </summary>
    public virtual string GetMenuString (int CommandID) { 
        ICmnVisualUIHelper _Ocx = (ICmnVisualUIHelper)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("GetMenuString", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        string _RetVal = _Ocx.GetMenuString(CommandID);
        GC.KeepAlive(this);
        return _RetVal;
    }
    /// <summary>
    /// Same shape as GetMenuString, but calls the control's message-string query for the command
    /// id.
    /// </summary>
    public virtual string GetMessageString (int CommandID) { 
        ICmnVisualUIHelper _Ocx = (ICmnVisualUIHelper)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("GetMessageString", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        string _RetVal = _Ocx.GetMessageString(CommandID);
        GC.KeepAlive(this);
        return _RetVal;
    }
    /// <summary>
    /// Forwards the id to the control unchanged; no range check is made here.
    /// </summary>
    public virtual void SetUILang (int lID) { 
        ICmnVisualUIHelper _Ocx = (ICmnVisualUIHelper)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("SetUILang", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.SetUILang(lID);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Pairs a command id with a help id on the control; both integers pass through unchanged.
    /// </summary>
    public virtual void SetCommandHelpID (int CommandID, int HelpID) { 
        ICmnVisualUIHelper _Ocx = (ICmnVisualUIHelper)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("SetCommandHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.SetCommandHelpID(CommandID, HelpID);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Sets a single help id on the control through the UI-helper interface.
    /// </summary>
    public virtual void SetHelpID (int HelpID) { 
        ICmnVisualUIHelper _Ocx = (ICmnVisualUIHelper)GetOcx();
        if (_Ocx == null) {
            throw new AxHost.InvalidActiveXStateException("SetHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        _Ocx.SetHelpID(HelpID);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Every add advises and every remove that takes a handler out unadvises, so a handler detached
    /// more often than attached leaves the shared count alone.
    /// </summary>
    public event RemovePagesHandler OnRemovePages {
        // Combine runs before Advise, so the handler is already in place if the control fires
        // during connection. The first add connects with a count of 1; a second add only raises
        // the count to 2.
        add{
            pRemovePagesHandler=(RemovePagesHandler)MulticastDelegate.Combine(pRemovePagesHandler,value);
            Advise(typeof(IThumbnailViewEvents), ref iCookieIThumbnailViewEvents, ref iCookieIThumbnailViewEventsRefCount, (object)pIThumbnailViewEventsClass);
        }
        remove{
            // Saves the old delegate so a reference comparison can tell whether Remove took a
            // handler out. Delegates are immutable, so Remove returns the same instance when value
            // was not attached.
            RemovePagesHandler previous = pRemovePagesHandler;
            pRemovePagesHandler=(RemovePagesHandler)MulticastDelegate.Remove(pRemovePagesHandler,value);
            if (!object.ReferenceEquals(previous, pRemovePagesHandler)) {
                Unadvise(typeof(IThumbnailViewEvents), ref iCookieIThumbnailViewEvents, ref iCookieIThumbnailViewEventsRefCount);
            }
        }
        }
    /// <summary>
    /// All five callback events share one cookie and count. Attaching OnSetHelp connects with a
    /// count of 1, and attaching OnEnterModal makes it 2. Removing OnSetHelp drops it to 1, then
    /// removing OnEnterModal disconnects and resets the cookie and count to 0.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString {
        add{
            pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)MulticastDelegate.Combine(pSetMessageStringHandler, value);
            Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
        }
        remove{
            ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = pSetMessageStringHandler;
            pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)MulticastDelegate.Remove(pSetMessageStringHandler, value);
            if (!object.ReferenceEquals(previous, pSetMessageStringHandler)) {
                Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        }
    /// <summary>
    /// Shares the callback connection above; a removal that takes nothing out leaves the shared
    /// count untouched.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp {
        add{
            pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)MulticastDelegate.Combine(pSetHelpHandler, value);
            Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
        }
        remove{
            ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = pSetHelpHandler;
            pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)MulticastDelegate.Remove(pSetHelpHandler, value);
            if (!object.ReferenceEquals(previous, pSetHelpHandler)) {
                Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        }
    /// <summary>
    /// Same shared connection; the sink passes ToolTip by reference so handlers can supply the
    /// text.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip {
        add{
            pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)MulticastDelegate.Combine(pSetToolTipHandler, value);
            Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
        }
        remove{
            ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = pSetToolTipHandler;
            pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)MulticastDelegate.Remove(pSetToolTipHandler, value);
            if (!object.ReferenceEquals(previous, pSetToolTipHandler)) {
                Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        }
    /// <summary>
    /// Same shared connection; handlers receive Cancel by reference through the sink.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal {
        add{
            pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)MulticastDelegate.Combine(pEnterModalHandler, value);
            Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
        }
        remove{
            ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = pEnterModalHandler;
            pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)MulticastDelegate.Remove(pEnterModalHandler, value);
            if (!object.ReferenceEquals(previous, pEnterModalHandler)) {
                Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        }
    /// <summary>
    /// Last of the five events on the shared callback connection, with no arguments.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal {
        add{
            pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)MulticastDelegate.Combine(pLeaveModalHandler, value);
            Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
        }
        remove{
            ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = pLeaveModalHandler;
            pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)MulticastDelegate.Remove(pLeaveModalHandler, value);
            if (!object.ReferenceEquals(previous, pLeaveModalHandler)) {
                Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        }
    /// <summary>
    /// Locks on this instance so concurrent adds cannot both see a zero cookie and connect twice.
    /// On first use it finds the connection point by the interface type's GUID, subscribes the sink
    /// and releases the point's runtime wrapper. Later calls only raise the count.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents) {
        System.Threading.Monitor.Enter(this);
        try{
            if (iCookie == 0) {
                System.Runtime.InteropServices.ComTypes.IConnectionPoint cp = null;
                System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
                Guid iid = type.GUID;
                cpc.FindConnectionPoint(ref iid, out cp);
                // The cookie is written straight into the caller's field through the ref
                // parameter.
                cp.Advise(pEvents, out iCookie);
                // Releases only the runtime wrapper for the connection point; the subscription
                // itself stays registered under the cookie.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(cp);
                // A zero cookie leaves the count unchanged, so the next add tries to connect
                // again.
                if (iCookie != 0) {
                    iRefCount=iRefCount+1;
                }             
            }else {
                // Already connected, so this just counts one more subscriber on the existing
                // connection.
                iRefCount=iRefCount+1;
            }
        }finally{
            System.Threading.Monitor.Exit(this);
        }
    }
    /// <summary>
    /// Disconnects only when connected and this is the last subscriber, with the count exactly 1.
    /// It then clears the cookie so a later Advise reconnects.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Unadvise(Type type, ref int iCookie, ref int iRefCount) {
        System.Threading.Monitor.Enter(this);
        try{
            if ((iCookie != 0) && (iRefCount == 1)) {
                System.Runtime.InteropServices.ComTypes.IConnectionPoint cp=null;
                System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
                Guid iid = type.GUID;
                cpc.FindConnectionPoint(ref iid, out cp);
                cp.Unadvise(iCookie);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(cp);
                iCookie = 0;
            }
            // The count drops by one on every call, whether or not a disconnect happened above.
            iRefCount=iRefCount+-1;
        }finally{
            System.Threading.Monitor.Exit(this);
        }
    }
    /// <summary>
    /// Wraps control creation in a CActivationContext that is disposed exactly once on either path.
    /// If base.CreateInstanceCore throws, the finally disposes it; on success the flag skips the
    /// finally and the call after it disposes instead.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override object CreateInstanceCore (Guid clsid) {
        CActivationContext ctx = new CActivationContext();
        object _RetVal;
        bool callFinalize=false;
        try{
            GC.KeepAlive(this);
            _RetVal=base.CreateInstanceCore(clsid);
            callFinalize=true;
        }finally{
            if (!callFinalize) {
                ((IDisposable)ctx).Dispose();
            }
        }
        ((IDisposable)ctx).Dispose();
        return _RetVal;
    }
    /// <summary>
    /// The two listed messages go to DefWndProc and return, so AxHost's base handling never sees
    /// them. Every other message takes the normal base path.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void WndProc (ref Message m) {
        switch (m.Msg) { 
            case (int)0x2C:		//WM_MEASUREITEM
                DefWndProc(ref m);
                return;
            case (int)0x4e:		//WM_NOTIFY
                DefWndProc(ref m);
                return;
        }
        base.WndProc(ref m);
    }
    /// <summary>
    /// Sink registered through Advise for the page events; its method is what the control calls
    /// through the connection point.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IThumbnailViewEventsClass : CEventClass, IThumbnailViewEvents
    {
        public ThumbnailView pParent;
        public IThumbnailViewEventsClass(ThumbnailView pparent) {
            pParent = pparent;
        }
        /// <summary>
        /// Each handler runs inside its own empty catch, so a throwing handler neither stops later
        /// handlers nor reaches the control. Document is passed to every handler through
        /// CEventClass.AddRef and the out-parameter converter. CEventClass.Release(Document) runs
        /// once after the loop, even when no handler is attached.
        /// </summary>
        public virtual void FireRemovePages (Object Document, ref System.Boolean Cancel) { 
            if (pParent.pRemovePagesHandler != null) {
                // GetInvocationList returns a copy, so handlers added or removed while firing take
                // effect only at the next event.
                foreach (RemovePagesHandler h in pParent.pRemovePagesHandler.GetInvocationList()){
                    if (h != null) {
                        try{
                            h(IThumbnailViewEventsConvertOutParameter.ObjectToObject(CEventClass.AddRef(Document)), ref Cancel);
                        } 
                        catch{
                        }
                    }
                }
            }
            CEventClass.Release(Document);
            GC.KeepAlive(this);}
    }

    /// <summary>
    /// Sink for the five UI-helper callbacks. It is connected once through the shared cookie and
    /// dispatches to whichever handler fields are set.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
    {
        public ThumbnailView pParent;
        public ICmnVisualUIHelperCallbackClass(ThumbnailView pparent) {
            pParent = pparent;
        }
        /// <summary>
        /// Calls each message-string handler in list order, with exceptions from any of them
        /// swallowed.
        /// </summary>
        public virtual void FireSetMessageString (System.String MessageString) { 
            if (pParent.pSetMessageStringHandler != null) {
                foreach (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler h in pParent.pSetMessageStringHandler.GetInvocationList()){
                    if (h != null) {
                        try{
                            h(MessageString);
                        } 
                        catch{
                        }
                    }
                }
            }
            GC.KeepAlive(this);}
        /// <summary>
        /// Same dispatch pattern for the help id; a null handler field means nothing is called.
        /// </summary>
        public virtual void FireSetHelp (System.Int32 ID) { 
            if (pParent.pSetHelpHandler != null) {
                foreach (ICmnVisualUIHelperCallbackEvents.SetHelpHandler h in pParent.pSetHelpHandler.GetInvocationList()){
                    if (h != null) {
                        try{
                            h(ID);
                        } 
                        catch{
                        }
                    }
                }
            }
            GC.KeepAlive(this);}
        /// <summary>
        /// ToolTip is shared by reference across handlers. With two handlers the second sees the
        /// first's text, and whatever it leaves goes back to the control.
        /// </summary>
        public virtual void FireSetToolTip (System.Int32 ID, ref System.String ToolTip) { 
            if (pParent.pSetToolTipHandler != null) {
                foreach (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler h in pParent.pSetToolTipHandler.GetInvocationList()){
                    if (h != null) {
                        try{
                            h(ID, ref ToolTip);
                        } 
                        catch{
                        }
                    }
                }
            }
            GC.KeepAlive(this);}
        /// <summary>
        /// Cancel flows through every handler in order, and the final value returns to the control
        /// even if a later handler threw.
        /// </summary>
        public virtual void FireEnterModal (ref System.Boolean Cancel) { 
            if (pParent.pEnterModalHandler != null) {
                foreach (ICmnVisualUIHelperCallbackEvents.EnterModalHandler h in pParent.pEnterModalHandler.GetInvocationList()){
                    if (h != null) {
                        try{
                            h(ref Cancel);
                        } 
                        catch{
                        }
                    }
                }
            }
            GC.KeepAlive(this);}
        /// <summary>
        /// Handlers take no arguments; each is still isolated by its own empty catch.
        /// </summary>
        public virtual void FireLeaveModal () { 
            if (pParent.pLeaveModalHandler != null) {
                foreach (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler h in pParent.pLeaveModalHandler.GetInvocationList()){
                    if (h != null) {
                        try{
                            h();
                        } 
                        catch{
                        }
                    }
                }
            }
            GC.KeepAlive(this);}
    }
}
}
