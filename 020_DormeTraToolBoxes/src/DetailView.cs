/*
 * Wraps an ActiveX control as a Windows Forms control. Each public method or property gets the
 * live instance through GetOcx, casts it to IDetailView, ICmnVisual or ICmnVisualUIHelper and
 * forwards the call, throwing InvalidActiveXStateException when no instance exists yet. Events run
 * the other way: adding a handler stores it in a per-event delegate field and calls Advise, which
 * connects one of two nested sink objects to the control's connection point. The control then
 * calls that sink's Fire methods, which run the stored handlers one at a time. Each event
 * interface keeps its own cookie and reference count under a lock on the control, so its
 * connection opens on the first add and closes when the count drops from one.
 */
namespace DormeTra.ToolBoxes;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;

/// <summary>
///  System.Windows.Forms.AxHost.AxHost 是一个抽象基类，用于托管 ActiveX 控件，并将其封装在一个 .NET 类中以方便使用。
///  System.Windows.Forms.AxHost.AxHost 主要是使用 System.Windows.Forms.AxHost.CreateWithInstanceCore 或
///  System.Windows.Forms.AxHost.CreateWithClsidCore 将基础控件实例化，然后在控件上下文（例如窗体项目
///  或另一个窗口）中托管该控件。
/// 
///  System.Windows.Forms.AxHost.AxHost 提供设置 ActiveX 控件属性、调用方法和处理事件的功能。所有公共和
///  受保护的 System.Windows.Forms.AxHost.AxHost 方法都会自动代理到其托管的控件。 此外，.NET 类型系统还
///  可以在其事件接口定义的基础上公开类型化事件。 （这样做是为了支持互操作，将事件接口转换为 .NET 事件，以及支持.NET
///  的事件绑定功能。）
/// </summary>
[DesignTimeVisible(true)]
[ToolboxItem(true)]
public class DetailView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
{
    /// <summary>
    /// Win32 message ids that WndProc sends straight to DefWndProc instead of through AxHost's own
    /// handling.
    /// </summary>
    private const int WM_MEASUREITEM = 0x002C;
    private const int WM_NOTIFY = 0x004E;

    /// <summary>
    /// The constructor only passes AxHost the class id string; no control instance exists here, so
    /// every forwarding member below throws until AxHost has created one.
    /// </summary>
    public DetailView() : base("81C7A47B-9174-4EB8-9739-878BD93D0E02")
    {
        // Stays false if any field setup or sink construction throws, so the finally block can
        // tell a failed construction from a normal one.
        var initialized = false;
        try
        {
            // Zero cookies and zero counts mark both connections as closed; the first Advise call
            // for each interface opens it.
            this.iCookieIDetailViewEvents = 0;
            this.iCookieIDetailViewEventsRefCount = 0;
            this.pRemovePagesHandler = null;
            // The sink is built once and passed to every Advise call for IDetailViewEvents, so all
            // adds share the same COM-visible object.
            this.pIDetailViewEventsClass = new IDetailViewEventsClass(this);

            this.iCookieICmnVisualUIHelperCallback = 0;
            this.iCookieICmnVisualUIHelperCallbackRefCount = 0;
            this.pSetMessageStringHandler = null;
            this.pSetHelpHandler = null;
            this.pSetToolTipHandler = null;
            this.pEnterModalHandler = null;
            this.pLeaveModalHandler = null;
            // One sink serves all five callback events; it is passed to every Advise call for
            // ICmnVisualUIHelperCallback.
            this.pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
            initialized = true;
        }
        finally
        {
            if (!initialized)
            {
                // Releases what AxHost set up for this partly built object before the exception
                // leaves the constructor; on success nothing is disposed here.
                base.Dispose(true);
            }
        }
    }
    
    /// <summary>
    /// Connection-point cookie for IDetailViewEvents; zero means the sink is not connected. Advise
    /// and Unadvise read and write it by reference under the lock on this object.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIDetailViewEvents;

    /// <summary>
    /// Number of handler adds counted against the IDetailViewEvents connection; Unadvise
    /// disconnects only when this is 1 before its decrement.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIDetailViewEventsRefCount;

