/*
 * Wraps a COM document collection (IDocuments) in a managed class that forwards counting,
 * indexing, adding, removing and lookup calls to the interface. Each interface that comes back is
 * turned into a managed Document through DocumentWrapper. Nine public events share one sink
 * object, IDocumentsEventsClass. The sink is connected to the interface's IDocumentsEvents
 * connection point when the first handler of any kind is added and disconnected when the last
 * counted one is removed, using one shared cookie and reference count guarded by a lock on the
 * instance. The sink's Fire methods relay each raised event to the matching delegate field, and
 * Dispose(true) disconnects the sink before releasing the interface.
 */
#define DEBUG

namespace DormeTra.RendaVan
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.ExceptionServices;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;

    public class Documents : RendaVan.RendaVanClass, IDisposable
    {
        public delegate void DocumentActivatedHandler(RendaVan.Document Document, int UniqueID);
        public delegate void DocumentAddedHandler(RendaVan.Document Document, int UniqueID);
        public delegate void DocumentChangedHandler(RendaVan.Document Document, int UniqueID, string OldWorkingFile, string NewWorkingFile);
        public delegate void DocumentClosedHandler(RendaVan.Document Document, int UniqueID);
        public delegate void DocumentRemovedHandler(RendaVan.Document Document, int UniqueID);
        public delegate void DocumentTitleChangedHandler(RendaVan.Document Document, int UniqueID, string Title);
        /// <summary>
        /// Stop is passed by reference so a handler can change it; FireEnterUIMode hands the same
        /// variable to every handler in turn and returns the final value to the event source.
        /// </summary>
        public delegate void EnterUIModeHandler(RendaVan.Document Document, int UniqueID, ref bool Stop);
        public delegate void LeaveUIModeHandler(RendaVan.Document Document, int UniqueID);
        public delegate void WaitForUIModeHandler(RendaVan.Document Document, int UniqueID);

        /// <summary>
        /// Connection cookie returned by IConnectionPoint.Advise. Zero means the sink is not
        /// connected, and both Advise and Unadvise branch on that value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIDocumentsEvents;
        /// <summary>
        /// Number of subscriptions counted against the single connection, summed across all nine
        /// events. For example, after adding one OnDocumentAdded and one OnDocumentClosed handler
        /// it is 2, and the connection is dropped only by the Unadvise call that takes it from 1 to
        /// 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIDocumentsEventsRefCount;
        /// <summary>
        /// Sink created once in the constructor and passed to every Advise, so all nine events
        /// travel over the same connection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IDocumentsEventsClass pIDocumentsEventsClass;
        /// <summary>
        /// COM interface that every member forwards to. It is set to null once released, after
        /// which members that dereference it throw NullReferenceException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IDocuments pInterface;
        /// <summary>
        /// Multicast delegate fields backing the public events; the sink's Fire methods read them
        /// through its pParent reference at the moment an event arrives.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal RendaVan.Documents.DocumentAddedHandler pDocumentAddedHandler;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RendaVan.Documents.DocumentRemovedHandler pDocumentRemovedHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal RendaVan.Documents.DocumentClosedHandler pDocumentClosedHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal RendaVan.Documents.WaitForUIModeHandler pWaitForUIModeHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal RendaVan.Documents.EnterUIModeHandler pEnterUIModeHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal RendaVan.Documents.LeaveUIModeHandler pLeaveUIModeHandler;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RendaVan.Documents.DocumentActivatedHandler pDocumentActivatedHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal RendaVan.Documents.DocumentTitleChangedHandler pDocumentTitleChangedHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal RendaVan.Documents.DocumentChangedHandler pDocumentChangedHandler;

        /// <summary>
        /// Hands the raw interface to the base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [System.Security.SecuritySafeCritical]
            get { return this.pInterface; }
        }

        /// <summary>
        /// The cast throws InvalidCastException when p does not implement IDocuments. The sink is
        /// created last and given this instance as its parent, but it stays unconnected until a
        /// handler is added.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal Documents(object p)
        {
            this.strStack = null;
            this.pInterface = (IDocuments)p;
            CDebugObjects.Debug(this);
            this.iCookieIDocumentsEvents = 0;
            this.iCookieIDocumentsEventsRefCount = 0;
            this.pDocumentAddedHandler = null;
            this.pDocumentRemovedHandler = null;
            this.pDocumentClosedHandler = null;
            this.pWaitForUIModeHandler = null;
            this.pEnterUIModeHandler = null;
            this.pLeaveUIModeHandler = null;
            this.pDocumentActivatedHandler = null;
            this.pDocumentTitleChangedHandler = null;
            this.pDocumentChangedHandler = null;
            this.pIDocumentsEventsClass = new IDocumentsEventsClass(this);
        }

        /// <summary>
        /// Used by Dispose(true). Exceptions from ReleaseComObject are swallowed, and pInterface is
        /// cleared either way, so a later release finds null and skips the call.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                IDocuments iface = this.pInterface;
                if (iface != null) Marshal.ReleaseComObject(iface);
            }
            catch (Exception)
            {
            }
            {
                // Runs after the try/catch whether or not the release threw.
                this.pInterface = null;
            }
        }

        /// <summary>
        /// Path taken by Dispose(false). It writes the strStack text to debug output when one is
        /// set, then releases and clears the interface the same way ReleaseInterface does.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void FinalizeInterface()
        {
            if (this.strStack != null)
            {
                Debug.Write(this.strStack);
            }
            try
            {
                IDocuments iface = this.pInterface;
                if (iface != null) Marshal.ReleaseComObject(iface);
            }
            catch (Exception)
            {
            }
            {
                this.pInterface = null;
            }
        }

        /// <summary>
        /// Wraps the COM enumerator in a ScannerEnumerator. The GC.KeepAlive that follows each
        /// forwarded call in this class keeps the instance reachable until the COM call has
        /// returned, so it cannot be finalized and have its interface released in the middle of
        /// that call.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public System.Collections.IEnumerator GetEnumerator()
        {
            ScannerEnumerator ret = new ScannerEnumerator(this.pInterface.GetEnumerator());
            GC.KeepAlive(this);
            return (System.Collections.IEnumerator)ret;
        }

        /// <summary>
        /// The indexed interface is converted by DocumentWrapper and returned through the out
        /// parameter. Index goes to the COM indexer unchanged, so its accepted range and base are
        /// set by that collection.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public void GetItem(int Index, out RendaVan.Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(this.pInterface[Index]);
            GC.KeepAlive(this);
        }

        public int Count
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Read straight from the COM side on every access, with nothing cached here.
                int ret = this.pInterface.Count;
                GC.KeepAlive(this);
                return ret;
            }
        }

        /// <summary>
        /// Asks the COM collection to create a document and returns the new one wrapped through the
        /// out parameter.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public void Add(out RendaVan.Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(this.pInterface.Add());
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Item is converted by DocumentUnwrapper.ObjectToObject before it reaches the COM Remove
        /// call, so the COM side receives the converted value rather than the caller's object
        /// itself.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public void Remove([In] object Item)
        {
            this.pInterface.Remove(DocumentUnwrapper.ObjectToObject(Item));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Follows the same out-parameter pattern as GetItem, wrapping the engine interface with
        /// EngineWrapper.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public void GetEngine(out RendaVan.Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Both accessors forward straight to the COM property, so a read right after a set returns
        /// whatever the COM side reports, not a locally stored value.
        /// </summary>
        public RendaVan.ACTIVEDOCMODE ActiveDocumentMode
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                RendaVan.ACTIVEDOCMODE ret = this.pInterface.ActiveDocumentMode;
                GC.KeepAlive(this);
                return ret;
            }
            [System.Security.SecuritySafeCritical]
            set
            {
                this.pInterface.ActiveDocumentMode = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Looks a document up by the same UniqueID that every event passes to its handlers, so an
        /// id received in a handler can be used here to fetch that document again.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public void ItemByUniqueID([In] int UniqueID, out RendaVan.Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(this.pInterface.ItemByUniqueID(UniqueID));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Every add calls Advise, which connects the sink on the first counted subscription of any
        /// event and otherwise only increments the shared count. Remove calls Unadvise only when
        /// the delegate field actually changed, so removing a handler that was never added leaves
        /// the count alone.
        /// </summary>
        public event RendaVan.Documents.DocumentAddedHandler OnDocumentAdded
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pDocumentAddedHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                // The previous value is kept to detect whether -= removed anything; delegates are
                // immutable, so a different reference afterwards means a handler was taken out.
                RendaVan.Documents.DocumentAddedHandler old = this.pDocumentAddedHandler;
                this.pDocumentAddedHandler -= value;
                if (!object.ReferenceEquals(old, this.pDocumentAddedHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        /// <summary>
        /// Uses the same add and remove bookkeeping as OnDocumentAdded and the same cookie and
        /// count, so it neither opens nor closes a connection of its own.
        /// </summary>
        public event RendaVan.Documents.DocumentRemovedHandler OnDocumentRemoved
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pDocumentRemovedHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                RendaVan.Documents.DocumentRemovedHandler old = this.pDocumentRemovedHandler;
                this.pDocumentRemovedHandler -= value;
                if (!object.ReferenceEquals(old, this.pDocumentRemovedHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        public event RendaVan.Documents.DocumentClosedHandler OnDocumentClosed
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pDocumentClosedHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                RendaVan.Documents.DocumentClosedHandler old = this.pDocumentClosedHandler;
                this.pDocumentClosedHandler -= value;
                if (!object.ReferenceEquals(old, this.pDocumentClosedHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        /// <summary>
        /// Same shared-connection bookkeeping as the other events.
        /// </summary>
        public event RendaVan.Documents.WaitForUIModeHandler OnWaitForUIMode
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pWaitForUIModeHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                RendaVan.Documents.WaitForUIModeHandler old = this.pWaitForUIModeHandler;
                this.pWaitForUIModeHandler -= value;
                if (!object.ReferenceEquals(old, this.pWaitForUIModeHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        /// <summary>
        /// Handlers may set Stop; FireEnterUIMode describes how several handlers combine on that
        /// value.
        /// </summary>
        public event RendaVan.Documents.EnterUIModeHandler OnEnterUIMode
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pEnterUIModeHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                RendaVan.Documents.EnterUIModeHandler old = this.pEnterUIModeHandler;
                this.pEnterUIModeHandler -= value;
                if (!object.ReferenceEquals(old, this.pEnterUIModeHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        public event RendaVan.Documents.LeaveUIModeHandler OnLeaveUIMode
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pLeaveUIModeHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                RendaVan.Documents.LeaveUIModeHandler old = this.pLeaveUIModeHandler;
                this.pLeaveUIModeHandler -= value;
                if (!object.ReferenceEquals(old, this.pLeaveUIModeHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        /// <summary>
        /// Same shared-connection bookkeeping as the other events.
        /// </summary>
        public event RendaVan.Documents.DocumentActivatedHandler OnDocumentActivated
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pDocumentActivatedHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                RendaVan.Documents.DocumentActivatedHandler old = this.pDocumentActivatedHandler;
                this.pDocumentActivatedHandler -= value;
                if (!object.ReferenceEquals(old, this.pDocumentActivatedHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        public event RendaVan.Documents.DocumentTitleChangedHandler OnDocumentTitleChanged
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pDocumentTitleChangedHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                RendaVan.Documents.DocumentTitleChangedHandler old = this.pDocumentTitleChangedHandler;
                this.pDocumentTitleChangedHandler -= value;
                if (!object.ReferenceEquals(old, this.pDocumentTitleChangedHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        /// <summary>
        /// Same shared-connection bookkeeping as the other events.
        /// </summary>
        public event RendaVan.Documents.DocumentChangedHandler OnDocumentChanged
        {
            [System.Security.SecuritySafeCritical]
            add
            {
                this.pDocumentChangedHandler += value;
                this.Advise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
            }
            [System.Security.SecuritySafeCritical]
            remove
            {
                RendaVan.Documents.DocumentChangedHandler old = this.pDocumentChangedHandler;
                this.pDocumentChangedHandler -= value;
                if (!object.ReferenceEquals(old, this.pDocumentChangedHandler))
                    this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
            }
        }

        /// <summary>
        /// Holds the instance lock across the whole check-and-connect, so two threads adding
        /// handlers at once cannot both see a zero cookie and connect twice. When the cookie is
        /// zero it finds the connection point by the GUID of the given event interface, connects
        /// pEvents and counts the subscription only if a non-zero cookie came back. If the cookie
        /// is still zero the count stays as it was, and the next add tries to connect again.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            Monitor.Enter(this);
            try
            {
                if (iCookie == 0)
                {
                    IConnectionPoint pIConnectionPoint = null;
                    Guid guid = type.GUID;
                    ((IConnectionPointContainer)this.pInterface).FindConnectionPoint(ref guid, out pIConnectionPoint);
                    pIConnectionPoint.Advise(pEvents, out iCookie);
                    // The connection point is released at once because the cookie alone is kept;
                    // Unadvise looks the connection point up again by GUID when it needs it.
                    if (Marshal.IsComObject(pIConnectionPoint)) Marshal.ReleaseComObject(pIConnectionPoint);
                    if (iCookie != 0)
                    {
                        iRefCount = iRefCount + 1;
                    }
                }
                else
                {
                    // Already connected, so only the count grows.
                    iRefCount = iRefCount + 1;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Disconnects only on the call that removes the last counted subscription. With a count of
        /// 2 it drops to 1 and stays connected; with a count of 1 it unadvises, zeroes the cookie
        /// and drops to 0. The count is decremented in both cases, under the same lock as Advise.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                if ((iCookie != 0) && (iRefCount == 1))
                {
                    IConnectionPoint pIConnectionPoint = null;
                    Guid guid = type.GUID;
                    ((IConnectionPointContainer)this.pInterface).FindConnectionPoint(ref guid, out pIConnectionPoint);
                    pIConnectionPoint.Unadvise(iCookie);
                    if (Marshal.IsComObject(pIConnectionPoint)) Marshal.ReleaseComObject(pIConnectionPoint);
                    iCookie = 0;
                }
                iRefCount = iRefCount - 1;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// With disposing true it disconnects any live sink and then releases the interface; with
        /// false it only calls FinalizeInterface and does not touch the connection point. The
        /// attribute lets the catch below observe corrupted-state exceptions on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            if (disposing)
            {
                if (this.iCookieIDocumentsEvents != 0)
                {
                    try
                    {
                        // Forcing the count to 1 makes the next Unadvise disconnect in a single
                        // call however many handlers are still subscribed, and the count ends at
                        // 0. The delegate fields keep their handlers.
                        this.iCookieIDocumentsEventsRefCount = 1;
                        this.Unadvise(typeof(RendaVan.IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
                    }
                    catch (Exception)
                    {
                        // The cookie is cleared even when disconnecting throws, so the instance no
                        // longer treats itself as connected and the interface release below still
                        // runs.
                        this.iCookieIDocumentsEvents = 0;
                    }
                }
                this.ReleaseInterface();
                return;
            }
            else
            {
                this.FinalizeInterface();
                return;
            }
        }

        /// <summary>
        /// SuppressFinalize after the full cleanup stops the runtime from running this instance's
        /// finalizer later, so the release is not repeated by that route.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Sink registered with the COM connection point. It implements IDocumentsEvents, and each
        /// Fire method relays one event to the parent's matching delegate field. Because the fields
        /// are read when an event arrives, handlers added or removed while connected take effect on
        /// the next event without reconnecting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IDocumentsEventsClass : CEventClass, IDocumentsEvents
        {
            public RendaVan.Documents pParent;

            [System.Security.SecuritySafeCritical]
            public IDocumentsEventsClass(RendaVan.Documents pparent)
            {
                this.pParent = pparent;
            }

            /// <summary>
            /// The invocation list is copied to an array first, and each handler is called inside
            /// its own try/catch, so an exception from one handler is dropped and neither stops the
            /// later handlers nor reaches the COM caller. Each handler gets a separate wrapper
            /// built from an AddRef on the incoming interface. The single Release after the loop
            /// runs whether or not any handler was registered.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireDocumentAdded(IDocument Document, int UniqueID)
            {
                if (this.pParent.pDocumentAddedHandler != null)
                {
                    Delegate[] handlers = this.pParent.pDocumentAddedHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.DocumentAddedHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same per-handler wrapping and exception isolation as FireDocumentAdded.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireDocumentRemoved(IDocument Document, int UniqueID)
            {
                if (this.pParent.pDocumentRemovedHandler != null)
                {
                    Delegate[] handlers = this.pParent.pDocumentRemovedHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.DocumentRemovedHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same per-handler wrapping and exception isolation as FireDocumentAdded.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireDocumentClosed(IDocument Document, int UniqueID)
            {
                if (this.pParent.pDocumentClosedHandler != null)
                {
                    Delegate[] handlers = this.pParent.pDocumentClosedHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.DocumentClosedHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same per-handler wrapping and exception isolation as FireDocumentAdded.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireWaitForUIMode(IDocument Document, int UniqueID)
            {
                if (this.pParent.pWaitForUIModeHandler != null)
                {
                    Delegate[] handlers = this.pParent.pWaitForUIModeHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.WaitForUIModeHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Stop is one variable passed by reference to every handler in order, so each handler
            /// sees what the previous one left. If the first handler sets it true and the second
            /// leaves it alone, true goes back to the event source. A handler that sets Stop and
            /// then throws still leaves its value in place, because the catch does not restore it.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireEnterUIMode(IDocument Document, int UniqueID, ref Boolean Stop)
            {
                if (this.pParent.pEnterUIModeHandler != null)
                {
                    Delegate[] handlers = this.pParent.pEnterUIModeHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.EnterUIModeHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID, ref Stop);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same per-handler wrapping and exception isolation as FireDocumentAdded.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireLeaveUIMode(IDocument Document, int UniqueID)
            {
                if (this.pParent.pLeaveUIModeHandler != null)
                {
                    Delegate[] handlers = this.pParent.pLeaveUIModeHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.LeaveUIModeHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same per-handler wrapping and exception isolation as FireDocumentAdded.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireDocumentActivated(IDocument Document, int UniqueID)
            {
                if (this.pParent.pDocumentActivatedHandler != null)
                {
                    Delegate[] handlers = this.pParent.pDocumentActivatedHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.DocumentActivatedHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Title is handed unchanged to every handler along with a fresh document wrapper.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireDocumentTitleChanged(IDocument Document, int UniqueID, String Title)
            {
                if (this.pParent.pDocumentTitleChangedHandler != null)
                {
                    Delegate[] handlers = this.pParent.pDocumentTitleChangedHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.DocumentTitleChangedHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID, Title);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// OldWorkingFile and NewWorkingFile are handed unchanged to every handler, in that
            /// order, matching the DocumentChangedHandler signature.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public virtual void FireDocumentChanged(IDocument Document, int UniqueID, String OldWorkingFile, String NewWorkingFile)
            {
                if (this.pParent.pDocumentChangedHandler != null)
                {
                    Delegate[] handlers = this.pParent.pDocumentChangedHandler.GetInvocationList();
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate pDelegate = handlers[i];
                        if (pDelegate != null)
                        {
                            try
                            {
                                ((RendaVan.Documents.DocumentChangedHandler)pDelegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as RendaVan.IDocument)
                                , UniqueID, OldWorkingFile, NewWorkingFile);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
                GC.KeepAlive(this);
            }
        }
    }
}
