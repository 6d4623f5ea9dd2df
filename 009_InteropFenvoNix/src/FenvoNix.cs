/*
 * Connects a COM event source to .NET delegates. _DLFTextEvents_EventProvider wraps a COM object
 * that exposes IConnectionPointContainer and looks up a single connection point on the first
 * subscription. Each add_ method then creates a new _DLFTextEvents_SinkHelper, fills in only that
 * event's delegate slot, Advises the sink and records the cookie it gets back. When the COM source
 * raises an event, it calls the sink's interface method, which passes the arguments on to the
 * stored delegate if one is set. The matching remove_ method finds the first sink holding an equal
 * delegate and Unadvises its cookie. If that sink was the only one left, it also releases the
 * connection point, so the next add_ starts again from Init. Every add_ and remove_ method locks
 * on the provider instance, so only one thread at a time changes the sink list and the connection
 * point.
 */
using System;
using System.Runtime.InteropServices;
namespace Interop.FenvoNix {
    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM reaches this sink only
    /// through the _DLFTextEvents interface it implements. FHidden marks the type as hidden in
    /// type-library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
        public sealed class _DLFTextEvents_SinkHelper  : _DLFTextEvents 
    {
        /// <summary>
        /// Holds the cookie that IConnectionPoint.Advise returned for this sink; the provider hands
        /// it back to Unadvise when the handler is removed. It stays zero until Advise succeeds,
        /// because the provider assigns it only after Advise returns.
        /// </summary>
        public int m_dwCookie ;

        /// <summary>
        /// Each provider add_ call fills exactly one of these delegate slots and leaves the others
        /// null. A sink therefore reacts to one event type and ignores the other callbacks that its
        /// connection delivers to it.
        /// </summary>
        public _DLFTextEvents_TextModeChangeEventHandler m_TextModeChangeDelegate ;
        public _DLFTextEvents_TextModeRequestEventHandler m_TextModeRequestDelegate ;
        public _DLFTextEvents_TextEditingEventHandler m_TextEditingDelegate ;
        public _DLFTextEvents_ContextSelectionEventHandler m_ContextSelectionDelegate ;
        public _DLFTextEvents_NewAnnotationEventHandler m_NewAnnotationDelegate ;
        public _DLFTextEvents_DeleteAnnotationRequestEventHandler m_DeleteAnnotationRequestDelegate ;
        public _DLFTextEvents_AnnotationColorRequestEventHandler m_AnnotationColorRequestDelegate ;
        public _DLFTextEvents_FontRequestEventHandler m_FontRequestDelegate ;
        public _DLFTextEvents_TextFindResultEventHandler m_TextFindResultDelegate ;
        public _DLFTextEvents_CriticalErrorEventHandler m_CriticalErrorDelegate ;
        public _DLFTextEvents_AnnotationSelectedEventHandler m_AnnotationSelectedDelegate ;
    
        #region _DLFTextEvents_Event Members

        /// <summary>
        /// Called by the COM source through the event interface. The null test matters because
        /// every sink receives every event type on its connection, but for all types except one its
        /// delegate is null, and such calls are dropped. The test also covers the gap in add_
        /// between Advise and the delegate assignment, when the source may already be calling in.
        /// </summary>
        public void TextModeChange ( uint a)
        {
            if ((this.m_TextModeChangeDelegate != null)) {
                this.m_TextModeChangeDelegate ( a) ;
            }
        }

        /// <summary>
        /// Passes the value on unchanged. Like every method in this region, it runs on whatever
        /// thread the COM source uses to raise the event, and any exception the delegate throws
        /// propagates out of this method into that COM call.
        /// </summary>
        public void TextModeRequest ( uint a)
        {
            if ((this.m_TextModeRequestDelegate != null)) {
                this.m_TextModeRequestDelegate ( a) ;
            }
        }

        /// <summary>
        /// The bool that arrives from COM goes straight to the delegate; this method converts
        /// nothing beyond what the interop marshaller has already done.
        /// </summary>
        public void TextEditing ( bool a)
        {
            if ((this.m_TextEditingDelegate != null)) {
                this.m_TextEditingDelegate ( a) ;
            }
        }

        public void ContextSelection ( int a)
        {
            if ((this.m_ContextSelectionDelegate != null)) {
                this.m_ContextSelectionDelegate ( a) ;
            }
        }

        /// <summary>
        /// All five arguments reach the delegate in the order they arrive; the sink neither
        /// inspects nor validates any of them.
        /// </summary>
        public void NewAnnotation ( int a,  uint b,  int c,  int d, 
            bool e)
        {
            if ((this.m_NewAnnotationDelegate != null)) {
                this.m_NewAnnotationDelegate ( a, b, c, d, 
                    e) ;
            }
        }