    /// <summary>
    /// Sink handed to the connection point; it reaches pRemovePagesHandler through its back
    /// reference to this control.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IDetailViewEventsClass pIDetailViewEventsClass;

    /// <summary>
    /// Shared cookie for OnSetMessageString, OnSetHelp, OnSetToolTip, OnEnterModal and
    /// OnLeaveModal; one connection serves all five.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieICmnVisualUIHelperCallback;

    /// <summary>
    /// Counts adds across all five callback events together, not per event, so the connection stays
    /// open while any of them still holds a counted handler.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieICmnVisualUIHelperCallbackRefCount;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;

    /// <summary>
    /// Multicast delegate behind OnRemovePages; null when no handler is attached, which
    /// FireRemovePages checks before invoking anything.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal RemovePagesHandler pRemovePagesHandler;

    /// <summary>
    /// Handler lists for the callback events; each is read only by the matching Fire method in
    /// ICmnVisualUIHelperCallbackClass.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;

    /// <summary>
    /// Attach method
    /// </summary>
    /// <param name="Document"></param>
    public void Attach(object Document)
    {
        // GetOcx yields null while no control instance exists; the cast lets null through, and the
        // check turns it into InvalidActiveXStateException naming this member.
        var ocx = (IDetailView)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("Attach", ActiveXInvokeKind.MethodInvoke);
        }
        // The document is converted by IDetailViewConvertInParameter before it crosses to the
        // control.
        ocx.Attach(IDetailViewConvertInParameter.ObjectToObject(Document));
        // Keeps this wrapper reachable until the COM call has returned, so it cannot be collected
        // while the control is still running code for it; every forwarding member ends this way.
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Detach method
    /// </summary>
    public void Detach()
    {
        var ocx = (IDetailView)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("Detach", ActiveXInvokeKind.MethodInvoke);
        }
        ocx.Detach();
        GC.KeepAlive(this);
    }

    [DispId(0x66)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DETAILVIEWCOLUMNORDER Columns
    {
        get
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("Columns", ActiveXInvokeKind.PropertyGet);
            }
            // The column order comes back as the DETAILVIEWCOLUMNORDER value the control reports,
            // with no conversion or caching here.
            DETAILVIEWCOLUMNORDER result = ocx.Columns;
            GC.KeepAlive(this);
            return result;
        }
        set
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("Columns", ActiveXInvokeKind.PropertySet);
            }
            ocx.Columns = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// GetCommandState method
    /// </summary>
    /// <param name="CommandID"></param>
    /// <param name="Enabled"></param>
    /// <param name="Checked"></param>
    public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
    {
        // This overload goes through ICmnVisualUIHelper with a numeric command id and passes
        // Enabled and Checked by ref, so the control receives the caller's values on entry.
        var ocx = (ICmnVisualUIHelper)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
        }
        ocx.GetCommandState(CommandID, ref Enabled, ref Checked);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// GetCommandState method
    /// </summary>
    /// <param name="Command"></param>
    /// <param name="Checked"></param>
    /// <param name="Enabled"></param>
    public void GetCommandState(DETAILVIEWCOMMAND Command, ref bool Checked, ref bool Enabled)
    {
        // This overload goes through IDetailView and takes the flags in the opposite order,
        // Checked before Enabled. They are passed on as out, so whatever the caller puts in is not
        // sent and both are written by the call.
        var ocx = (IDetailView)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
        }
        ocx.GetCommandState(Command, out Checked, out Enabled);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// ExecuteCommand method
    /// </summary>
    /// <param name="CommandID"></param>
    public virtual void ExecuteCommand(int CommandID)
    {
        // Numeric command ids go through ICmnVisualUIHelper, while the DETAILVIEWCOMMAND overload
        // below goes through IDetailView, so the two overloads call different interfaces of the
        // same instance.
        var ocx = (ICmnVisualUIHelper)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
        }
        ocx.ExecuteCommand(CommandID);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// ExecuteCommand method
    /// </summary>
    /// <param name="Command"></param>
    public void ExecuteCommand(DETAILVIEWCOMMAND Command)
    {
        var ocx = (IDetailView)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
        }
        ocx.ExecuteCommand(Command);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Read from and written to the control on every access; nothing is cached in this wrapper, so
    /// setting the flag before the instance exists throws instead of being stored.
    /// </summary>
    [DispId(0x69)]
    [Bindable(BindableSupport.Yes)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnablePageDrag
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("EnablePageDrag", ActiveXInvokeKind.PropertyGet);
            }
            bool result = ocx.EnablePageDrag;
            GC.KeepAlive(this);
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("EnablePageDrag", ActiveXInvokeKind.PropertySet);
            }
            ocx.EnablePageDrag = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Same forwarding pattern as EnablePageDrag, with its own DispId.
    /// </summary>
    [DispId(0x6a)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public bool EnablePageDropSameDoc
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("EnablePageDropSameDoc", ActiveXInvokeKind.PropertyGet);
            }
            bool result = ocx.EnablePageDropSameDoc;
            GC.KeepAlive(this);
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("EnablePageDropSameDoc", ActiveXInvokeKind.PropertySet);
            }
            ocx.EnablePageDropSameDoc = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Same forwarding pattern as EnablePageDrag, with its own DispId.
    /// </summary>
    [DispId(0x6b)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public bool EnablePageDropOtherDoc
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("EnablePageDropOtherDoc", ActiveXInvokeKind.PropertyGet);
            }
            bool result = ocx.EnablePageDropOtherDoc;
            GC.KeepAlive(this);
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("EnablePageDropOtherDoc", ActiveXInvokeKind.PropertySet);
            }
            ocx.EnablePageDropOtherDoc = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Declared without override, so it hides Control.BackColor: code holding a Control or AxHost
    /// reference reaches the inherited property, not this one. Values cross as OLE colors through
    /// AxHost's GetColorFromOleColor and GetOleColorFromColor.
    /// </summary>
    [DispId(-501)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public Color BackColor
    {
        get
        {
            var ocx = (IDetailView) this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("BackColor", ActiveXInvokeKind.PropertyGet);
            }
            var result = GetColorFromOleColor(ocx.BackColor);
            GC.KeepAlive(this);
            return result;
        }
        set
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("BackColor", ActiveXInvokeKind.PropertySet);
            }
            ocx.BackColor = GetOleColorFromColor(value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Uses the same OLE color conversion as BackColor in both directions.
    /// </summary>
    [DispId(-513)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public Color TextColor
    {
        get
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("TextColor", ActiveXInvokeKind.PropertyGet);
            }
            var result = GetColorFromOleColor(ocx.TextColor);
            GC.KeepAlive(this);
            return result;
        }
        set
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("TextColor", ActiveXInvokeKind.PropertySet);
            }

            ocx.TextColor = GetOleColorFromColor(value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Forwarded like the other flags; the value read is the one the control reports, not one kept
    /// here.
    /// </summary>
    [DispId(-519)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public bool BorderVisible
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            var ocx = (IDetailView) this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertyGet);
            }
            var result = ocx.BorderVisible;
            GC.KeepAlive(this);
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertySet);
            }

            ocx.BorderVisible = value;
            GC.KeepAlive(this);
        }
    }

    [DispId(0x6c)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public bool EnableTooltips
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("EnableTooltips", ActiveXInvokeKind.PropertyGet);
            }
            bool result = ocx.EnableTooltips;
            GC.KeepAlive(this);
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            var ocx = (IDetailView)this.GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("EnableTooltips", ActiveXInvokeKind.PropertySet);
            }
            ocx.EnableTooltips = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// ICmnVisual.Int_Attach
    /// </summary>
    /// <param name="IproObject"></param>
    public virtual void Int_Attach(object IproObject)
    {
        // Goes through ICmnVisual rather than IDetailView, with the argument converted by
        // ICmnVisualConvertInParameter; Attach and Int_Attach are separate entry points and
        // neither calls the other here.
        var ocx = (ICmnVisual)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("Int_Attach", ActiveXInvokeKind.MethodInvoke);
        }
        ocx.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
        GC.KeepAlive(this);
    }
    /// <summary>
    /// ICmnVisual.Int_Detach
    /// </summary>
    public virtual void Int_Detach()
    {
        var ocx = (ICmnVisual)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("Int_Detach", ActiveXInvokeKind.MethodInvoke);
        }
        ocx.Int_Detach();
        GC.KeepAlive(this);
    }

    /// <summary>
    /// GetMenu method
    /// </summary>
    /// <param name="CommandID"></param>
    /// <returns></returns>
    public virtual IntPtr GetMenu(int CommandID)
    {
        var ocx = (ICmnVisualUIHelper)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("GetMenu", ActiveXInvokeKind.MethodInvoke);
        }
        // Returns the handle the control gives for the command as a raw IntPtr; this wrapper
        // neither keeps nor releases it.
        IntPtr result = ocx.GetMenu(CommandID);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// GetMenuString method
    /// </summary>
    /// <param name="CommandID"></param>
    /// <returns></returns>
    public virtual string GetMenuString(int CommandID)
    {
        var ocx = (ICmnVisualUIHelper)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("GetMenuString", ActiveXInvokeKind.MethodInvoke);
        }
        // The string comes back from the control as it is; null or empty is not checked here.
        string result = ocx.GetMenuString(CommandID);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// GetMessageString method
    /// </summary>
    /// <param name="CommandID"></param>
    /// <returns></returns>
    public virtual string GetMessageString(int CommandID)
    {
        var ocx = (ICmnVisualUIHelper)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("GetMessageString", ActiveXInvokeKind.MethodInvoke);
        }
        string result = ocx.GetMessageString(CommandID);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// SetUILang method
    /// </summary>
    /// <param name="lID"></param>
    public virtual void SetUILang(int lID)
    {
        var ocx = (ICmnVisualUIHelper)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("SetUILang", ActiveXInvokeKind.MethodInvoke);
        }
        // lID is forwarded unchanged; no range check is made on this side.
        ocx.SetUILang(lID);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// SetCommandHelpID method
    /// </summary>
    /// <param name="CommandID"></param>
    /// <param name="HelpID"></param>
    public virtual void SetCommandHelpID(int CommandID, int HelpID)
    {
        var ocx = (ICmnVisualUIHelper)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("SetCommandHelpID", ActiveXInvokeKind.MethodInvoke);
        }
        // Both ids are forwarded unchanged to ICmnVisualUIHelper.
        ocx.SetCommandHelpID(CommandID, HelpID);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// SetHelpID method
    /// </summary>
    /// <param name="HelpID"></param>
    public virtual void SetHelpID(int HelpID)
    {
        var ocx = (ICmnVisualUIHelper)this.GetOcx();
        if (ocx == null)
        {
            throw new InvalidActiveXStateException("SetHelpID", ActiveXInvokeKind.MethodInvoke);
        }
        ocx.SetHelpID(HelpID);
        GC.KeepAlive(this);
    }


    /// <summary>
    /// Handler shape for OnRemovePages: Cancel is passed by reference through every handler in
    /// turn, so each sees the value left by the one before, and the last write goes back to the
    /// control.
    /// </summary>
    public delegate void RemovePagesHandler(object Document, ref bool Cancel);
    
    /// <summary>
    /// Each event keeps its own multicast delegate but shares the sink of its interface. Removing a
    /// handler calls Unadvise only when it was in the list, so the connection follows the handler
    /// count across every event on that interface, not that of any one event.
    /// </summary>
    public event RemovePagesHandler OnRemovePages
    {
        add
        {
            // Combines first, then advises. Each add raises the shared count by one even when the
            // connection already exists, so every add needs a matching remove before the sink
            // disconnects.
            this.pRemovePagesHandler =
                (RemovePagesHandler) Delegate.Combine(this.pRemovePagesHandler, value);
            this.Advise(typeof (IDetailViewEvents), ref this.iCookieIDetailViewEvents,
                ref this.iCookieIDetailViewEventsRefCount, (object) this.pIDetailViewEventsClass);
        }
        remove
        {
            // Snapshot taken before removal; delegates are immutable, so a different reference
            // afterwards means value was in the list and one count must be dropped.
            RemovePagesHandler previous = this.pRemovePagesHandler;
            this.pRemovePagesHandler =
                (RemovePagesHandler) Delegate.Remove(this.pRemovePagesHandler, value);
            if (!object.ReferenceEquals(previous, this.pRemovePagesHandler))
            {
                this.Unadvise(typeof (IDetailViewEvents), ref this.iCookieIDetailViewEvents,
                    ref this.iCookieIDetailViewEventsRefCount);
            }
        }
    }
    
    /// <summary>
    /// Shares cookie and count with the other four callback events. For example, adding to
    /// OnSetHelp connects the sink (count 1), and adding to OnSetToolTip only raises the count to
    /// 2. Removing the OnSetHelp handler drops it to 1 with the sink still connected. Removing the
    /// OnSetToolTip handler then finds count 1, disconnects, clears the cookie and leaves 0.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString
    {
        add
        {
            this.pSetMessageStringHandler =
                (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler) Delegate.Combine(
                    (Delegate) this.pSetMessageStringHandler, (Delegate) value);
            this.Advise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                ref this.iCookieICmnVisualUIHelperCallbackRefCount, (object) this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = this.pSetMessageStringHandler;
            this.pSetMessageStringHandler =
                (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler) Delegate.Remove(
                    (Delegate) this.pSetMessageStringHandler, (Delegate) value);
            if (!object.ReferenceEquals(previous, this.pSetMessageStringHandler))
            {
                this.Unadvise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                    ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
    }
    
    /// <summary>
    /// Same add and remove pattern as OnSetMessageString on the shared callback connection. Being
    /// virtual, an override that skips Advise would leave the sink unconnected for this event.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp
    {
        add
        {
            this.pSetHelpHandler =
                (ICmnVisualUIHelperCallbackEvents.SetHelpHandler) Delegate.Combine(
                    (Delegate) this.pSetHelpHandler, (Delegate) value);
            this.Advise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                ref this.iCookieICmnVisualUIHelperCallbackRefCount, (object) this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = this.pSetHelpHandler;
            this.pSetHelpHandler =
                (ICmnVisualUIHelperCallbackEvents.SetHelpHandler) Delegate.Remove(this.pSetHelpHandler,
                    (Delegate) value);
            if (!object.ReferenceEquals(previous, this.pSetHelpHandler))
            {
                this.Unadvise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                    ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
    }
    
    /// <summary>
    /// Same pattern again; only pSetToolTipHandler changes, while cookie and count are shared.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip
    {
        add
        {
            this.pSetToolTipHandler =
                (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler) Delegate.Combine(
                    (Delegate) this.pSetToolTipHandler, (Delegate) value);
            this.Advise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                ref this.iCookieICmnVisualUIHelperCallbackRefCount, (object) this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = this.pSetToolTipHandler;
            this.pSetToolTipHandler =
                (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler) Delegate.Remove(
                    (Delegate) this.pSetToolTipHandler, (Delegate) value);
            if (!object.ReferenceEquals(previous, this.pSetToolTipHandler))
            {
                this.Unadvise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                    ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
    }
    
    /// <summary>
    /// Same pattern; handlers added here share the callback connection with the other four events.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal
    {
        add
        {
            this.pEnterModalHandler =
                (ICmnVisualUIHelperCallbackEvents.EnterModalHandler) Delegate.Combine(
                    (Delegate) this.pEnterModalHandler, (Delegate) value);
            this.Advise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                ref this.iCookieICmnVisualUIHelperCallbackRefCount, (object) this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = this.pEnterModalHandler;
            this.pEnterModalHandler =
                (ICmnVisualUIHelperCallbackEvents.EnterModalHandler) Delegate.Remove(
                    (Delegate) this.pEnterModalHandler, (Delegate) value);
            if (!object.ReferenceEquals(previous, this.pEnterModalHandler))
            {
                this.Unadvise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                    ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
    }
    
    /// <summary>
    /// Same pattern; removing the last counted handler of any callback event closes the connection
    /// for all five.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal
    {
        add
        {
            this.pLeaveModalHandler =
                (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler) Delegate.Combine(
                    (Delegate) this.pLeaveModalHandler, (Delegate) value);
            this.Advise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                ref this.iCookieICmnVisualUIHelperCallbackRefCount, (object) this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = this.pLeaveModalHandler;
            this.pLeaveModalHandler =
                (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler) Delegate.Remove(
                    (Delegate) this.pLeaveModalHandler, (Delegate) value);
            if (!object.ReferenceEquals(previous, this.pLeaveModalHandler))
            {
                this.Unadvise(typeof (ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback,
                    ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
    }

    /// <summary>
    /// Connects the sink on the first call for an interface and only counts later ones. With
    /// iCookie 0 and iRefCount 0, the call finds the connection point by the interface type's GUID,
    /// advises pEvents and, when the returned cookie is nonzero, sets the count to 1. A second call
    /// sees the cookie and just raises the count to 2.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
    {
        // Locks on the control so concurrent adds cannot both see a zero cookie and connect the
        // sink twice; Unadvise takes the same lock.
        Monitor.Enter((object)this);
        try
        {
            if (iCookie == 0)
            {
                IConnectionPoint ppCP = null;
                var icpoc = (IConnectionPointContainer)GetOcx();
                // type.GUID is the Guid attribute of the event interface type, which has to match
                // the id of a connection point the control exposes.
                Guid guid = type.GUID;
                icpoc.FindConnectionPoint(ref guid, out ppCP);
                ppCP.Advise(pEvents, out iCookie);
                // The connection point wrapper is released at once; only the cookie is kept, and
                // Unadvise looks the point up again.
                Marshal.ReleaseComObject(ppCP);
                // A zero cookie leaves the count unchanged, so the next add tries to connect
                // again.
                if (iCookie != 0)
                {
                    ++iRefCount;
                }
            }
            else
            {
                ++iRefCount;
            }
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Disconnects only on the last counted handler. With the cookie set and count 2, the call just
    /// lowers the count to 1. With count 1, it looks up the connection point, unadvises the cookie,
    /// sets the cookie to 0 and then the count to 0.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
    {
        Monitor.Enter((object)this);
        try
        {
            if (iCookie != 0 && iRefCount == 1)
            {
                IConnectionPoint ppCP = null;
                var icpoc = (IConnectionPointContainer)GetOcx();
                Guid guid = type.GUID;
                icpoc.FindConnectionPoint(ref guid, out ppCP);
                ppCP.Unadvise(iCookie);
                Marshal.ReleaseComObject(ppCP);
                iCookie = 0;
            }
            // The decrement runs on every call, including after the disconnect branch, which is
            // what brings the count from 1 to 0.
            --iRefCount;
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Creates the instance while a CActivationContext is alive; the using block disposes it as
    /// soon as base.CreateInstanceCore returns or throws, so the scope covers creation only, not
    /// later calls.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override object CreateInstanceCore(Guid clsid)
    {
        CActivationContext cactivationContext;
        object instanceCore;
        using (cactivationContext = new CActivationContext())
        {
            GC.KeepAlive(this);
            instanceCore = base.CreateInstanceCore(clsid);
        }

        return instanceCore;
    }

    /// <summary>
    /// WM_MEASUREITEM and WM_NOTIFY skip AxHost's processing and go to DefWndProc, which passes
    /// them to the window's default procedure; every other message takes the normal AxHost path.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            case WM_MEASUREITEM:
            case WM_NOTIFY:
                this.DefWndProc(ref m);
                break;
            default:
                base.WndProc(ref m);
                break;
        }
    }

    /// <summary>
    /// COM-visible sink for IDetailViewEvents. The control calls its Fire method through the
    /// connection point, and it reaches the handler list through pParent, so it is bound to the
    /// control that built it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IDetailViewEventsClass : CEventClass, IDetailViewEvents
    {
        public DetailView pParent;

        public IDetailViewEventsClass(DetailView pparent)
        {
            this.pParent = pparent;
        }
        
        /// <summary>
        /// Takes the invocation list once, so handlers added or removed during the loop do not
        /// affect this call. Each handler runs in its own try with an empty catch, so one that
        /// throws is skipped, the rest still run, and no exception reaches the control.
        /// </summary>
        public virtual void FireRemovePages(object Document, ref bool Cancel)
        {
            if (this.pParent.pRemovePagesHandler != null)
            {
                int index = 0;
                Delegate[] invocationList = this.pParent.pRemovePagesHandler.GetInvocationList();
                while (true)
                {
                    if (index < invocationList.Length)
                    {
                        Delegate @delegate = invocationList[index];
                        if (!(@delegate == (Delegate) null))
                        {
                            // Each handler gets Document wrapped by CEventClass.AddRef and
                            // IDetailViewEventsConvertOutParameter. Cancel is the same reference
                            // for all handlers, so a true set by an earlier handler can be reset
                            // by a later one.
                            try
                            {
                                ((RemovePagesHandler) @delegate)(IDetailViewEventsConvertOutParameter.ObjectToObject(CEventClass.AddRef(Document)), ref Cancel);
                            }
                            catch
                            {
                            }
                        }
                        ++index;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Runs once per event after the loop, also when no handler is attached.
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// One sink implements the whole callback interface; each Fire method reads only its own
    /// handler field on the parent, so an event with no handler returns without calling anything.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
    {
        public DetailView pParent;

        public ICmnVisualUIHelperCallbackClass(DetailView pparent)
        {
            this.pParent = pparent;
        }

        /// <summary>
        /// Same snapshot-and-swallow loop as FireRemovePages; the string is handed unchanged to
        /// each handler.
        /// </summary>
        public virtual void FireSetMessageString(string MessageString)
        {
            if (this.pParent.pSetMessageStringHandler != null)
            {
                int index = 0;
                Delegate[] invocationList = this.pParent.pSetMessageStringHandler.GetInvocationList();
                while (true)
                {
                    if (index < invocationList.Length)
                    {
                        Delegate @delegate = invocationList[index];
                        if (!(@delegate == (Delegate) null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler) @delegate)(MessageString);
                            }
                            catch
                            {
                            }
                        }
                        ++index;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// ID is forwarded to every handler in list order; exceptions are swallowed per handler.
        /// </summary>
        public virtual void FireSetHelp(int ID)
        {
            if (this.pParent.pSetHelpHandler != null)
            {
                int index = 0;
                Delegate[] invocationList = this.pParent.pSetHelpHandler.GetInvocationList();
                while (true)
                {
                    if (index < invocationList.Length)
                    {
                        Delegate @delegate = invocationList[index];
                        if (!(@delegate == (Delegate) null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler) @delegate)(ID);
                            }
                            catch
                            {
                            }
                        }
                        ++index;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// ToolTip is shared by reference: each handler sees the text left by the previous one, and
        /// the text after the last handler goes back to the control. With two handlers writing A
        /// then B, the control receives B; a handler that writes and then throws still leaves its
        /// write in place.
        /// </summary>
        public virtual void FireSetToolTip(int ID, ref string ToolTip)
        {
            if (this.pParent.pSetToolTipHandler != null)
            {
                int index = 0;
                Delegate[] invocationList = this.pParent.pSetToolTipHandler.GetInvocationList();
                while (true)
                {
                    if (index < invocationList.Length)
                    {
                        Delegate @delegate = invocationList[index];
                        if (!(@delegate == (Delegate) null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler) @delegate)(ID, ref ToolTip);
                            }
                            catch
                            {
                            }
                        }
                        ++index;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Cancel accumulates the same way as in FireRemovePages; with no handler attached it
        /// returns to the control as it came in.
        /// </summary>
        public virtual void FireEnterModal(ref bool Cancel)
        {
            if (this.pParent.pEnterModalHandler != null)
            {
                int index = 0;
                Delegate[] invocationList = this.pParent.pEnterModalHandler.GetInvocationList();
                while (true)
                {
                    if (index < invocationList.Length)
                    {
                        Delegate @delegate = invocationList[index];
                        if (!(@delegate == (Delegate) null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler) @delegate)(ref Cancel);
                            }
                            catch
                            {
                            }
                        }
                        ++index;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Takes no arguments; it only runs the handlers in order, each isolated by its own try.
        /// </summary>
        public virtual void FireLeaveModal()
        {
            if (this.pParent.pLeaveModalHandler != null)
            {
                int index = 0;
                Delegate[] invocationList = this.pParent.pLeaveModalHandler.GetInvocationList();
                while (true)
                {
                    if (index < invocationList.Length)
                    {
                        Delegate @delegate = invocationList[index];
                        if (!(@delegate == (Delegate) null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler) @delegate)();
                            }
                            catch
                            {
                            }
                        }
                        ++index;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            GC.KeepAlive(this);
        }
    }
}
