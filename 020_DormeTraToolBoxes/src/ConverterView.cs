/*
 * Wraps an ActiveX control in a Windows Forms host and exposes its properties, commands and events
 * to managed code. Every property accessor and method gets the live control with GetOcx and casts
 * it to the interface that owns the member. It throws InvalidActiveXStateException if no control
 * exists yet, otherwise forwards the call and keeps the wrapper alive until the call returns.
 * Events travel the other way: adding a handler stores it in a delegate field and connects one of
 * two nested sink objects to the control through Advise, and the sink's Fire methods call the
 * stored handlers. Each sink has one cookie and one reference count shared by all its events, so
 * its connection opens with the first subscription and closes with the last removal.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using System.Windows.Forms;

namespace DormeTra.ToolBoxes;

/// <summary>
/// The class is marked as a toolbox item visible at design time, so the designer can place it on a
/// form. AxHost creates the control later, and until then GetOcx yields null and every forwarding
/// member below throws.
/// </summary>
[global::System.ComponentModel.ToolboxItem(true)]
[global::System.ComponentModel.DesignTimeVisible(true)]
public class ConverterView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
{
    /// <summary>
    /// Handler signature for OnModified; the control passes no arguments.
    /// </summary>
    public delegate void ModifiedHandler();
    /// <summary>
    /// Handler signature for OnResetApplied; the control passes no arguments.
    /// </summary>
    public delegate void ResetAppliedHandler();

    /// <summary>
    /// Connection cookie for the IConverterViewEvents sink, shared by OnModified and
    /// OnResetApplied. A value of 0 means not connected, and Advise and Unadvise test for exactly
    /// that.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIConverterViewEvents;
    /// <summary>
    /// Number of live subscriptions across OnModified and OnResetApplied together; Unadvise
    /// disconnects only when the count is 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal int iCookieIConverterViewEventsRefCount;
    /// <summary>
    /// Sink passed to the control for IConverterViewEvents; it is built once in the constructor and
    /// reused by every Advise.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IConverterViewEventsClass pIConverterViewEventsClass;
    /// <summary>
    /// Connection cookie for the ICmnVisualUIHelperCallback sink, shared by all five UI helper
    /// events; 0 means not connected.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieICmnVisualUIHelperCallback;
    /// <summary>
    /// Subscription count shared by the five UI helper events, kept the same way as the
    /// IConverterViewEvents count.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal int iCookieICmnVisualUIHelperCallbackRefCount;
    /// <summary>
    /// Sink passed to the control for ICmnVisualUIHelperCallback; it is built once in the
    /// constructor.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;
    /// <summary>
    /// Combined OnModified handlers, or null when there are none; FireModified reads this field
    /// each time the event arrives.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ModifiedHandler pModifiedHandler;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal ResetAppliedHandler pResetAppliedHandler;
    /// <summary>
    /// Handler fields for the five UI helper events; each is changed only by its event accessors
    /// and read by the matching Fire method in ICmnVisualUIHelperCallbackClass.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;

    /// <summary>
    /// The string given to the base constructor is the class identifier AxHost uses to create the
    /// control. Both sinks are built here so that the event accessors always have an object to hand
    /// to Advise.
    /// </summary>
    public ConverterView() : base("DC0626D5-6551-4F97-843C-1896A573FE8F")
    {
        bool disposeInterface = false;
        try
        {
            iCookieIConverterViewEvents = 0; iCookieIConverterViewEventsRefCount = 0; pModifiedHandler = null; pResetAppliedHandler = null; pIConverterViewEventsClass = new IConverterViewEventsClass(this);
            iCookieICmnVisualUIHelperCallback = 0; iCookieICmnVisualUIHelperCallbackRefCount = 0; pSetMessageStringHandler = null; pSetHelpHandler = null; pSetToolTipHandler = null; pEnterModalHandler = null; pLeaveModalHandler = null; pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
            // The flag becomes true only after every field is set. If anything earlier throws, the
            // finally block disposes the half-built control before the exception leaves the
            // constructor.
            disposeInterface = true;
        }
        finally
        {
            if (!disposeInterface)
                Dispose(true);
        }
    }

    /// <summary>
    /// Reads and writes go straight to the control and nothing is cached, so the value is whatever
    /// the control reports at that moment.
    /// </summary>
    [DispId(-519)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public bool BorderVisible
    {
        // The bool is declared to marshal as a one-byte value, in both the getter and the setter.
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // GetOcx returns null before the control exists; that case becomes
            // InvalidActiveXStateException naming the member and the kind of access.
            IConverterView a = (IConverterView)GetOcx();
            if (a == null)
                throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertyGet);
            bool r = a.BorderVisible;
            // Keeps this wrapper reachable until the call on the control has returned, so it
            // cannot be collected or finalized while the call is in progress.
            GC.KeepAlive(this);
            return r;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IConverterView a = (IConverterView)GetOcx();
            if (a == null)
                throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertySet);
            a.BorderVisible = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The argument goes through IConverterViewConvertInParameter.ObjectToObject before it reaches
    /// the control; Detach is the matching call on the same interface.
    /// </summary>
    public void Attach(object Converter)
    {
        IConverterView a = (IConverterView)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("Attach", ActiveXInvokeKind.MethodInvoke);
        a.Attach(IConverterViewConvertInParameter.ObjectToObject(Converter));
        GC.KeepAlive(this);
    }

    public void Detach()
    {
        IConverterView a = (IConverterView)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("Detach", ActiveXInvokeKind.MethodInvoke);
        a.Detach();
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Hidden from the property grid and never serialized by the designer, so it can only be read
    /// or set from code at run time.
    /// </summary>
    [Browsable(false)]
    [DispId(22)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Dirty
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IConverterView a = (IConverterView)GetOcx();
            if (a == null)
                throw new InvalidActiveXStateException("Dirty", ActiveXInvokeKind.PropertyGet);
            bool r = a.Dirty;
            GC.KeepAlive(this);
            return r;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IConverterView a = (IConverterView)GetOcx();
            if (a == null)
                throw new InvalidActiveXStateException("Dirty", ActiveXInvokeKind.PropertySet);
            a.Dirty = value;
            GC.KeepAlive(this);
        }
    }

    public void Reset()
    {
        IConverterView a = (IConverterView)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("Reset", ActiveXInvokeKind.MethodInvoke);
        a.Reset();
        GC.KeepAlive(this);
    }

    public void Renew()
    {
        IConverterView a = (IConverterView)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("Renew", ActiveXInvokeKind.MethodInvoke);
        a.Renew();
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Generic form keyed by an integer command ID on ICmnVisualUIHelper. Both flags are passed by
    /// reference, so the control can read their incoming values and overwrite them.
    /// </summary>
    public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
    {
        ICmnVisualUIHelper a = (ICmnVisualUIHelper)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
        a.GetCommandState(CommandID, ref Enabled, ref Checked);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Typed overload on IConverterView. Its flags come in Checked, Enabled order, the reverse of
    /// the integer overload, and they are forwarded as out. The caller's incoming values are
    /// therefore not read, and the control sets both.
    /// </summary>
    public void GetCommandState(CONVERTERVIEWCOMMAND Command, ref bool Checked, ref bool Enabled)
    {
        IConverterView a = (IConverterView)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
        a.GetCommandState(Command, out Checked, out Enabled);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Integer form on ICmnVisualUIHelper; it is virtual, so a subclass can override it, while the
    /// CONVERTERVIEWCOMMAND overload still calls the control directly through IConverterView.
    /// </summary>
    public virtual void ExecuteCommand(int CommandID)
    {
        ICmnVisualUIHelper a = (ICmnVisualUIHelper)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
        a.ExecuteCommand(CommandID);
        GC.KeepAlive(this);
    }

    public void ExecuteCommand(CONVERTERVIEWCOMMAND Command)
    {
        IConverterView a = (IConverterView)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
        a.ExecuteCommand(Command);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Bindable, so data binding can push values through to the control. It is not serialized by
    /// the designer.
    /// </summary>
    [DispId(27)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public bool IncludeStandardProperties
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IConverterView a = (IConverterView)GetOcx();
            if (a == null)
                throw new InvalidActiveXStateException("IncludeStandardProperties", ActiveXInvokeKind.PropertyGet);
            bool r = a.IncludeStandardProperties;
            GC.KeepAlive(this);
            return r;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IConverterView a = (IConverterView)GetOcx();
            if (a == null)
                throw new InvalidActiveXStateException("IncludeStandardProperties", ActiveXInvokeKind.PropertySet);
            a.IncludeStandardProperties = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Same forwarding pattern as IncludeStandardProperties, with no local state.
    /// </summary>
    [DispId(28)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(BindableSupport.Yes)]
    public bool RawView
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IConverterView a = (IConverterView)GetOcx();
            if (a == null)
                throw new InvalidActiveXStateException("RawView", ActiveXInvokeKind.PropertyGet);
            bool r = a.RawView;
            GC.KeepAlive(this);
            return r;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IConverterView a = (IConverterView)GetOcx();
            if (a == null)
                throw new InvalidActiveXStateException("RawView", ActiveXInvokeKind.PropertySet);
            a.RawView = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Goes through ICmnVisual rather than IConverterView and uses that interface's own conversion
    /// helper for the argument.
    /// </summary>
    public virtual void Int_Attach(object IproObject)
    {
        ICmnVisual a = (ICmnVisual)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("Int_Attach", ActiveXInvokeKind.MethodInvoke);
        a.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
        GC.KeepAlive(this);
    }

    public virtual void Int_Detach()
    {
        ICmnVisual a = (ICmnVisual)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("Int_Detach", ActiveXInvokeKind.MethodInvoke);
        a.Int_Detach();
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Returns the handle exactly as the control gives it; this wrapper neither copies nor releases
    /// it.
    /// </summary>
    public virtual IntPtr GetMenu(int CommandID)
    {
        ICmnVisualUIHelper a = (ICmnVisualUIHelper)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("GetMenu", ActiveXInvokeKind.MethodInvoke);
        IntPtr r = a.GetMenu(CommandID);
        GC.KeepAlive(this);
        return r;
    }

    /// <summary>
    /// Each command ID maps to a string held by the control; the value is returned unchanged.
    /// </summary>
    public virtual string GetMenuString(int CommandID)
    {
        ICmnVisualUIHelper a = (ICmnVisualUIHelper)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("GetMenuString", ActiveXInvokeKind.MethodInvoke);
        string r = a.GetMenuString(CommandID);
        GC.KeepAlive(this);
        return r;
    }

    public virtual string GetMessageString(int CommandID)
    {
        ICmnVisualUIHelper a = (ICmnVisualUIHelper)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("GetMessageString", ActiveXInvokeKind.MethodInvoke);
        string r = a.GetMessageString(CommandID);
        GC.KeepAlive(this);
        return r;
    }

    /// <summary>
    /// The language identifier is passed to the control without any check.
    /// </summary>
    public virtual void SetUILang(int lID)
    {
        ICmnVisualUIHelper a = (ICmnVisualUIHelper)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("SetUILang", ActiveXInvokeKind.MethodInvoke);
        a.SetUILang(lID);
        GC.KeepAlive(this);
    }

    public virtual void SetCommandHelpID(int CommandID, int HelpID)
    {
        ICmnVisualUIHelper a = (ICmnVisualUIHelper)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("SetCommandHelpID", ActiveXInvokeKind.MethodInvoke);
        a.SetCommandHelpID(CommandID, HelpID);
        GC.KeepAlive(this);
    }

    public virtual void SetHelpID(int HelpID)
    {
        ICmnVisualUIHelper a = (ICmnVisualUIHelper)GetOcx();
        if (a == null)
            throw new InvalidActiveXStateException("SetHelpID", ActiveXInvokeKind.MethodInvoke);
        a.SetHelpID(HelpID);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Reference-counted connect for one event sink. It locks on this, so two subscriptions at once
    /// cannot both see a zero cookie and connect twice. With a zero cookie it finds the connection
    /// point by the GUID of the given interface type, connects pEvents and stores the cookie;
    /// otherwise it only raises the count. For example, adding OnModified and then OnResetApplied
    /// connects once: cookie set and count 1, then count 2.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Advise(Type type,
        ref int iCookie,
        ref int iRefCount,
        object pEvents)
    {
        Monitor.Enter(this);
        try
        {
            if (iCookie == 0)
            {
                System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnPoint = null;
                System.Runtime.InteropServices.ComTypes.IConnectionPointContainer pCPCtnr =
                     (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
                Guid tmp = type.GUID;
                pCPCtnr.FindConnectionPoint(ref tmp, out pConnPoint);
                pConnPoint.Advise(pEvents, out iCookie);
                // The connection point is needed only for this call, so its runtime wrapper is
                // released at once; the cookie alone identifies the connection from now on.
                Marshal.ReleaseComObject(pConnPoint);
                // If the control returns a zero cookie, the count stays at 0 and the next
                // subscription tries to connect again.
                if (iCookie != 0)
                    iRefCount++;
            }
            else iRefCount++;
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Disconnects only when a connection exists and this is its last subscription, then clears the
    /// cookie so a later Advise reconnects. Continuing the example, removing one handler takes the
    /// count from 2 to 1 and keeps the connection. Removing the other finds count 1, unadvises,
    /// sets the cookie to 0 and ends at count 0.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Unadvise(Type type,
        ref int iCookie,
        ref int iRefCount)
    {
        Monitor.Enter(this);
        try
        {
            if (iCookie != 0 && iRefCount == 1)
            {
                System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnPoint = null;
                System.Runtime.InteropServices.ComTypes.IConnectionPointContainer pCPCtnr =
                     (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
                Guid tmp = type.GUID;
                pCPCtnr.FindConnectionPoint(ref tmp, out pConnPoint);
                pConnPoint.Unadvise(iCookie);
                Marshal.ReleaseComObject(pConnPoint);
                iCookie = 0;
            }
            // The count drops on every call, including calls that leave the connection open.
            iRefCount--;
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// AxHost calls this to create the control. The base creation runs inside the using block, so
    /// the CActivationContext object exists for the whole creation and is disposed as soon as it
    /// returns.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override object CreateInstanceCore(Guid clsid)
    {
        using (CActivationContext cac = new CActivationContext())
        {
            GC.KeepAlive(this);
            object r = base.CreateInstanceCore(clsid);
            return r;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void WndProc(ref Message m)
    {
        // These two message numbers go to DefWndProc and skip AxHost's own handling; every other
        // message takes the normal AxHost path.
        switch (m.Msg)
        {
            case 0x002C:
            case 0x004E:
                this.DefWndProc(ref m);
                break;
            default:
                base.WndProc(ref m);
                break;
        }
    }

    /// <summary>
    /// Sink the control calls for IConverterViewEvents. It keeps a reference to the parent so it
    /// can read the parent's handler fields when an event arrives.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IConverterViewEventsClass : CEventClass, IConverterViewEvents
    {
        public ConverterView pParent;

        public IConverterViewEventsClass(ConverterView pparent)
        {
            pParent = pparent;
        }

        /// <summary>
        /// The handler field is read fresh on each event, so handlers added or removed after the
        /// connection was made are respected. Each invocation-list entry runs in order inside its
        /// own try, so a throwing handler does not stop the others and no exception reaches the
        /// control.
        /// </summary>
        public virtual void FireModified()
        {
            if (pParent.pModifiedHandler != null)
            {
                Delegate[] delegates;
                Delegate thisDelegate;
                delegates = pParent.pModifiedHandler.GetInvocationList();
                for (int index = 0; index < delegates.Length; ++index)
                {
                    thisDelegate = delegates[index];
                    if (thisDelegate != null)
                    {
                        try
                        {
                            ((ModifiedHandler)thisDelegate)();
                        }
                        catch { }
                    }
                }
            }

            // Keeps the sink reachable until every handler has run.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same dispatch as FireModified, over the OnResetApplied handlers.
        /// </summary>
        public virtual void FireResetApplied()
        {
            if (pParent.pResetAppliedHandler != null)
            {
                Delegate[] delegates;
                Delegate thisDelegate;
                delegates = pParent.pResetAppliedHandler.GetInvocationList();
                for (int index = 0; index < delegates.Length; ++index)
                {
                    thisDelegate = delegates[index];
                    if (thisDelegate != null)
                    {
                        try
                        {
                            ((ResetAppliedHandler)thisDelegate)();
                        }
                        catch { }
                    }
                }
            }

            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Sink for the five UI helper callbacks; it dispatches them the same way as
    /// IConverterViewEventsClass.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
    {
        public ConverterView pParent;

        public ICmnVisualUIHelperCallbackClass(ConverterView pparent)
        {
            pParent = pparent;
        }

        /// <summary>
        /// The message string goes to each handler unchanged, and exceptions from handlers are
        /// discarded.
        /// </summary>
        public virtual void FireSetMessageString(string MessageString)
        {
            if (pParent.pSetMessageStringHandler != null)
            {
                Delegate[] delegates;
                Delegate thisDelegate;
                delegates = pParent.pSetMessageStringHandler.GetInvocationList();
                for (int index = 0; index < delegates.Length; ++index)
                {
                    thisDelegate = delegates[index];
                    if (thisDelegate != null)
                    {
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)thisDelegate)(MessageString);
                        }
                        catch { }
                    }
                }
            }

            GC.KeepAlive(this);
        }

        public virtual void FireSetHelp(int ID)
        {
            if (pParent.pSetHelpHandler != null)
            {
                Delegate[] delegates;
                Delegate thisDelegate;
                delegates = pParent.pSetHelpHandler.GetInvocationList();
                for (int index = 0; index < delegates.Length; ++index)
                {
                    thisDelegate = delegates[index];
                    if (thisDelegate != null)
                    {
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)thisDelegate)(ID);
                        }
                        catch { }
                    }
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// ToolTip is passed by reference through every handler in turn, so each handler sees what
        /// the previous one wrote and the control gets the last value. For example, if the control
        /// sends "Copy", one handler sets it to "Copy text" and the next appends " (Ctrl+C)", the
        /// control receives "Copy text (Ctrl+C)".
        /// </summary>
        public virtual void FireSetToolTip(int ID, ref string ToolTip)
        {
            if (pParent.pSetToolTipHandler != null)
            {
                Delegate[] delegates;
                Delegate thisDelegate;
                delegates = pParent.pSetToolTipHandler.GetInvocationList();
                for (int index = 0; index < delegates.Length; ++index)
                {
                    thisDelegate = delegates[index];
                    if (thisDelegate != null)
                    {
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)thisDelegate)(ID, ref ToolTip);
                        }
                        catch { }
                    }
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Cancel is shared in the same way: a later handler can overwrite a true set by an earlier
        /// one. The control sees the last assigned value, or its own value if no handler assigns
        /// it.
        /// </summary>
        public virtual void FireEnterModal(ref bool Cancel)
        {
            if (pParent.pEnterModalHandler != null)
            {
                Delegate[] delegates;
                Delegate thisDelegate;
                delegates = pParent.pEnterModalHandler.GetInvocationList();
                for (int index = 0; index < delegates.Length; ++index)
                {
                    thisDelegate = delegates[index];
                    if (thisDelegate != null)
                    {
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)thisDelegate)(ref Cancel);
                        }
                        catch { }
                    }
                }
            }

            GC.KeepAlive(this);
        }

        public virtual void FireLeaveModal()
        {
            if (pParent.pLeaveModalHandler != null)
            {
                Delegate[] delegates;
                Delegate thisDelegate;
                delegates = pParent.pLeaveModalHandler.GetInvocationList();
                for (int index = 0; index < delegates.Length; ++index)
                {
                    thisDelegate = delegates[index];
                    if (thisDelegate != null)
                    {
                        try
                        {
                            ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)thisDelegate)();
                        }
                        catch { }
                    }
                }
            }

            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The handler is combined first and Advise runs afterwards. Every add raises the shared
    /// IConverterViewEvents count by one, whichever of its two events it is for.
    /// </summary>
    public event ModifiedHandler OnModified
    {
        add
        {
            this.pModifiedHandler += value;
            Advise(typeof(IConverterViewEvents),
                ref iCookieIConverterViewEvents, ref iCookieIConverterViewEventsRefCount, this.pIConverterViewEventsClass);
        }
        remove
        {
            // Unadvise runs only when the handler was actually removed, so removing a handler that
            // was never added leaves the shared count balanced.
            ModifiedHandler previous = this.pModifiedHandler;
            this.pModifiedHandler -= value;
            if (!object.ReferenceEquals(previous, this.pModifiedHandler))
                Unadvise(typeof(IConverterViewEvents),
                    ref iCookieIConverterViewEvents, ref iCookieIConverterViewEventsRefCount);
        }
    }

    /// <summary>
    /// Uses the same cookie and count as OnModified, so the connection stays open while either
    /// event has handlers.
    /// </summary>
    public event ResetAppliedHandler OnResetApplied
    {
        add
        {
            this.pResetAppliedHandler += value;
            Advise(typeof(IConverterViewEvents),
                ref iCookieIConverterViewEvents, ref iCookieIConverterViewEventsRefCount, this.pIConverterViewEventsClass);
        }
        remove
        {
            ResetAppliedHandler previous = this.pResetAppliedHandler;
            this.pResetAppliedHandler -= value;
            if (!object.ReferenceEquals(previous, this.pResetAppliedHandler))
                Unadvise(typeof(IConverterViewEvents),
                    ref iCookieIConverterViewEvents, ref iCookieIConverterViewEventsRefCount);
        }
    }

    /// <summary>
    /// All five UI helper events share one cookie and count. For example, adding OnSetHelp and
    /// OnSetToolTip gives a count of 2, and the connection closes only after both are removed.
    /// </summary>
    public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString
    {
        add
        {
            this.pSetMessageStringHandler += value;
            Advise(typeof(ICmnVisualUIHelperCallback),
                ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            // Delegate removal returns the same instance when the handler is not present, so the
            // reference comparison detects a no-op removal, as in the other remove accessors.
            ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = this.pSetMessageStringHandler;
            this.pSetMessageStringHandler -= value;
            if (!object.ReferenceEquals(previous, this.pSetMessageStringHandler))
                Unadvise(typeof(ICmnVisualUIHelperCallback),
                    ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
        }
    }

    public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp
    {
        add
        {
            this.pSetHelpHandler += value;
            Advise(typeof(ICmnVisualUIHelperCallback),
                ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = this.pSetHelpHandler;
            this.pSetHelpHandler -= value;
            if (!object.ReferenceEquals(previous, this.pSetHelpHandler))
                Unadvise(typeof(ICmnVisualUIHelperCallback),
                    ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
        }
    }

    public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip
    {
        add
        {
            this.pSetToolTipHandler += value;
            Advise(typeof(ICmnVisualUIHelperCallback),
                ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = this.pSetToolTipHandler;
            this.pSetToolTipHandler -= value;
            if (!object.ReferenceEquals(previous, this.pSetToolTipHandler))
                Unadvise(typeof(ICmnVisualUIHelperCallback),
                    ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
        }
    }

    public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal
    {
        add
        {
            this.pEnterModalHandler += value;
            Advise(typeof(ICmnVisualUIHelperCallback),
                ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = this.pEnterModalHandler;
            this.pEnterModalHandler -= value;
            if (!object.ReferenceEquals(previous, this.pEnterModalHandler))
                Unadvise(typeof(ICmnVisualUIHelperCallback),
                    ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
        }
    }

    public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal
    {
        add
        {
            this.pLeaveModalHandler += value;
            Advise(typeof(ICmnVisualUIHelperCallback),
                ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
        }
        remove
        {
            ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = this.pLeaveModalHandler;
            this.pLeaveModalHandler -= value;
            if (!object.ReferenceEquals(previous, this.pLeaveModalHandler))
                Unadvise(typeof(ICmnVisualUIHelperCallback),
                    ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
        }
    }

}
