/*
 * Hosts a COM ActiveX control on a Windows Forms surface through AxHost and exposes its
 * properties, methods and events as ordinary .NET members. Each property and method wrapper
 * fetches the live control with GetOcx, casts it to the COM interface that declares the member,
 * forwards the call and throws InvalidActiveXStateException when GetOcx returns null. Events flow
 * the other way: two nested sink objects are registered with the control's connection points
 * through Advise, and their Fire methods invoke the .NET handlers stored in this class's handler
 * fields. One cookie and reference count pair covers all five IConvertersViewEvents events, and a
 * second pair covers all five ICmnVisualUIHelperCallback events. The first subscription on either
 * interface opens its connection, and the last matching removal closes it.
 */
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
    /// Toolbox-visible host whose ICmnVisual and ICmnVisualUIHelper members forward to the hosted
    /// control, and whose ICmnVisualUIHelperCallbackEvents events are raised from the callback sink
    /// declared below.
    /// </summary>
    [DesignTimeVisible(true)]
    [ToolboxItem(true)]
    public class ConvertersView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
    {
        /// <summary>
        /// Cookie returned by the control's connection point for the IConvertersViewEvents sink. A
        /// value of 0 means no connection is open, and Advise only connects while it still finds 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIConvertersViewEvents;

        /// <summary>
        /// Number of subscriptions counted against that connection, summed over all five converter
        /// events rather than kept per event. Unadvise disconnects only when this count is exactly
        /// 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIConvertersViewEventsRefCount;

        /// <summary>
        /// Sink handed to the control's connection point. It is created once in the constructor,
        /// and every converter event's add accessor passes this same instance to Advise.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IConvertersViewEventsClass pIConvertersViewEventsClass;

        /// <summary>
        /// Cookie for the ICmnVisualUIHelperCallback connection. It follows the same
        /// 0-means-disconnected rule as iCookieIConvertersViewEvents.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallback;

        /// <summary>
        /// Subscription count for the ICmnVisualUIHelperCallback connection, summed over the five
        /// UI helper events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallbackRefCount;

        /// <summary>
        /// Sink registered with the ICmnVisualUIHelperCallback connection point and reused for
        /// every Advise on that interface.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;

        /// <summary>
        /// Multicast handler lists for the converter events, read by IConvertersViewEventsClass
        /// each time the control fires. A field is null while nobody is subscribed, and the
        /// matching Fire method then calls no handler.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AddConverterHandler pAddConverterHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal SelectConverterHandler pSelectConverterHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal CloneConverterHandler pCloneConverterHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RemoveConverterHandler pRemoveConverterHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal EditConverterHandler pEditConverterHandler;

        /// <summary>
        /// Handler lists for the UI helper callback events, read by ICmnVisualUIHelperCallbackClass
        /// at fire time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;

        /// <summary>
        /// The string passed to the base constructor is the class id that AxHost uses to create the
        /// hosted control.
        /// </summary>
        public ConvertersView()
            : base("7CBB951E-36A8-4DC1-9351-D7C7ECEDA5F0")
        {
            // The flag becomes true only after every field is set. If any assignment or sink
            // construction throws, the finally block disposes the base host before the exception
            // leaves the constructor, so no half-built control is left behind.
            bool flag = false;
            try
            {
                iCookieIConvertersViewEvents = 0;
                iCookieIConvertersViewEventsRefCount = 0;
                pAddConverterHandler = null;
                pSelectConverterHandler = null;
                pCloneConverterHandler = null;
                pRemoveConverterHandler = null;
                pEditConverterHandler = null;
                // The sink must exist before any event add accessor runs, because those accessors
                // pass it straight to Advise.
                pIConvertersViewEventsClass = new IConvertersViewEventsClass(this);
                iCookieICmnVisualUIHelperCallback = 0;
                iCookieICmnVisualUIHelperCallbackRefCount = 0;
                pSetMessageStringHandler = null;
                pSetHelpHandler = null;
                pSetToolTipHandler = null;
                pEnterModalHandler = null;
                pLeaveModalHandler = null;
                pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Reads and writes the control's border visibility, marshalled as a one-byte boolean in
        /// both directions.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(-519)]
        public bool BorderVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // GetOcx returns null until the hosted control object exists. The getter reports
                // this as InvalidActiveXStateException, naming the property and whether a get or a
                // set failed.
                var ocx = (IConvertersView)GetOcx();
                if (ocx == null)
                {
                    throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertyGet);
                }
                bool borderVisible = ocx.BorderVisible;
                // Keeps this wrapper reachable until the COM call has returned, so the host cannot
                // be collected while the control is still running the call. Every wrapper below
                // repeats this step after its call.
                GC.KeepAlive(this);
                return borderVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                var ocx = (IConvertersView)GetOcx();
                if (ocx == null)
                {
                    throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertySet);
                }
                ocx.BorderVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Hands an object to the control through IConvertersView. The argument first passes
        /// through IConvertersViewConvertInParameter.ObjectToObject, and Detach is the matching
        /// call without an argument.
        /// </summary>
        public void Attach(object Converters)
        {
            var ocx = (IConvertersView)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("Attach", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Attach(IConvertersViewConvertInParameter.ObjectToObject(Converters));
            GC.KeepAlive(this);
        }

        public void Detach()
        {
            var ocx = (IConvertersView)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("Detach", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Detach();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets or sets the control's selected item as a string. It is hidden from the designer and
        /// from the property grid, so its value is never serialized into form code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(23)]
        [Browsable(false)]
        public string Selected
        {
            get
            {
                var ocx = (IConvertersView)GetOcx();
                if (ocx == null)
                {
                    throw new InvalidActiveXStateException("Selected", ActiveXInvokeKind.PropertyGet);
                }
                string selected = ocx.Selected;
                GC.KeepAlive(this);
                return selected;
            }
            set
            {
                var ocx = (IConvertersView)GetOcx();
                if (ocx == null)
                {
                    throw new InvalidActiveXStateException("Selected", ActiveXInvokeKind.PropertySet);
                }
                ocx.Selected = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Read-only object for the current selection. The control's value passes through
        /// IConvertersViewConvertOutParameter.ObjectToObject before it reaches the caller.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(24)]
        [Browsable(false)]
        public object SelectedConverter
        {
            get
            {
                var ocx = (IConvertersView)GetOcx();
                if (ocx == null)
                {
                    throw new InvalidActiveXStateException("SelectedConverter", ActiveXInvokeKind.PropertyGet);
                }
                object selectedConverter = IConvertersViewConvertOutParameter.ObjectToObject(ocx.SelectedConverter);
                GC.KeepAlive(this);
                return selectedConverter;
            }
        }

        /// <summary>
        /// Overload keyed by an int command id and routed through ICmnVisualUIHelper. Its ref
        /// parameters come in the order Enabled, then Checked.
        /// </summary>
        public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
        {
            var ocx = (ICmnVisualUIHelper)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetCommandState(CommandID, ref Enabled, ref Checked);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Overload keyed by CONVERTERSVIEWCOMMAND and routed through IConvertersView, with the
        /// parameter order reversed to Checked, then Enabled. The control takes both as out, so
        /// values the caller sets beforehand are not sent as input.
        /// </summary>
        public void GetCommandState(CONVERTERSVIEWCOMMAND Command, ref bool Checked, ref bool Enabled)
        {
            var ocx = (IConvertersView)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetCommandState(Command, out Checked, out Enabled);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Runs a command by int id through ICmnVisualUIHelper. The overload below takes a
        /// CONVERTERSVIEWCOMMAND and goes through IConvertersView instead.
        /// </summary>
        public virtual void ExecuteCommand(int CommandID)
        {
            var ocx = (ICmnVisualUIHelper)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ExecuteCommand(CommandID);
            GC.KeepAlive(this);
        }

        public void ExecuteCommand(CONVERTERSVIEWCOMMAND Command)
        {
            var ocx = (IConvertersView)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ExecuteCommand(Command);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Attach counterpart on the ICmnVisual interface. Its argument is converted with
        /// ICmnVisualConvertInParameter rather than the IConvertersView converter.
        /// </summary>
        public virtual void Int_Attach(object IproObject)
        {
            var ocx = (ICmnVisual)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("Int_Attach", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Detach counterpart on the ICmnVisual interface.
        /// </summary>
        public virtual void Int_Detach()
        {
            var ocx = (ICmnVisual)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("Int_Detach", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Int_Detach();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the menu handle exactly as the control supplies it. Nothing in this class
        /// releases the handle.
        /// </summary>
        public virtual IntPtr GetMenu(int CommandID)
        {
            var ocx = (ICmnVisualUIHelper)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("GetMenu", ActiveXInvokeKind.MethodInvoke);
            }
            IntPtr menu = ocx.GetMenu(CommandID);
            GC.KeepAlive(this);
            return menu;
        }

        /// <summary>
        /// Returns the control's menu text for a command id, unchanged.
        /// </summary>
        public virtual string GetMenuString(int CommandID)
        {
            var ocx = (ICmnVisualUIHelper)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("GetMenuString", ActiveXInvokeKind.MethodInvoke);
            }
            string menuString = ocx.GetMenuString(CommandID);
            GC.KeepAlive(this);
            return menuString;
        }

        /// <summary>
        /// Returns the control's status message text for a command id, unchanged.
        /// </summary>
        public virtual string GetMessageString(int CommandID)
        {
            var ocx = (ICmnVisualUIHelper)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("GetMessageString", ActiveXInvokeKind.MethodInvoke);
            }
            string messageString = ocx.GetMessageString(CommandID);
            GC.KeepAlive(this);
            return messageString;
        }

        /// <summary>
        /// Passes the language id through to the control untouched.
        /// </summary>
        public virtual void SetUILang(int lID)
        {
            var ocx = (ICmnVisualUIHelper)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("SetUILang", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetUILang(lID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Associates a help id with one command id inside the control.
        /// </summary>
        public virtual void SetCommandHelpID(int CommandID, int HelpID)
        {
            var ocx = (ICmnVisualUIHelper)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("SetCommandHelpID", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCommandHelpID(CommandID, HelpID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Sets the control's own help id, independent of any command.
        /// </summary>
        public virtual void SetHelpID(int HelpID)
        {
            var ocx = (ICmnVisualUIHelper)GetOcx();
            if (ocx == null)
            {
                throw new InvalidActiveXStateException("SetHelpID", ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetHelpID(HelpID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// All five converter events share the IConvertersViewEvents connection. Every add calls
        /// Advise so the shared count rises, and every effective remove calls Unadvise. Example:
        /// adding to OnAddConverter connects with count 1, and adding to OnSelectConverter raises
        /// it to 2. Removing the first handler drops the count to 1 while staying connected, and
        /// removing the second disconnects and resets the cookie to 0.
        /// </summary>
        public event AddConverterHandler OnAddConverter
        {
            add
            {
                // The handler is stored before Advise runs. If the connection succeeds, the very
                // first callback already finds the handler, and adding the same handler twice
                // counts twice.
                pAddConverterHandler += value;
                Advise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount, pIConvertersViewEventsClass);
            }
            remove
            {
                // Removing a handler that is not in the list leaves the delegate instance
                // unchanged. The reference comparison then skips Unadvise, so an unknown handler
                // cannot lower the shared count.
                AddConverterHandler previous = pAddConverterHandler;
                pAddConverterHandler -= value;
                if (!object.ReferenceEquals(previous, pAddConverterHandler))
                {
                    Unadvise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount);
                }
            }
        }

        /// <summary>
        /// Same subscription pattern as OnAddConverter, on the shared converter connection.
        /// </summary>
        public event SelectConverterHandler OnSelectConverter
        {
            add
            {
                pSelectConverterHandler += value;
                Advise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount, pIConvertersViewEventsClass);
            }
            remove
            {
                SelectConverterHandler previous = pSelectConverterHandler;
                pSelectConverterHandler -= value;
                if (!object.ReferenceEquals(previous, pSelectConverterHandler))
                {
                    Unadvise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount);
                }
            }
        }

        /// <summary>
        /// Same subscription pattern as OnAddConverter, on the shared converter connection.
        /// </summary>
        public event CloneConverterHandler OnCloneConverter
        {
            add
            {
                pCloneConverterHandler += value;
                Advise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount, pIConvertersViewEventsClass);
            }
            remove
            {
                CloneConverterHandler previous = pCloneConverterHandler;
                pCloneConverterHandler -= value;
                if (!object.ReferenceEquals(previous, pCloneConverterHandler))
                {
                    Unadvise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount);
                }
            }
        }

        /// <summary>
        /// Same subscription pattern as OnAddConverter, on the shared converter connection.
        /// </summary>
        public event RemoveConverterHandler OnRemoveConverter
        {
            add
            {
                pRemoveConverterHandler += value;
                Advise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount, pIConvertersViewEventsClass);
            }
            remove
            {
                RemoveConverterHandler previous = pRemoveConverterHandler;
                pRemoveConverterHandler -= value;
                if (!object.ReferenceEquals(previous, pRemoveConverterHandler))
                {
                    Unadvise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount);
                }
            }
        }

        /// <summary>
        /// Same subscription pattern as OnAddConverter, on the shared converter connection.
        /// </summary>
        public event EditConverterHandler OnEditConverter
        {
            add
            {
                pEditConverterHandler += value;
                Advise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount, pIConvertersViewEventsClass);
            }
            remove
            {
                EditConverterHandler previous = pEditConverterHandler;
                pEditConverterHandler -= value;
                if (!object.ReferenceEquals(previous, pEditConverterHandler))
                {
                    Unadvise(typeof(IConvertersViewEvents), ref iCookieIConvertersViewEvents, ref iCookieIConvertersViewEventsRefCount);
                }
            }
        }

        /// <summary>
        /// The five UI helper events are virtual and share the ICmnVisualUIHelperCallback cookie
        /// and count. Otherwise they follow the same add and remove pattern as the converter
        /// events.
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
                {
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
                }
            }
        }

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
                {
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
                }
            }
        }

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
                {
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
                }
            }
        }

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
                {
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
                }
            }
        }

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
                {
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
                }
            }
        }

        /// <summary>
        /// Opens the connection for an event interface on first use, otherwise only counts another
        /// subscriber. The cookie and count come in by ref so one method serves both interfaces'
        /// field pairs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            // Locking on this serializes Advise and Unadvise, so two threads cannot both see a
            // cookie of 0 and open two connections.
            Monitor.Enter(this);
            try
            {
                if (iCookie == 0)
                {
                    IConnectionPoint connectionPoint = null;
                    IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)GetOcx();
                    // The connection point is chosen by the GUID of the given event interface
                    // type.
                    Guid gUID = type.GUID;
                    connectionPointContainer.FindConnectionPoint(ref gUID, out connectionPoint);
                    connectionPoint.Advise(pEvents, out iCookie);
                    // Only the runtime wrapper of the connection point is released here. The
                    // connection itself stays open, identified by the cookie, until Unadvise
                    // passes that cookie back.
                    Marshal.ReleaseComObject(connectionPoint);
                    // A subscription is counted only when the control returned a nonzero cookie.
                    // While the cookie stays 0, the next add tries to connect again.
                    if (iCookie != 0)
                    {
                        iRefCount++;
                    }
                }
                else
                {
                    iRefCount++;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Decrements the shared count for an event interface, closing the connection only for the
        /// last counted subscriber.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                // With a count of 2 or more, only the decrement below runs. With exactly 1 and an
                // open cookie, the connection is closed and the cookie reset to 0 before the count
                // drops to 0.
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
                // The decrement runs whether or not the connection was closed.
                iRefCount--;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The hosted control is created while a CActivationContext instance is alive. The using
        /// block disposes that instance as soon as base creation returns or throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override object CreateInstanceCore(Guid clsid)
        {
            using (CActivationContext cActivationContext = new CActivationContext())
            {
                GC.KeepAlive(this);
                var result = base.CreateInstanceCore(clsid);
                return result;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void WndProc(ref Message m)
        {
            // Message numbers 78 and 44 go straight to DefWndProc and skip AxHost's handling.
            // Every other message takes the normal base path.
            switch (m.Msg)
            {
                case 78:
                case 44:
                    DefWndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Sink the control calls for converter events. Each Fire method relays to the parent's
        /// matching handler list, passing the Converter argument through AddRef and the
        /// out-parameter converter, and releasing it once afterwards.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IConvertersViewEventsClass : CEventClass, IConvertersViewEvents
        {
            /// <summary>
            /// Back-reference used to read the parent's handler fields at fire time, so handlers
            /// added after registration are still called.
            /// </summary>
            public ConvertersView pParent;

            public IConvertersViewEventsClass(ConvertersView pparent)
            {
                pParent = pparent;
            }

            /// <summary>
            /// Each handler in the invocation list runs in its own try block, so an exception from
            /// one is swallowed and the remaining handlers still run. DisplayName and Cancel are
            /// shared by ref: if the first handler sets Cancel to true, the second sees true and
            /// may change it, and the last value written is what returns to the control.
            /// </summary>
            public virtual void FireAddConverter(object Converter, string ConverterName, ref string DisplayName, ref bool Cancel)
            {
                if (pParent.pAddConverterHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pAddConverterHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((AddConverterHandler)(object)@delegate)(IConvertersViewEventsConvertOutParameter.ObjectToObject(AddRef(Converter)), ConverterName, ref DisplayName, ref Cancel);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                // Release is called once per firing, even when no handler is attached, while
                // AddRef was applied once for each handler called.
                CEventClass.Release(Converter);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Notification only: no ref parameters flow back to the control, and each handler
            /// receives its own AddRef'd Converter.
            /// </summary>
            public virtual void FireSelectConverter(object Converter, string ConverterName)
            {
                if (pParent.pSelectConverterHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pSelectConverterHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((SelectConverterHandler)(object)@delegate)(IConvertersViewEventsConvertOutParameter.ObjectToObject(AddRef(Converter)), ConverterName);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                CEventClass.Release(Converter);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Cancel is threaded through every handler by ref, so the last handler to write it
            /// decides the value returned to the control.
            /// </summary>
            public virtual void FireCloneConverter(object Converter, string ConverterName, ref bool Cancel)
            {
                if (pParent.pCloneConverterHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pCloneConverterHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((CloneConverterHandler)(object)@delegate)(IConvertersViewEventsConvertOutParameter.ObjectToObject(AddRef(Converter)), ConverterName, ref Cancel);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                CEventClass.Release(Converter);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same Cancel chaining as FireCloneConverter.
            /// </summary>
            public virtual void FireRemoveConverter(object Converter, string ConverterName, ref bool Cancel)
            {
                if (pParent.pRemoveConverterHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pRemoveConverterHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((RemoveConverterHandler)(object)@delegate)(IConvertersViewEventsConvertOutParameter.ObjectToObject(CEventClass.AddRef(Converter)), ConverterName, ref Cancel);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                CEventClass.Release(Converter);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same Cancel chaining as FireCloneConverter.
            /// </summary>
            public virtual void FireEditConverter(object Converter, string ConverterName, ref bool Cancel)
            {
                if (pParent.pEditConverterHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pEditConverterHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((EditConverterHandler)(object)@delegate)(IConvertersViewEventsConvertOutParameter.ObjectToObject(CEventClass.AddRef(Converter)), ConverterName, ref Cancel);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                CEventClass.Release(Converter);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Sink for UI helper callbacks. Its arguments are strings, ints and bools, so no AddRef or
        /// Release step is needed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
        {
            public ConvertersView pParent;

            public ICmnVisualUIHelperCallbackClass(ConvertersView pparent)
            {
                pParent = pparent;
            }

            /// <summary>
            /// Each handler receives the same message string, and exceptions from one handler do
            /// not stop the others.
            /// </summary>
            public virtual void FireSetMessageString(string MessageString)
            {
                if (pParent.pSetMessageStringHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pSetMessageStringHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)(object)@delegate)(MessageString);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Delivers the help id to each handler independently, with exceptions swallowed per
            /// handler.
            /// </summary>
            public virtual void FireSetHelp(int ID)
            {
                if (pParent.pSetHelpHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pSetHelpHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)(object)@delegate)(ID);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// ToolTip is passed by ref through every handler in turn, so each can read or replace
            /// the text left by the previous one before it returns to the control.
            /// </summary>
            public virtual void FireSetToolTip(int ID, ref string ToolTip)
            {
                if (pParent.pSetToolTipHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pSetToolTipHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)(object)@delegate)(ID, ref ToolTip);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Cancel accumulates across handlers by ref, the same way as in the converter events.
            /// </summary>
            public virtual void FireEnterModal(ref bool Cancel)
            {
                if (pParent.pEnterModalHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pEnterModalHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)(object)@delegate)(ref Cancel);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Delivers the modal-exit notification with no arguments, isolating each handler in
            /// its own try block.
            /// </summary>
            public virtual void FireLeaveModal()
            {
                if (pParent.pLeaveModalHandler != null)
                {
                    foreach (Delegate @delegate in pParent.pLeaveModalHandler.GetInvocationList())
                    {
                        if (@delegate != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)(object)@delegate)();
                            }
                            catch (Exception) { }
                        }
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Handler signatures for the converter events. The ref parameters let subscribers send
        /// DisplayName and Cancel back to the control through the Fire methods.
        /// </summary>
        public delegate void AddConverterHandler(object Converter, string ConverterName, ref string DisplayName, ref bool Cancel);

        public delegate void SelectConverterHandler(object Converter, string ConverterName);

        public delegate void CloneConverterHandler(object Converter, string ConverterName, ref bool Cancel);

        public delegate void RemoveConverterHandler(object Converter, string ConverterName, ref bool Cancel);

        public delegate void EditConverterHandler(object Converter, string ConverterName, ref bool Cancel);

    }
}