        public void DeleteAnnotationRequest ( int a,  bool b)
        {
            if ((this.m_DeleteAnnotationRequestDelegate != null)) {
                this.m_DeleteAnnotationRequestDelegate ( a, b) ;
            }
        }

        public void AnnotationColorRequest ( int a,  uint b)
        {
            if ((this.m_AnnotationColorRequestDelegate != null)) {
                this.m_AnnotationColorRequestDelegate ( a, b) ;
            }
        }

        /// <summary>
        /// This event has no arguments, so forwarding is a plain invocation; with no handler
        /// stored, the call does nothing.
        /// </summary>
        public void FontRequest ()
        {
            if ((this.m_FontRequestDelegate != null)) {
                this.m_FontRequestDelegate () ;
            }
        }

        /// <summary>
        /// The four arguments are forwarded in order, with the uint and bool values passed exactly
        /// as received.
        /// </summary>
        public void TextFindResult ( uint a,  bool b,  int c,  int d)
        {
            if ((this.m_TextFindResultDelegate != null)) {
                this.m_TextFindResultDelegate ( a, b, c, d) ;
            }
        }

        public void CriticalError ( int a)
        {
            if ((this.m_CriticalErrorDelegate != null)) {
                this.m_CriticalErrorDelegate ( a) ;
            }
        }

        public void AnnotationSelected ( int a)
        {
            if ((this.m_AnnotationSelectedDelegate != null)) {
                this.m_AnnotationSelectedDelegate ( a) ;
            }
        }

        #endregion

        /// <summary>
        /// The constructor is internal, so only code in this assembly, such as the provider's add_
        /// methods, creates sinks. The explicit nulls and zero equal the field defaults; the cookie
        /// and one delegate are filled in afterwards by the caller.
        /// </summary>
        internal _DLFTextEvents_SinkHelper ()
        {
            this.m_dwCookie = 0 ;
            this.m_TextModeChangeDelegate = null ;
            this.m_TextModeRequestDelegate = null ;
            this.m_TextEditingDelegate = null ;
            this.m_ContextSelectionDelegate = null ;
            this.m_NewAnnotationDelegate = null ;
            this.m_DeleteAnnotationRequestDelegate = null ;
            this.m_AnnotationColorRequestDelegate = null ;
            this.m_FontRequestDelegate = null ;
            this.m_TextFindResultDelegate = null ;
            this.m_CriticalErrorDelegate = null ;
            this.m_AnnotationSelectedDelegate = null ;
        }

    }

    // Event Proxy Class
    sealed partial class _DLFTextEvents_EventProvider
         : _DLFTextEvents_Event, IDisposable 
        {
        /// <summary>
        /// A weak reference keeps the provider from holding the COM container alive on its own. The
        /// container is read back only in Init, which runs on the first subscription or on the
        /// first add_ after the last handler has been removed.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer ;
        /// <summary>
        /// Holds one sink per subscribed handler, of any event type, in subscription order. It is
        /// null before Init and becomes null again when the last sink is removed; the remove_
        /// methods check for that null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers ;
        /// <summary>
        /// Stays null until the first add_ runs Init, and is set back to null after
        /// ReleaseComObject when the list empties. The add_ methods treat this null as the signal
        /// to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint ;

        /// <summary>
        /// Looks up the connection point for the event interface and creates an empty sink list. It
        /// is called only from add_ methods, while they hold the lock and m_ConnectionPoint is
        /// null. If FindConnectionPoint throws, neither field is assigned, so the next add_ tries
        /// again.
        /// </summary>
        private void Init ()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp ;
            System.Guid tmpRef ;
            // The byte array is the interface identifier passed to FindConnectionPoint, and it
            // selects which connection point the container returns.
            tmpRef = new System.Guid(new byte[] {0x67,0x73,0x84,0xB0,0x92,0x69,0x1D,0x41,0x96,0x22,0x4A,0x6C,
            0x65,0x41,0xE1,0x76}) ;
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint ( 
                ref tmpRef, out tmp) ;
            this.m_ConnectionPoint = tmp;
            this.m_aEventSinkHelpers = (new System.Collections.ArrayList()) ;
        }

