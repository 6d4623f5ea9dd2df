/*
 * Hosts an ActiveX control inside a Windows Forms AxHost so a .NET form can use it. Property gets,
 * sets and method calls are forwarded to the live control instance from GetOcx, and
 * InvalidActiveXStateException is thrown when there is none. Events flow the other way: two nested
 * sink objects built in the constructor are registered with the control's connection points, and
 * when the control calls their Fire methods they replay the call to every delegate in the matching
 * handler field. Connection setup is lazy and reference-counted: the first subscription for an
 * interface connects its sink, and the last effective unsubscription disconnects it. Each group of
 * events from one interface shares one cookie and one counter, guarded by a lock on the FontView
 * instance.
 */
namespace DormeTra.ToolBoxes
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Diagnostics;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    /// <summary>
    /// The control appears in the designer toolbox. The class id handed to the base constructor
    /// selects the ActiveX class that AxHost creates. Implementing the three managed interfaces
    /// lets callers reach the control through them rather than through raw COM pointers.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.ComponentModel.ToolboxItem(true)]
    public class FontView : System.Windows.Forms.AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
    {
        /// <summary>
        /// Builds both sink objects before any event can be subscribed, because every add accessor
        /// passes one of them to Advise. A null sink there would reach IConnectionPoint.Advise.
        /// </summary>
        public FontView() : base("60875367-3AAD-4327-A959-700D57D6FF03")
        {
            // Tracks whether both sinks were built. If either constructor throws, the flag stays
            // false, the finally block disposes the partly built host, and the exception then
            // continues to the caller.
            bool initialized = false;
            try
            {
                pIFontViewEventsClass = new IFontViewEventsClass(this);
                pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Routes window messages for the hosting window.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Messages 0x2C and 0x4E go straight to DefWndProc and skip AxHost's own WndProc
            // handling. Every other message takes the base path.
            switch (m.Msg)
            {
                case 0x2C: case 0x4E:
                    this.DefWndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Connection cookie returned by IConnectionPoint.Advise for the IFontViewEvents sink. Zero
        /// means not connected, and Unadvise needs this same value to disconnect.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIFontViewEvents = 0;

        /// <summary>
        /// Live subscription count shared by OnAddFont, OnFontChanged and OnFontChanging. Advise
        /// raises it and Unadvise lowers it, so one connection serves all three events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIFontViewEventsRefCount = 0;

        /// <summary>
        /// Sink object registered for IFontViewEvents. It is created once in the constructor and
        /// reused for every Advise on that interface.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] 
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        internal IFontViewEventsClass pIFontViewEventsClass;

        /// <summary>
        /// Connection cookie for the ICmnVisualUIHelperCallback sink. Zero means not connected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallback = 0;

        /// <summary>
        /// Subscription count shared by the five events raised through ICmnVisualUIHelperCallback:
        /// OnSetMessageString, OnSetHelp, OnSetToolTip, OnEnterModal and OnLeaveModal.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallbackRefCount = 0;

        /// <summary>
        /// Sink object registered for ICmnVisualUIHelperCallback. It is built in the constructor
        /// and passed to Advise by each of the five helper events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] 
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;

        /// <summary>
        /// Connects pEvents to the control's connection point for the outgoing interface identified
        /// by type.GUID. The connection is made only when iCookie is zero; later calls only raise
        /// iRefCount. Both counters are passed by ref so the caller's fields for that interface are
        /// updated in place.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            // Locks on this instance so two subscriptions racing on the same interface cannot both
            // see a zero cookie and connect twice.
            System.Threading.Monitor.Enter(this);
            try
            {
                if (iCookie == 0)
                {
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint cp = null;
                    // The control is reached as an IConnectionPointContainer, and the interface
                    // GUID selects which connection point receives the sink.
                    System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
                    Guid g = type.GUID;
                    cpc.FindConnectionPoint(ref g, out cp);
                    cp.Advise(pEvents, out iCookie);
                    // Releases the connection point wrapper right away. Unadvise keeps only the
                    // cookie and looks the connection point up again when it needs it.
                    Marshal.ReleaseComObject(cp);

                    // The count is raised only when a nonzero cookie came back. If the control
                    // returned zero, the next subscription tries to connect again.
                    if (iCookie != 0)
                        iRefCount++;
                }
                else
                {
                    // Already connected: this subscription only adds to the count. For example, a
                    // second handler added to OnAddFont moves the count from 1 to 2 with no COM
                    // call.
                    iRefCount++;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Undoes one subscription made through Advise, under the same lock on this instance. The
        /// COM connection is torn down only when the last subscription goes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Disconnects only when this is the last subscription. With a count of 2, the
                // first call just lowers it to 1. The next call sees 1, calls
                // IConnectionPoint.Unadvise with the stored cookie and resets the cookie to zero,
                // which lets a later Advise reconnect.
                if (iCookie != 0 && iRefCount == 1)
                {
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint cp = null;
                    System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
                    Guid g = type.GUID;
                    cpc.FindConnectionPoint(ref g, out cp);
                    cp.Unadvise(iCookie);
                    Marshal.ReleaseComObject(cp);
                    iCookie = 0;
                }
                // The count is lowered on every call, whether or not a connection was torn down.
                iRefCount--;
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates the underlying control for the given class id while a CActivationContext object
        /// is alive. The using block disposes that object as soon as base creation returns or
        /// throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override System.Object CreateInstanceCore(Guid clsid)
        {
            // The activation context wraps only the base CreateInstanceCore call, so it is in
            // effect during control creation and nowhere else.
            using (CActivationContext ctx = new CActivationContext())
            {
                GC.KeepAlive(this);
                var retval = base.CreateInstanceCore(clsid);
                return retval;
            }
        }


        /// <summary>
        /// Delegate declarations for events from IFontView.
        /// Delegates are used to bind to the ocx's native coclass events.
        /// </summary>
        /// <param name="FontName">System.String</param><param name="Cancel">System.Boolean</param>
        public delegate void AddFontHandler(string FontName, ref bool Cancel);
        /// <param name="FontName">System.String</param><param name="Enabled">System.Boolean</param>
        public delegate void FontChangedHandler(string FontName, [MarshalAs(UnmanagedType.U1)]bool Enabled);
        /// <param name="FontName">System.String</param><param name="Enabled">System.Boolean</param><param name="Cancel">System.Boolean</param>
        public delegate void FontChangingHandler(string FontName, [MarshalAs(UnmanagedType.U1)]bool Enabled, ref bool Cancel);

        /// <summary>
        /// Occurs when FontView raises the AddFont event.
        /// </summary>
        public event AddFontHandler OnAddFont
        {
            // Adds the handler to the delegate list first and then connects the shared
            // IFontViewEvents sink, or only raises its count. A fire arriving right after
            // connection therefore finds the handler already stored.
            add
            {
                pAddFontHandler = (AddFontHandler)System.Delegate.Combine(pAddFontHandler, value);
                Advise(typeof(IFontViewEvents), ref iCookieIFontViewEvents, ref iCookieIFontViewEventsRefCount, (object)pIFontViewEventsClass);
            }
            // Counts as an unsubscription only if Delegate.Remove changed the list. Removing a
            // handler that was never added leaves the list reference unchanged, so the shared
            // count is not lowered.
            remove
            {
                AddFontHandler previous = pAddFontHandler;
                pAddFontHandler = (AddFontHandler)System.Delegate.Remove(pAddFontHandler, value);
                if (!object.ReferenceEquals(previous, pAddFontHandler))
                    Unadvise(typeof(IFontViewEvents), ref iCookieIFontViewEvents, ref iCookieIFontViewEventsRefCount);
            }
        }

        /// <summary>
        /// Occurs when FontView raises the FontChanged event.
        /// </summary>
        public event FontChangedHandler OnFontChanged
        {
            // Uses the same IFontViewEvents cookie and count as OnAddFont. With one handler on
            // each of these two events the count is 2, and the connection stays until both are
            // removed.
            add
            {
                pFontChangedHandler = (FontChangedHandler)System.Delegate.Combine(pFontChangedHandler, value);
                Advise(typeof(IFontViewEvents), ref iCookieIFontViewEvents, ref iCookieIFontViewEventsRefCount, (object)pIFontViewEventsClass);
            }
            // Unadvise runs only when a handler was actually removed, which keeps the shared count
            // equal to the number of live subscriptions.
            remove
            {
                FontChangedHandler previous = pFontChangedHandler;
                pFontChangedHandler = (FontChangedHandler)System.Delegate.Remove(pFontChangedHandler, value);
                if (!object.ReferenceEquals(previous, pFontChangedHandler))
                    Unadvise(typeof(IFontViewEvents), ref iCookieIFontViewEvents, ref iCookieIFontViewEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs when FontView raises the FontChanging event.
        /// </summary>
        public event FontChangingHandler OnFontChanging
        {
            // Also counts against the IFontViewEvents connection, so subscribing here alone is
            // enough to connect the sink.
            add
            {
                pFontChangingHandler = (FontChangingHandler)System.Delegate.Combine(pFontChangingHandler, value);
                Advise(typeof(IFontViewEvents), ref iCookieIFontViewEvents, ref iCookieIFontViewEventsRefCount, (object)pIFontViewEventsClass);
            }
            // A handler that was not present leaves pFontChangingHandler unchanged, and the
            // reference check then skips Unadvise.
            remove
            {
                FontChangingHandler previous = pFontChangingHandler;
                pFontChangingHandler = (FontChangingHandler)System.Delegate.Remove(pFontChangingHandler, value);
                if (!object.ReferenceEquals(previous, pFontChangingHandler))
                    Unadvise(typeof(IFontViewEvents), ref iCookieIFontViewEvents, ref iCookieIFontViewEventsRefCount);
            }
        }



        /// <summary>
        /// Occurs when FontView raises the SetMessageString event.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString
        {
            // The first of five helper events that share the ICmnVisualUIHelperCallback cookie and
            // count. Any one subscription connects the callback sink for all of them.
            add
            {
                pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)System.Delegate.Combine(pSetMessageStringHandler, value);
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
            }
            // Unsubscription follows the same pattern: only a real removal lowers the shared
            // helper count.
            remove
            {
                ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = pSetMessageStringHandler;
                pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)System.Delegate.Remove(pSetMessageStringHandler, value);
                if (!object.ReferenceEquals(previous, pSetMessageStringHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }

        /// <summary>
        /// Occurs when FontView raises the SetHelp event.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp
        {
            // Adds to pSetHelpHandler and counts one more helper-callback subscription.
            add
            {
                pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)System.Delegate.Combine(pSetHelpHandler, value);
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
            }
            // The shared helper connection is released only when this removal brings the count
            // down from 1.
            remove
            {
                ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = pSetHelpHandler;
                pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)System.Delegate.Remove(pSetHelpHandler, value);
                if (!object.ReferenceEquals(previous, pSetHelpHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }

        /// <summary>
        /// Occurs when FontView raises the SetToolTip event.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip
        {
            // Adds to pSetToolTipHandler and counts one more helper-callback subscription.
            add
            {
                pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)System.Delegate.Combine(pSetToolTipHandler, value);
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
            }
            // Only a handler that was actually present triggers Unadvise on the helper connection.
            remove
            {
                ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = pSetToolTipHandler;
                pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)System.Delegate.Remove(pSetToolTipHandler, value);
                if (!object.ReferenceEquals(previous, pSetToolTipHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        /// <summary>
        /// Occurs when FontView raises the EnterModal event.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal
        {
            // Adds to pEnterModalHandler and counts one more helper-callback subscription.
            add
            {
                pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)System.Delegate.Combine(pEnterModalHandler, value);
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
            }
            // Only a real removal lowers the helper-callback count.
            remove
            {
                ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = pEnterModalHandler;
                pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)System.Delegate.Remove(pEnterModalHandler, value);
                if (!object.ReferenceEquals(previous, pEnterModalHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }

        /// <summary>
        /// Occurs when FontView raises the LeaveModal event.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal
        {
            // Adds to pLeaveModalHandler and counts one more helper-callback subscription.
            add
            {
                pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)System.Delegate.Combine(pLeaveModalHandler, value);
                Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, (object)pICmnVisualUIHelperCallbackClass);
            }
            // Only a real removal lowers the helper-callback count. If this is the last helper
            // subscription, the sink is disconnected.
            remove
            {
                ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = pLeaveModalHandler;
                pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)System.Delegate.Remove(pLeaveModalHandler, value);
                if (!object.ReferenceEquals(previous, pLeaveModalHandler))
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }


        /// <summary>
        /// Multicast list behind OnSetMessageString. FireSetMessageString in the callback sink
        /// reads it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;

        /// <summary>
        /// Multicast list behind OnSetHelp, read by FireSetHelp.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;

        /// <summary>
        /// Multicast list behind OnSetToolTip, read by FireSetToolTip.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;

        /// <summary>
        /// Multicast list behind OnEnterModal, read by FireEnterModal.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;

        /// <summary>
        /// Multicast list behind OnLeaveModal, read by FireLeaveModal.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;

        /// <summary>
        /// Multicast list behind OnAddFont, read by FireAddFont in the IFontViewEvents sink.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AddFontHandler pAddFontHandler;

        /// <summary>
        /// Multicast list behind OnFontChanged, read by FireFontChanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FontChangedHandler pFontChangedHandler;

        /// <summary>
        /// Multicast list behind OnFontChanging, read by FireFontChanging.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FontChangingHandler pFontChangingHandler;


        /// <summary>
        /// Sink that receives IFontViewEvents calls from the control once Advise has registered it.
        /// Each Fire method turns an incoming call into calls on the parent's matching delegate
        /// list.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IFontViewEventsClass : CEventClass, IFontViewEvents
        {
            /// <summary>
            /// Back-reference set once in the constructor. Every Fire method reads the handler
            /// fields through it at the moment the event arrives.
            /// </summary>
            public FontView pParent;

            public IFontViewEventsClass(FontView pparent)
            {
                this.pParent = pparent;
            }

            /// <summary>
            /// Called by the control when a font is about to be added. Cancel is passed by ref
            /// through every handler, and its final value goes back to the control.
            /// </summary>
            public virtual void FireAddFont(string FontName, ref bool Cancel)
            {
                if (this.pParent.pAddFontHandler != null)
                {
                    // Takes the invocation list as an array, so handlers added or removed during
                    // the loop do not change this round of calls.
                    Delegate[] dels = pParent.pAddFontHandler.GetInvocationList();

                    int i;

                    for (i = 0; i < dels.Length; i++)
                    {
                        Delegate del = dels[i];

                        // Each entry is checked for null before it is cast and invoked.
                        if (del != null)
                        {
                            // Each handler runs in its own try block, and the empty catch discards
                            // any exception. A throwing handler therefore does not stop the ones
                            // after it, and no exception goes back to the control. Cancel flows in
                            // order: if handler A sets it to true, handler B sees true and may set
                            // it back to false, and the control gets whatever the last handler
                            // left.
                            try
                            {
                                ((AddFontHandler)del)(FontName, ref Cancel);
                            }
                            catch { }
                        }
                    }
                }

                // Keeps this sink reachable until every handler has returned.
                GC.KeepAlive(this);
                return;
            }

            /// <summary>
            /// Enabled is marshalled as a one-byte boolean. No parameter is by ref, so handlers
            /// cannot pass anything back to the control.
            /// </summary>
            public virtual void FireFontChanged(string FontName, [MarshalAs(UnmanagedType.U1)]bool Enabled)
            {
                if (this.pParent.pFontChangedHandler != null)
                {
                    Delegate[] dels = pParent.pFontChangedHandler.GetInvocationList();

                    int i;

                    for (i = 0; i < dels.Length; i++)
                    {
                        Delegate del = dels[i];

                        if (del != null)
                        {
                            try
                            {
                                ((FontChangedHandler)del)(FontName, Enabled);
                            }
                            catch { }
                        }
                    }
                }

                GC.KeepAlive(this);
                return;
            }

            /// <summary>
            /// Combines both patterns: FontName and Enabled come in by value, and Cancel is
            /// threaded through each handler in list order. The value left by the last handler goes
            /// back to the control.
            /// </summary>
            public virtual void FireFontChanging(string FontName, [MarshalAs(UnmanagedType.U1)]bool Enabled, ref bool Cancel)
            {
                if (this.pParent.pFontChangingHandler != null)
                {
                    Delegate[] dels = pParent.pFontChangingHandler.GetInvocationList();

                    int i;

                    for (i = 0; i < dels.Length; i++)
                    {
                        Delegate del = dels[i];

                        if (del != null)
                        {
                            try
                            {
                                ((FontChangingHandler)del)(FontName, Enabled, ref Cancel);
                            }
                            catch { }
                        }
                    }
                }

                GC.KeepAlive(this);
                return;
            }
        }
    
        /// <summary>
        /// Sink for ICmnVisualUIHelperCallback. It forwards the control's helper callbacks to the
        /// five helper handler lists on the parent, with the same snapshot-and-swallow dispatch as
        /// the font sink.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
        {
            /// <summary>
            /// Back-reference set once in the constructor and read on every callback.
            /// </summary>
            public FontView pParent;

            public ICmnVisualUIHelperCallbackClass(FontView pparent)
            {
                this.pParent = pparent;
            }

            /// <summary>
            /// Delivers MessageString to each OnSetMessageString handler. Exceptions from a handler
            /// are discarded.
            /// </summary>
            public virtual void FireSetMessageString(string MessageString)
            {
                if (this.pParent.pSetMessageStringHandler != null)
                {
                    Delegate[] dels = pParent.pSetMessageStringHandler.GetInvocationList();

                    int i;

                    for (i = 0; i < dels.Length; i++)
                    {
                        Delegate del = dels[i];

                        if (del != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)del)(MessageString);
                            }
                            catch { }
                        }
                    }
                }

                GC.KeepAlive(this);
                return;
            }

            /// <summary>
            /// Delivers the integer ID to each OnSetHelp handler. Nothing is returned to the
            /// control.
            /// </summary>
            public virtual void FireSetHelp(int ID)
            {
                if (this.pParent.pSetHelpHandler != null)
                {
                    Delegate[] dels = pParent.pSetHelpHandler.GetInvocationList();

                    int i;

                    for (i = 0; i < dels.Length; i++)
                    {
                        Delegate del = dels[i];

                        if (del != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)del)(ID);
                            }
                            catch { }
                        }
                    }
                }

                GC.KeepAlive(this);
                return;
            }

            /// <summary>
            /// ToolTip is passed by ref through each handler in turn, so a handler sees the text
            /// left by the one before it. The text after the last handler is what the control
            /// receives.
            /// </summary>
            public virtual void FireSetToolTip(int ID, ref string ToolTip)
            {
                if (this.pParent.pSetToolTipHandler != null)
                {
                    Delegate[] dels = pParent.pSetToolTipHandler.GetInvocationList();

                    int i;

                    for (i = 0; i < dels.Length; i++)
                    {
                        Delegate del = dels[i];

                        if (del != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)del)(ID, ref ToolTip);
                            }
                            catch { }
                        }
                    }
                }

                GC.KeepAlive(this);
                return;
            }

            /// <summary>
            /// Cancel is threaded through each OnEnterModal handler. Any handler can set it, and a
            /// later handler can overwrite it.
            /// </summary>
            public virtual void FireEnterModal(ref bool Cancel)
            {
                if (this.pParent.pEnterModalHandler != null)
                {
                    Delegate[] dels = pParent.pEnterModalHandler.GetInvocationList();

                    int i;

                    for (i = 0; i < dels.Length; i++)
                    {
                        Delegate del = dels[i];

                        if (del != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)del)(ref Cancel);
                            }
                            catch { }
                        }
                    }
                }

                GC.KeepAlive(this);
                return;
            }

            /// <summary>
            /// Runs each OnLeaveModal handler with no arguments. Exceptions are discarded, as in
            /// every other Fire method.
            /// </summary>
            public virtual void FireLeaveModal()
            {
                if (this.pParent.pLeaveModalHandler != null)
                {
                    Delegate[] dels = pParent.pLeaveModalHandler.GetInvocationList();

                    int i;

                    for (i = 0; i < dels.Length; i++)
                    {
                        Delegate del = dels[i];

                        if (del != null)
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)del)();
                            }
                            catch { }
                        }
                    }
                }

                GC.KeepAlive(this);
                return;
            }
        }

        /// <summary>
        /// Retrieves BorderVisible.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        [DispId(-519)]
        public bool BorderVisible
        {
            // The getter reads BorderVisible from the live control, and the returned boolean is
            // marshalled as one byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // With no control instance, the call fails with InvalidActiveXStateException
                // naming the property and the PropertyGet kind.
                IFontView ocxInstance = (IFontView)GetOcx();
                if (ocxInstance == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool retVal = ocxInstance.BorderVisible;
                // Keeps this host reachable until the value has come back from the control.
                GC.KeepAlive(this);
                return retVal;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // The setter fails with the PropertySet kind when no control instance exists.
                // Otherwise it writes the value straight to the control.
                IFontView ocxInstance = (IFontView)GetOcx();
                if (ocxInstance == null)
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocxInstance.BorderVisible = (bool)value;
                GC.KeepAlive(this);
            }
        }

       #region CmnVisual implementation


        /// <summary>
        /// Attaches the control to a setting manager.
        /// </summary>
        /// <param name="SettingManager">ICmnSettingManager</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public void Attach(object SettingManager)
        {
            // Sends SettingManager to the control's Attach after passing it through
            // IFontViewConvertInParameter.ObjectToObject. It throws if the control is not
            // available.
            IFontView ocxInstance = (IFontView)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Attach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.Attach(((object)IFontViewConvertInParameter.ObjectToObject(SettingManager)));
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Detaches the control from its setting manager.
        /// </summary>
        public void Detach()
        {
            // Forwards to the control's Detach through IFontView.
            IFontView ocxInstance = (IFontView)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Detach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.Detach();
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle ICmnVisualUIHelper_GetCommandState
        /// </summary>
        /// <param name="CommandID">System.Int32</param><param name="Enabled">System.Boolean</param><param name="Checked">System.Boolean</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual void GetCommandState(System.Int32 CommandID, ref System.Boolean Enabled, ref System.Boolean Checked)
        {
            // Queries command state through ICmnVisualUIHelper with an integer command id. Enabled
            // and Checked go in by ref, and the control can overwrite them.
            ICmnVisualUIHelper ocxInstance = (ICmnVisualUIHelper)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCommandState", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.GetCommandState(CommandID, ref Enabled, ref Checked);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle GetCommandState
        /// </summary>
        /// <param name="Command">FONTVIEWCOMMAND</param><param name="Checked">bool</param><param name="Enabled">bool</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public void GetCommandState(FONTVIEWCOMMAND Command, ref bool Checked, ref bool Enabled)
        {
            // This overload takes a FONTVIEWCOMMAND and calls IFontView with out parameters, so
            // the caller's incoming values are not sent. Its argument order is Checked then
            // Enabled, the reverse of the integer overload.
            IFontView ocxInstance = (IFontView)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCommandState", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.GetCommandState(Command, out Checked, out Enabled);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle ICmnVisualUIHelper_ExecuteCommand
        /// </summary>
        /// <param name="CommandID">System.Int32</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual void ExecuteCommand(System.Int32 CommandID)
        {
            // Runs a command by integer id through ICmnVisualUIHelper.
            ICmnVisualUIHelper ocxInstance = (ICmnVisualUIHelper)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ExecuteCommand", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.ExecuteCommand(CommandID);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle ExecuteCommand
        /// </summary>
        /// <param name="Command">FONTVIEWCOMMAND</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public void ExecuteCommand(FONTVIEWCOMMAND Command)
        {
            // Runs a command given as FONTVIEWCOMMAND through IFontView rather than through the
            // helper interface.
            IFontView ocxInstance = (IFontView)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ExecuteCommand", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.ExecuteCommand(Command);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle ICmnVisual_Int_Attach
        /// </summary>
        /// <param name="IproObject">System.Object</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual void Int_Attach(object IproObject)
        {
            // Passes IproObject through ICmnVisualConvertInParameter.ObjectToObject and then to
            // the control's ICmnVisual.Int_Attach.
            ICmnVisual ocxInstance = (ICmnVisual)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Int_Attach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.Int_Attach(((object)ICmnVisualConvertInParameter.ObjectToObject(IproObject)));
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle ICmnVisual_Int_Detach
        /// </summary>
        public virtual void Int_Detach()
        {
            // Forwards to ICmnVisual.Int_Detach on the live control.
            ICmnVisual ocxInstance = (ICmnVisual)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Int_Detach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.Int_Detach();
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle ICmnVisualUIHelper_GetMenu
        /// </summary>
        /// <param name="CommandID">System.Int32</param>
        /// <returns>System.IntPtr</returns>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual nint GetMenu(System.Int32 CommandID)
        {
            // Returns the control's result for CommandID as a native-sized integer, passed back to
            // the caller unchanged.
            ICmnVisualUIHelper ocxInstance = (ICmnVisualUIHelper)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMenu", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            var retVal = ocxInstance.GetMenu(CommandID);
            GC.KeepAlive(this);
            return retVal;
        }


        /// <summary>
        /// Appelle ICmnVisualUIHelper_GetMenuString
        /// </summary>
        /// <param name="CommandID">System.Int32</param>
        /// <returns>System.String</returns>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual string GetMenuString(System.Int32 CommandID)
        {
            // Returns the menu string the control reports for CommandID.
            ICmnVisualUIHelper ocxInstance = (ICmnVisualUIHelper)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMenuString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            var retVal = ocxInstance.GetMenuString(CommandID);
            GC.KeepAlive(this);
            return retVal;
        }


        /// <summary>
        /// Appelle ICmnVisualUIHelper_GetMessageString
        /// </summary>
        /// <param name="CommandID">System.Int32</param>
        /// <returns>System.String</returns>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual string GetMessageString(System.Int32 CommandID)
        {
            // Returns the message string the control reports for CommandID.
            ICmnVisualUIHelper ocxInstance = (ICmnVisualUIHelper)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMessageString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            var retVal = ocxInstance.GetMessageString(CommandID);
            GC.KeepAlive(this);
            return retVal;
        }


        /// <summary>
        /// Appelle ICmnVisualUIHelper_SetUILang
        /// </summary>
        /// <param name="lID">System.Int32</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual void SetUILang(System.Int32 lID)
        {
            // Passes the language id lID to the control.
            ICmnVisualUIHelper ocxInstance = (ICmnVisualUIHelper)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetUILang", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.SetUILang(lID);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle ICmnVisualUIHelper_SetCommandHelpID
        /// </summary>
        /// <param name="CommandID">System.Int32</param><param name="HelpID">System.Int32</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual void SetCommandHelpID(System.Int32 CommandID, System.Int32 HelpID)
        {
            // Gives the control a help id to associate with CommandID.
            ICmnVisualUIHelper ocxInstance = (ICmnVisualUIHelper)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCommandHelpID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.SetCommandHelpID(CommandID, HelpID);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appelle ICmnVisualUIHelper_SetHelpID
        /// </summary>
        /// <param name="HelpID">System.Int32</param>
        /// <remarks>Au besoin, convertissez les types d'arguments explicitement.</remarks>
        public virtual void SetHelpID(System.Int32 HelpID)
        {
            // Passes HelpID to the control's SetHelpID. Like every forwarding member here, it
            // throws InvalidActiveXStateException when GetOcx returns null.
            ICmnVisualUIHelper ocxInstance = (ICmnVisualUIHelper)GetOcx();
            if (ocxInstance == null)
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetHelpID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocxInstance.SetHelpID(HelpID);
            GC.KeepAlive(this);
        }


        #endregion
    }
}
