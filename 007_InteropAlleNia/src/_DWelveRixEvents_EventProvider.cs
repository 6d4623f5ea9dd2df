/*
 * Bridges a COM object's outgoing event interface to .NET delegates: each add_ method subscribes
 * one handler and each remove_ method unsubscribes it. On the first subscription, Init asks the
 * container, held through a weak reference, for the matching connection point. Every handler then
 * gets its own sink helper object, which is advised on that connection point, and the returned
 * cookie is stored in the helper. Helpers for all events share one list and one connection point,
 * and every add and remove runs under a lock on this instance. When a remove takes out the only
 * remaining helper, the connection point is released and both fields are cleared, so the next add
 * starts over through Init.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace Interop.AlleNia {
    internal sealed partial class _DWelveRixEvents_EventProvider : _DWelveRixEvents_Event, IDisposable {
        
        /// <summary>
        /// Holds the COM object passed to the constructor without keeping it alive; Init reads its
        /// Target only once, on the first subscription after construction or after a full teardown.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Sink helpers for every subscribed handler of every event, in subscription order. It is
        /// null before the first add and again after the last helper is removed, so a null list and
        /// a null connection point go together.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point that all helpers are advised on. The add methods test it for null to
        /// decide whether Init must run first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface identified by the Guid below and
        /// starts a fresh, empty helper list. It is called only from the add methods, inside their
        /// lock, and only when m_ConnectionPoint is null.
        /// </summary>
        private void Init() {
            IConnectionPoint cp = null;
            // Guid(byte[]) requires exactly 16 bytes; these select which outgoing interface
            // FindConnectionPoint returns a connection point for.
            Guid g = new System.Guid(new byte[] {
                        0xc0, 
                        0x4b, 
                        0x97, 
                        0xc3, 
                        0x24, 
                        0x16, 
                        0xfd, 
                        0x49, 
                        0xa7, 
                        0x89, 
                        0x59, 
                        0xe3, 
                        0xd2, 
                        0x8, 
                        0xb9, 
                        0x80});
            ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref g, out cp);
            // Stored only after FindConnectionPoint returns. If that call throws, the field stays
            // null and the next add tries Init again.
            m_ConnectionPoint = cp;
            // A new list replaces any earlier one. This is consistent because teardown in the
            // remove methods nulls the list together with the connection point.
            m_aEventSinkHelpers = new ArrayList();
        }
        

        /// <summary>
        /// Subscribes one MouseDown handler. It ensures the connection point exists, advises a new
        /// sink helper on it, and records the helper so the matching remove can find it by
        /// delegate. Adding the same delegate twice creates two helpers with two cookies, and it is
        /// then called twice per event.
        /// </summary>
        public void add_MouseDown(_DWelveRixEvents_MouseDownEventHandler a) {
            // Locks on this instance. It is the same lock every add and remove uses, so Init, the
            // list and the connection point are never changed by two subscribers at once.
            lock(this) {
                // Lazy connection: no connection point is looked up until someone subscribes, and
                // it is looked up again after a full teardown.
                if (m_ConnectionPoint == null) Init();
                // A helper per handler, not per event: each helper carries its own cookie, so
                // Unadvise can detach exactly one subscription.
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                // Advise runs before the delegate is stored and before the helper is listed. If it
                // throws, nothing is recorded and the list stays as it was.
                m_ConnectionPoint.Advise(sh, out cookie);
                // The cookie is the only handle Unadvise accepts, so it must be kept on the helper
                // for removal.
                sh.m_dwCookie = cookie;
                sh.m_MouseDownDelegate = a;
                // The list is what the remove methods search; a helper advised but not listed
                // could never be unadvised through this class.
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Finds the first helper whose MouseDown delegate equals the given one, removes it from
        /// the list and unadvises its cookie. If it was the only helper of any kind, the method
        /// also releases the connection point. Passing a handler that was never added changes
        /// nothing.
        /// </summary>
        public void remove_MouseDown(_DWelveRixEvents_MouseDownEventHandler a) {
            lock(this) {
                // A null list means nothing is subscribed, either because no add has run or
                // because the last helper was already removed; there is nothing to search.
                if (m_aEventSinkHelpers != null) {
                    // The count is taken before removal and drives both the loop bound and the
                    // teardown test. For example, with helpers [MouseUp, MouseDown], count is 2:
                    // the MouseDown match at index 1 is removed and the loop breaks, leaving one
                    // helper advised.
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        // Helpers created for other events have a null MouseDown field, so the
                        // null check makes them skip here. Delegate Equals compares invocation
                        // lists, so a handler built from the same target and method as the one
                        // added still matches.
                        if (sh.m_MouseDownDelegate != null && sh.m_MouseDownDelegate.Equals(a)) {
                            // The helper is taken out of the list first, and the local sh still
                            // holds its cookie for the Unadvise on the next step.
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            // With more than one helper before removal, others are still advised
                            // on this connection point, so it must stay open. The break also stops
                            // iteration over the now shorter list.
                            if (count > 1) break;
                            // Reached only when count was 1, meaning the helper just removed was
                            // the last subscriber of any event; the connection point's runtime
                            // callable wrapper is released.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            // Clearing both fields restores the initial state: the next add sees a
                            // null connection point and runs Init, which builds a new list.
                            m_aEventSinkHelpers = null;
                            // Only the first matching helper is removed per call. A delegate added
                            // twice needs two remove calls, and the second one triggers the
                            // teardown if nothing else is subscribed.
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same subscription steps as MouseDown, but the delegate goes into the MouseUp slot of a
        /// new helper. MouseUp and MouseDown handlers never share a helper or a cookie.
        /// </summary>
        public void add_MouseUp(_DWelveRixEvents_MouseUpEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_MouseUpDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Searches the shared list for a MouseUp match. The count spans helpers of every event:
        /// with one MouseDown and one MouseUp subscribed, this sees 2 and keeps the connection
        /// point open.
        /// </summary>
        public void remove_MouseUp(_DWelveRixEvents_MouseUpEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        // A null handler passed to the add method is stored, but it can never be
                        // removed here, because the null check rejects a null stored delegate.
                        if (sh.m_MouseUpDelegate != null && sh.m_MouseUpDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a NewAnnotation handler through its own helper. The first add of any event,
        /// not just this one, is what triggers Init.
        /// </summary>
        public void add_NewAnnotation(_DWelveRixEvents_NewAnnotationEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_NewAnnotationDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a NewAnnotation handler. If the list is non-null but holds no NewAnnotation
        /// match, the loop ends without touching the connection point.
        /// </summary>
        public void remove_NewAnnotation(_DWelveRixEvents_NewAnnotationEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_NewAnnotationDelegate != null && sh.m_NewAnnotationDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            // The test depends on the pre-removal snapshot, not on the list's
                            // current Count, which has already dropped by one at this point.
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a SelectAnnotation handler. If Init fails, for example because the weakly
        /// held container is no longer reachable, the exception leaves the lock and no helper is
        /// created.
        /// </summary>
        public void add_SelectAnnotation(_DWelveRixEvents_SelectAnnotationEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_SelectAnnotationDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a SelectAnnotation handler. Because of the break, at most one helper is
        /// unadvised per call.
        /// </summary>
        public void remove_SelectAnnotation(_DWelveRixEvents_SelectAnnotationEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_SelectAnnotationDelegate != null && sh.m_SelectAnnotationDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an AnnotationChanged handler, adding one more advise on the shared connection
        /// point.
        /// </summary>
        public void add_AnnotationChanged(_DWelveRixEvents_AnnotationChangedEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_AnnotationChangedDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes an AnnotationChanged handler. Helpers listed earlier for other events are
        /// passed over by the null check on this event's slot.
        /// </summary>
        public void remove_AnnotationChanged(_DWelveRixEvents_AnnotationChangedEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_AnnotationChangedDelegate != null && sh.m_AnnotationChangedDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            // Example: a single AnnotationChanged helper gives count 1, so
                            // execution falls through to release the connection point and null
                            // both fields.
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a DeleteAnnotationRequest handler. The cookie comes from Advise and is tied
        /// to the current connection point.
        /// </summary>
        public void add_DeleteAnnotationRequest(_DWelveRixEvents_DeleteAnnotationRequestEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_DeleteAnnotationRequestDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a DeleteAnnotationRequest handler. It matches by delegate equality, not by
        /// reference identity of the helper.
        /// </summary>
        public void remove_DeleteAnnotationRequest(_DWelveRixEvents_DeleteAnnotationRequestEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_DeleteAnnotationRequestDelegate != null && sh.m_DeleteAnnotationRequestDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an AnnotationColorRequest handler, in the same lock and in the same order:
        /// init, advise, store cookie, store delegate, list.
        /// </summary>
        public void add_AnnotationColorRequest(_DWelveRixEvents_AnnotationColorRequestEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_AnnotationColorRequestDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes an AnnotationColorRequest handler. Removing it while other events still
        /// have handlers leaves those subscriptions running.
        /// </summary>
        public void remove_AnnotationColorRequest(_DWelveRixEvents_AnnotationColorRequestEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_AnnotationColorRequestDelegate != null && sh.m_AnnotationColorRequestDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OpenAnnotation handler with a dedicated helper and cookie.
        /// </summary>
        public void add_OpenAnnotation(_DWelveRixEvents_OpenAnnotationEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_OpenAnnotationDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes an OpenAnnotation handler. An unmatched delegate leaves both the list and
        /// the connection point as they were.
        /// </summary>
        public void remove_OpenAnnotation(_DWelveRixEvents_OpenAnnotationEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_OpenAnnotationDelegate != null && sh.m_OpenAnnotationDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a ContextSelection handler. Each call adds a list entry even when the
        /// delegate is already present.
        /// </summary>
        public void add_ContextSelection(_DWelveRixEvents_ContextSelectionEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_ContextSelectionDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a ContextSelection handler, removing the earliest-added matching helper
        /// first.
        /// </summary>
        public void remove_ContextSelection(_DWelveRixEvents_ContextSelectionEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_ContextSelectionDelegate != null && sh.m_ContextSelectionDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a PageScroll handler on the shared connection point.
        /// </summary>
        public void add_PageScroll(_DWelveRixEvents_PageScrollEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_PageScrollDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a PageScroll handler. The loop bound is the snapshot count, but each match
        /// exits through break right after RemoveAt, so the shrunk list is never indexed past its
        /// end.
        /// </summary>
        public void remove_PageScroll(_DWelveRixEvents_PageScrollEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_PageScrollDelegate != null && sh.m_PageScrollDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a ToolModeRequest handler. Its helper lives in the same list as the handlers
        /// for display events.
        /// </summary>
        public void add_ToolModeRequest(_DWelveRixEvents_ToolModeRequestEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_ToolModeRequestDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a ToolModeRequest handler. Teardown happens only if this was the sole
        /// helper left.
        /// </summary>
        public void remove_ToolModeRequest(_DWelveRixEvents_ToolModeRequestEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_ToolModeRequestDelegate != null && sh.m_ToolModeRequestDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a ZoomPercentChanged handler, advising a new helper and recording its cookie.
        /// </summary>
        public void add_ZoomPercentChanged(_DWelveRixEvents_ZoomPercentChangedEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_ZoomPercentChangedDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a ZoomPercentChanged handler. Like every remove, it does nothing when the
        /// list is null, so calling it before any add is harmless.
        /// </summary>
        public void remove_ZoomPercentChanged(_DWelveRixEvents_ZoomPercentChangedEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_ZoomPercentChangedDelegate != null && sh.m_ZoomPercentChangedDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OffsetsChanged handler with its own helper.
        /// </summary>
        public void add_OffsetsChanged(_DWelveRixEvents_OffsetsChangedEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_OffsetsChangedDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes an OffsetsChanged handler, unadvising only the matched helper's cookie.
        /// </summary>
        public void remove_OffsetsChanged(_DWelveRixEvents_OffsetsChangedEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_OffsetsChangedDelegate != null && sh.m_OffsetsChangedDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a RotationChanged handler on the shared connection point.
        /// </summary>
        public void add_RotationChanged(_DWelveRixEvents_RotationChangedEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_RotationChangedDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a RotationChanged handler. After a teardown triggered here, a later add of
        /// any event runs Init again.
        /// </summary>
        public void remove_RotationChanged(_DWelveRixEvents_RotationChangedEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_RotationChangedDelegate != null && sh.m_RotationChangedDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a ControlError handler, following the same lazy-init and advise sequence.
        /// </summary>
        public void add_ControlError(_DWelveRixEvents_ControlErrorEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_ControlErrorDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a ControlError handler. The snapshot count decides whether the connection
        /// point survives.
        /// </summary>
        public void remove_ControlError(_DWelveRixEvents_ControlErrorEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_ControlErrorDelegate != null && sh.m_ControlErrorDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a TextRequest handler with a dedicated helper and cookie.
        /// </summary>
        public void add_TextRequest(_DWelveRixEvents_TextRequestEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_TextRequestDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes a TextRequest handler, removing at most one matching helper.
        /// </summary>
        public void remove_TextRequest(_DWelveRixEvents_TextRequestEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_TextRequestDelegate != null && sh.m_TextRequestDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an ImageRequest handler on the shared connection point.
        /// </summary>
        public void add_ImageRequest(_DWelveRixEvents_ImageRequestEventHandler a) {
            lock(this) {
                if (m_ConnectionPoint == null) Init();
                _DWelveRixEvents_SinkHelper sh = new _DWelveRixEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_ImageRequestDelegate = a;
                m_aEventSinkHelpers.Add(sh);
            }
        }
        
        /// <summary>
        /// Unsubscribes an ImageRequest handler. As in the other removes, releasing the connection
        /// point happens only after the last remaining helper has been unadvised.
        /// </summary>
        public void remove_ImageRequest(_DWelveRixEvents_ImageRequestEventHandler a) {
            lock(this) {
                if (m_aEventSinkHelpers != null) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index ++){
                        _DWelveRixEvents_SinkHelper sh = (_DWelveRixEvents_SinkHelper) m_aEventSinkHelpers[index];
                        if (sh.m_ImageRequestDelegate != null && sh.m_ImageRequestDelegate.Equals(a)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                            if (count > 1) break;
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only stores the container; no COM call is made until the first add. The cast throws
        /// InvalidCastException if the object does not implement IConnectionPointContainer. Passing
        /// false creates a short weak reference, which does not track the object through
        /// finalization.
        /// </summary>
        public _DWelveRixEvents_EventProvider(object container){
            m_wkConnectionPointContainer = new System.WeakReference(((IConnectionPointContainer)(container)), false);
        }
        
        /// <summary>
        /// Runs the class's Finalize method directly, then calls GC.SuppressFinalize so the garbage
        /// collector does not run the finalizer again for this instance.
        /// </summary>
        public void Dispose() { 
            Finalize(); 
            GC.SuppressFinalize(this); 
        }
        
    }
}