        /// <summary>
        /// Each call registers its own sink with its own cookie, even for a delegate that was added
        /// before. Adding one handler twice gives two sinks, so the handler runs twice per event,
        /// and removing both needs two remove calls.
        /// </summary>
        public void add_TextModeChange ( _DLFTextEvents_TextModeChangeEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                // Locks on the provider itself. All add_ and remove_ methods use this same lock,
                // so Init, Advise and the list update run as one step with respect to one another.
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                // Advise hands the sink to the COM source. If Advise throws, the sink is never
                // added to the list, and the finally block still releases the lock.
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                // The delegate is stored only after Advise. Any callback that arrives before this
                // point meets a null slot and is ignored by the sink.
                tmp.m_TextModeChangeDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Removes at most one sink: the first whose TextModeChange delegate Equals the argument. A
        /// delegate that was never added, or a null argument, matches nothing and the call changes
        /// nothing. Delegate equality compares target and method, and for multicast delegates the
        /// whole invocation list. A new delegate built from the same method and target therefore
        /// still matches.
        /// </summary>
        public void remove_TextModeChange ( _DLFTextEvents_TextModeChangeEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                // The list is null when no handler is registered or the last one has been removed;
                // in that case there is nothing to search.
                if ((this.m_aEventSinkHelpers != null)) {
                    // The count is taken before removal, so it includes the sink that is about to
                    // be removed.
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_TextModeChangeDelegate != null) 
                                    && (tmp.m_TextModeChangeDelegate.Equals ( a) == true))) {
                            // Removing an entry shifts the later ones down, which does not disturb
                            // the loop because it exits right after a match. Unadvise then uses
                            // the cookie stored when this sink was advised.
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            // Example: with three sinks registered, iEventCt is 3, so two remain
                            // after the removal and the connection point is kept. With one sink,
                            // iEventCt is 1, the list is now empty, and the code falls through to
                            // release the connection point. The count covers sinks of every event
                            // type, not just this one.
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            // Releasing the runtime callable wrapper and clearing both fields
                            // returns the provider to its starting state. The next add_ of any
                            // event then calls Init and looks up the connection point again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// The sink created here answers only TextModeRequest callbacks; its other ten delegate
        /// slots keep the nulls set by the constructor.
        /// </summary>
        public void add_TextModeRequest ( _DLFTextEvents_TextModeRequestEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                // Init runs here only when no sink of any type is registered, because all eleven
                // add_ methods share one connection point and one sink list.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_TextModeRequestDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Searches the shared list and skips sinks registered for other events, because their
        /// TextModeRequest slot is null.
        /// </summary>
        public void remove_TextModeRequest ( _DLFTextEvents_TextModeRequestEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_TextModeRequestDelegate != null) 
                                    && (tmp.m_TextModeRequestDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            // Example with mixed events: one TextModeChange sink plus one
                            // TextModeRequest sink gives iEventCt 2 here. Removing the latter
                            // therefore keeps the connection point alive for the former.
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Advise reports the cookie through an out parameter, so the zero assigned beforehand is
        /// always overwritten when Advise returns normally.
        /// </summary>
        public void add_TextEditing ( _DLFTextEvents_TextEditingEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_TextEditingDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// If the same handler was added twice, one call removes only the earlier sink. The later
        /// sink keeps delivering TextEditing until a second remove_ call.
        /// </summary>
        public void remove_TextEditing ( _DLFTextEvents_TextEditingEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_TextEditingDelegate != null) 
                                    && (tmp.m_TextEditingDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        public void add_ContextSelection ( _DLFTextEvents_ContextSelectionEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_ContextSelectionDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// The sink leaves the list before Unadvise is called. If Unadvise throws, the list no
        /// longer holds that sink, and the finally block still releases the lock.
        /// </summary>
        public void remove_ContextSelection ( _DLFTextEvents_ContextSelectionEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_ContextSelectionDelegate != null) 
                                    && (tmp.m_ContextSelectionDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// The delegate stored here receives all five arguments from the sink's NewAnnotation
        /// method.
        /// </summary>
        public void add_NewAnnotation ( _DLFTextEvents_NewAnnotationEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_NewAnnotationDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Removing the last sink also sets m_aEventSinkHelpers to null. After that, a remove_ for
        /// any event finds the null list and returns without searching.
        /// </summary>
        public void remove_NewAnnotation ( _DLFTextEvents_NewAnnotationEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_NewAnnotationDelegate != null) 
                                    && (tmp.m_NewAnnotationDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        public void add_DeleteAnnotationRequest ( _DLFTextEvents_DeleteAnnotationRequestEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_DeleteAnnotationRequestDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// A handler for one event type can never remove a handler for another, because each
        /// remove_ compares only its own delegate slot.
        /// </summary>
        public void remove_DeleteAnnotationRequest ( _DLFTextEvents_DeleteAnnotationRequestEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_DeleteAnnotationRequestDelegate != null) 
                                    && (tmp.m_DeleteAnnotationRequestDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// While at least one sink remains registered, Advise goes to the cached connection point
        /// and no new FindConnectionPoint lookup happens.
        /// </summary>
        public void add_AnnotationColorRequest ( _DLFTextEvents_AnnotationColorRequestEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_AnnotationColorRequestDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        public void remove_AnnotationColorRequest ( _DLFTextEvents_AnnotationColorRequestEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_AnnotationColorRequestDelegate != null) 
                                    && (tmp.m_AnnotationColorRequestDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        public void add_FontRequest ( _DLFTextEvents_FontRequestEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_FontRequestDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Only iEventCt, captured before the loop, decides whether to release. A value of 1 means
        /// this was the only sink left of any type.
        /// </summary>
        public void remove_FontRequest ( _DLFTextEvents_FontRequestEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_FontRequestDelegate != null) 
                                    && (tmp.m_FontRequestDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// The TextFindResult delegate runs on the COM source's callback thread, not on the thread
        /// that called this method.
        /// </summary>
        public void add_TextFindResult ( _DLFTextEvents_TextFindResultEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_TextFindResultDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Passing a delegate that was registered through a different add_ method matches nothing
        /// here, and the list stays unchanged.
        /// </summary>
        public void remove_TextFindResult ( _DLFTextEvents_TextFindResultEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_TextFindResultDelegate != null) 
                                    && (tmp.m_TextFindResultDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// The lock is held while Advise runs, so a concurrent add_ or remove_ on this provider
        /// waits until the new sink is in the list.
        /// </summary>
        public void add_CriticalError ( _DLFTextEvents_CriticalErrorEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_CriticalErrorDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Unadvise runs while the lock is held, so no other add_ or remove_ on this provider can
        /// change the list or the connection point during the call.
        /// </summary>
        public void remove_CriticalError ( _DLFTextEvents_CriticalErrorEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_CriticalErrorDelegate != null) 
                                    && (tmp.m_CriticalErrorDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Each new sink goes at the end of the list, so the remove_ methods meet earlier
        /// subscriptions first.
        /// </summary>
        public void add_AnnotationSelected ( _DLFTextEvents_AnnotationSelectedEventHandler a)
        {
            _DLFTextEvents_SinkHelper tmp;
            int dwCookie;
            try {
                System.Threading.Monitor.Enter(this);
        
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                tmp = (new _DLFTextEvents_SinkHelper()) ;
                dwCookie = 0;
                this.m_ConnectionPoint.Advise ( tmp, out dwCookie) ;
                tmp.m_dwCookie = dwCookie;
                tmp.m_AnnotationSelectedDelegate = a;
                this.m_aEventSinkHelpers.Add ( tmp) ;
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// Once the break is reached, the method does no further work apart from releasing the lock
        /// in the finally block.
        /// </summary>
        public void remove_AnnotationSelected ( _DLFTextEvents_AnnotationSelectedEventHandler a)
        {
            int iEventCt;
            int iEvent = 0;
            _DLFTextEvents_SinkHelper tmp;
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    iEventCt = this.m_aEventSinkHelpers.Count;
                    for ( ; (iEvent < iEventCt); iEvent ++ ) {
                        tmp = ((_DLFTextEvents_SinkHelper)(this.m_aEventSinkHelpers[iEvent])) ;
                        if (((tmp.m_AnnotationSelectedDelegate != null) 
                                    && (tmp.m_AnnotationSelectedDelegate.Equals ( a) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt ( iEvent) ;
                            m_ConnectionPoint.Unadvise ( tmp.m_dwCookie) ;
                            if ((iEventCt > 1)) {
                                break ;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint) ;
                            this.m_ConnectionPoint = null ;
                            this.m_aEventSinkHelpers = null ;
                            break ;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this); }
        }

        /// <summary>
        /// If ContainerObj does not implement IConnectionPointContainer, the cast throws
        /// InvalidCastException, so no provider is built around such an object. No COM call is made
        /// here; the connection point is looked up only when the first add_ runs.
        /// </summary>
        public _DLFTextEvents_EventProvider (object ContainerObj)
        {
            m_wkConnectionPointContainer = new System.WeakReference ( (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)ContainerObj) ;
        }

        /// <summary>
        /// Runs the class's Finalize logic directly, then suppresses the finalizer so the garbage
        /// collector does not run that cleanup a second time.
        /// </summary>
        public void Dispose ()
        {
            this.Finalize () ;
            System.GC.SuppressFinalize ( this) ;
        }

    }
}
