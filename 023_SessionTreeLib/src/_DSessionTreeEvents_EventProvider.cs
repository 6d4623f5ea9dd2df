/*
 * Connects managed event handlers to the tree control's COM connection point. Each add_ method
 * looks up the connection point through Init on first use, creates a fresh
 * _DSessionTreeEvents_SinkHelper that holds just that one handler, advises it and records it in a
 * list shared by all seven events. Each remove_ method finds the first matching helper and
 * unadvises it by its cookie. Once the list is empty, it releases the connection point, so the
 * next add starts over. Every add and remove locks on the provider instance, so one thread at a
 * time changes the list and the connection point.
 */
namespace SessionTreeLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    /// <summary>
    ///  SessionTreeLib _DSessionTreeEvents Event wrapper
    /// </summary>
    internal sealed partial class _DSessionTreeEvents_EventProvider : _DSessionTreeEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Holds the control weakly, so this provider does not keep it alive; the false argument
        /// makes it a short weak reference that stops tracking the object once it is finalized.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        
        /// <summary>
        /// One helper per add call, across every event kind. It is null until the first add, is
        /// created in Init together with m_ConnectionPoint, and is nulled together with it by the
        /// remove methods.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for the events interface; a null value is what tells the add methods to
        /// run Init first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Asks the container for the connection point of the events interface named by the IID
        /// built below, then starts an empty helper list. It runs whenever m_ConnectionPoint is
        /// null, which means both on the first add and on the first add after the last handler was
        /// removed. If the weakly held container has already been collected, Target is null and the
        /// FindConnectionPoint call throws a NullReferenceException.
        /// </summary>
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            // The IID is built from 16 raw bytes in the order the Guid(byte[]) constructor
            // expects; FindConnectionPoint takes it by ref.
            System.Guid tmpIID = new System.Guid(new byte[] {
                        188,
                        7,
                        216,
                        107,
                        137,
                        25,
                        235,
                        66,
                        163,
                        144,
                        4,
                        194,
                        72,
                        254,
                        60,
                        178});
            ((IConnectionPointContainer)(this.m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            // The out value is already an IConnectionPoint; it is stored so that every later add
            // and remove uses the same connection.
            this.m_ConnectionPoint = ((IConnectionPoint)(tmpConnectionPoint));
            // A new list is made here rather than reusing an old one, because the remove methods
            // set the field to null when they release the connection point.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Registers one handler. Each call gets its own sink and its own Advise, so adding the
        /// same handler twice makes two connections, and the handler is called once through each of
        /// them.
        /// </summary>
        public void add_ShowContextMenu(_DSessionTreeEvents_ShowContextMenuEventHandler handler) {
            // Locking on this serializes all add and remove calls on this provider, because they
            // all share the helper list and the connection point.
            lock(this) {
                // Null either before the first subscription or after the last removal released the
                // connection point.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DSessionTreeEvents_SinkHelper tmpSinkHelper = new _DSessionTreeEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise hands the sink to the control and returns a cookie; the cookie has to be
                // kept because Unadvise needs it to detach exactly this sink.
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only this one delegate field is set, so when the control calls the sink's other
                // event methods they find null and do nothing.
                tmpSinkHelper.m_ShowContextMenuDelegate = handler;
                // The helper stays in the list so that remove can find it by its delegate and
                // reach its cookie.
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Detaches the first sink whose ShowContextMenu delegate equals the handler, so a handler
        /// added twice must be removed twice. Nothing happens if no add has run yet, if the
        /// connection was already released, or if no sink matches.
        /// </summary>
        public void remove_ShowContextMenu(_DSessionTreeEvents_ShowContextMenuEventHandler handler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    // tmpCount is the list size before removal and counts sinks for all seven
                    // events, not just this one. Bounding the loop by it is fine because the loop
                    // exits right after its single RemoveAt.
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DSessionTreeEvents_SinkHelper tmpSinkHelper = ((_DSessionTreeEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                        // Delegate.Equals compares the delegate type, target and method, so a new
                        // delegate built from the same method on the same object still matches.
                        if (((tmpSinkHelper.m_ShowContextMenuDelegate != null) 
                                    && tmpSinkHelper.m_ShowContextMenuDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            // Unadvise uses the cookie saved at add time, so the control stops
                            // calling this particular sink.
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // If more than one sink existed before removal, others remain and the
                            // connection point stays. Example: with two handlers of any kinds
                            // registered, tmpCount is 2, so one is removed and the other stays
                            // advised. With tmpCount 1 the list is now empty, and execution falls
                            // through to the release.
                            if ((tmpCount > 1)) {
                                break;
                            }
                            // Releases the runtime's reference to the connection point and nulls
                            // both fields, so the next add runs Init and builds a new list.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same steps as add_ShowContextMenu; only the sink's SelectionChanged field is filled.
        /// </summary>
        public void add_SelectionChanged(_DSessionTreeEvents_SelectionChangedEventHandler handler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DSessionTreeEvents_SinkHelper tmpSinkHelper = new _DSessionTreeEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_SelectionChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Checks only m_SelectionChangedDelegate, so sinks created for other events are skipped
        /// even if they hold an equal delegate. The last-sink release works as in
        /// remove_ShowContextMenu.
        /// </summary>
        public void remove_SelectionChanged(_DSessionTreeEvents_SelectionChangedEventHandler handler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DSessionTreeEvents_SinkHelper tmpSinkHelper = ((_DSessionTreeEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_SelectionChangedDelegate != null) 
                                    && tmpSinkHelper.m_SelectionChangedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The handler receives cancelEdit by ref through the sink, so a value it writes goes back
        /// to the control.
        /// </summary>
        public void add_BeforeEdit(_DSessionTreeEvents_BeforeEditEventHandler handler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DSessionTreeEvents_SinkHelper tmpSinkHelper = new _DSessionTreeEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_BeforeEditDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one matching BeforeEdit sink per call. The connection point is released only
        /// when this sink was the last one of any event kind.
        /// </summary>
        public void remove_BeforeEdit(_DSessionTreeEvents_BeforeEditEventHandler handler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DSessionTreeEvents_SinkHelper tmpSinkHelper = ((_DSessionTreeEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_BeforeEditDelegate != null) 
                                    && tmpSinkHelper.m_BeforeEditDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same steps as the other adds, with the handler stored in the sink's EditItem field.
        /// </summary>
        public void add_EditItem(_DSessionTreeEvents_EditItemEventHandler handler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DSessionTreeEvents_SinkHelper tmpSinkHelper = new _DSessionTreeEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_EditItemDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on m_EditItemDelegate only, and releases the connection point when the matched
        /// sink was the last one in the list.
        /// </summary>
        public void remove_EditItem(_DSessionTreeEvents_EditItemEventHandler handler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DSessionTreeEvents_SinkHelper tmpSinkHelper = ((_DSessionTreeEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_EditItemDelegate != null) 
                                    && tmpSinkHelper.m_EditItemDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same steps as the other adds; cancelDrag reaches the handler by ref through the sink.
        /// </summary>
        public void add_DragStart(_DSessionTreeEvents_DragStartEventHandler handler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DSessionTreeEvents_SinkHelper tmpSinkHelper = new _DSessionTreeEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_DragStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first DragStart sink whose delegate equals handler; if none matches, the
        /// list and connection are left unchanged.
        /// </summary>
        public void remove_DragStart(_DSessionTreeEvents_DragStartEventHandler handler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DSessionTreeEvents_SinkHelper tmpSinkHelper = ((_DSessionTreeEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_DragStartDelegate != null) 
                                    && tmpSinkHelper.m_DragStartDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same steps as the other adds; the handler gets doDrop by ref through the sink.
        /// </summary>
        public void add_DragOverNode(_DSessionTreeEvents_DragOverNodeEventHandler handler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DSessionTreeEvents_SinkHelper tmpSinkHelper = new _DSessionTreeEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_DragOverNodeDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on m_DragOverNodeDelegate only; the last-sink release works as in the other
        /// remove methods.
        /// </summary>
        public void remove_DragOverNode(_DSessionTreeEvents_DragOverNodeEventHandler handler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DSessionTreeEvents_SinkHelper tmpSinkHelper = ((_DSessionTreeEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_DragOverNodeDelegate != null) 
                                    && tmpSinkHelper.m_DragOverNodeDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same steps as the other adds, with the handler stored in the sink's DragDropped field.
        /// </summary>
        public void add_DragDropped(_DSessionTreeEvents_DragDroppedEventHandler handler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DSessionTreeEvents_SinkHelper tmpSinkHelper = new _DSessionTreeEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_DragDroppedDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one matching DragDropped sink per call. When it was the only sink left, the
        /// connection point is released and both fields are nulled.
        /// </summary>
        public void remove_DragDropped(_DSessionTreeEvents_DragDroppedEventHandler handler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DSessionTreeEvents_SinkHelper tmpSinkHelper = ((_DSessionTreeEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_DragDroppedDelegate != null) 
                                    && tmpSinkHelper.m_DragDroppedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Casts to IConnectionPointContainer at once, so an object that lacks that interface fails
        /// here with InvalidCastException rather than at the first add. No connection point is
        /// looked up until an add runs.
        /// </summary>
        public _DSessionTreeEvents_EventProvider(object container) {
            this.m_wkConnectionPointContainer = new System.WeakReference(((IConnectionPointContainer)(container)), false);
        }
        
        /// <summary>
        /// Runs Finalize directly, then tells the GC not to call the finalizer again, so that
        /// cleanup runs only once for a disposed provider.
        /// </summary>
        public void Dispose() {
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
