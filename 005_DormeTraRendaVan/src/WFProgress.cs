/*
 * Wraps a COM object seen as IWFProgress and turns its connection-point callbacks into three .NET
 * events. Adding a handler to OnProgress, OnStepProgress or OnStepStateChanged calls Advise, which
 * connects one of two sink objects to the COM object the first time and otherwise only raises a
 * per-interface count. Removing a handler calls Unadvise, which disconnects when that count goes
 * from 1 to 0. The COM object calls the sinks' Fire methods, which forward to each delegate
 * subscribed on the parent. Dispose(true) drops any remaining connection before releasing the COM
 * reference, so pInterface must still be set while handlers are added or removed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;

namespace DormeTra.RendaVan
{
    public class WFProgress :
        RendaVanClass, IDisposable
    {
        /// <summary>
        /// Connection-point cookie for the IWFProgressEvents sink; Advise and Unadvise treat 0 as
        /// not connected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Int32 iCookieIWFProgressEvents;
        /// <summary>
        /// Number of subscriptions counted against that connection; Unadvise disconnects only when
        /// it is exactly 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Int32 iCookieIWFProgressEventsRefCount;
        /// <summary>
        /// Sink created once in the constructor and passed to every Advise for IWFProgressEvents.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IWFProgressEventsClass pIWFProgressEventsClass;
        /// <summary>
        /// Cookie for the IWFStepProgressEvents sink, shared by OnStepProgress and
        /// OnStepStateChanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Int32 iCookieIWFStepProgressEvents;
        /// <summary>
        /// Shared count for both step events: one OnStepProgress handler plus one
        /// OnStepStateChanged handler gives 2, and the connection stays until both are removed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Int32 iCookieIWFStepProgressEventsRefCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFStepProgressEventsClass pIWFStepProgressEventsClass;
        /// <summary>
        /// Wrapped COM object; set by the constructor and nulled once released.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFProgress pInterface;
        /// <summary>
        /// Delegate chains read by the sinks' Fire methods; each is null while nothing is
        /// subscribed to its event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ProgressHandler pProgressHandler;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal StepProgressHandler pStepProgressHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal StepStateChangedHandler pStepStateChangedHandler;

        /// <summary>
        /// Hands the raw COM interface to the base class; it is null after release.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override Object RendaVanInterface
        {
            [SecuritySafeCritical]
            get { return pInterface; }
        }

  [SecuritySafeCritical]
   internal WFProgress (Object p)
  {
    strStack = null;
    // The cast throws InvalidCastException when p does not implement IWFProgress.
    pInterface = (IWFProgress) p;
    CDebugObjects.Debug (this);
    // Both cookies start at 0 so the first add of each event kind makes a real connection.
    iCookieIWFProgressEvents = 0;
    iCookieIWFProgressEventsRefCount = 0;
    pProgressHandler = null;
    pIWFProgressEventsClass = new IWFProgressEventsClass (this);
    iCookieIWFStepProgressEvents = 0;
    iCookieIWFStepProgressEventsRefCount = 0;
    pStepProgressHandler = null;
    pStepStateChangedHandler = null;
    pIWFStepProgressEventsClass = new IWFStepProgressEventsClass (this);
  }

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // Exceptions from releasing are swallowed so the field is always nulled afterwards.
            try
            {
                if (this.pInterface != null)
                    Marshal.ReleaseComObject((object) this.pInterface);
            }
            catch
            {
            }
            // With the field null, a repeated call skips ReleaseComObject.
            this.pInterface = (IWFProgress) null;
        }

        /// <summary>
        /// Same release as ReleaseInterface, but first writes strStack to debug output when it was recorded.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize()
        {
            if (this.strStack != null)
                Debug.Write(this.strStack);
            try
            {
                if (this.pInterface != null)
                    Marshal.ReleaseComObject((object) this.pInterface);
            }
            catch
            {
            }
            this.pInterface = (IWFProgress) null;
        }

        public event DormeTra.RendaVan.WFProgress.ProgressHandler OnProgress
        {
            [SecuritySafeCritical]
            add
            {
                this.pProgressHandler += value;
                // Every add is counted; only one made while the cookie is 0 actually connects the
                // sink.
                this.Advise(typeof (IWFProgressEvents), ref this.iCookieIWFProgressEvents, ref this.iCookieIWFProgressEventsRefCount, (Object) this.pIWFProgressEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                // The chain is compared before and after removal: removing a handler that was
                // never added leaves the same reference, so no Unadvise runs and the count is not
                // lowered for it.
                DormeTra.RendaVan.WFProgress.ProgressHandler previous = this.pProgressHandler;
                this.pProgressHandler -= value;
                if (!object.ReferenceEquals(previous, this.pProgressHandler))
                    this.Unadvise(typeof (IWFProgressEvents), ref this.iCookieIWFProgressEvents, ref this.iCookieIWFProgressEventsRefCount);
            }
        }

        public event DormeTra.RendaVan.WFProgress.StepProgressHandler OnStepProgress
        {
            [SecuritySafeCritical]
            add
            {
                this.pStepProgressHandler += value;
                // Same cookie and count as OnStepStateChanged, so the first handler of either
                // event connects the shared sink.
                this.Advise(typeof (IWFStepProgressEvents), ref this.iCookieIWFStepProgressEvents, ref this.iCookieIWFStepProgressEventsRefCount, (Object) this.pIWFStepProgressEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                DormeTra.RendaVan.WFProgress.StepProgressHandler previous = this.pStepProgressHandler;
                this.pStepProgressHandler -= value;
                if (!object.ReferenceEquals(previous, this.pStepProgressHandler))
                    this.Unadvise(typeof (IWFStepProgressEvents), ref this.iCookieIWFStepProgressEvents, ref this.iCookieIWFStepProgressEventsRefCount);
            }
        }

        public event DormeTra.RendaVan.WFProgress.StepStateChangedHandler OnStepStateChanged
        {
            [SecuritySafeCritical]
            add
            {
                this.pStepStateChangedHandler += value;
                // Shares cookie and count with OnStepProgress; adding here when that event already
                // has handlers only raises the count.
                this.Advise(typeof (IWFStepProgressEvents), ref this.iCookieIWFStepProgressEvents, ref this.iCookieIWFStepProgressEventsRefCount, (Object) this.pIWFStepProgressEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                DormeTra.RendaVan.WFProgress.StepStateChangedHandler previous = this.pStepStateChangedHandler;
                this.pStepStateChangedHandler -= value;
                // Lowers the shared step count; the step sink stays connected while OnStepProgress
                // still holds a counted handler.
                if (!object.ReferenceEquals(previous, this.pStepStateChangedHandler))
                    this.Unadvise(typeof (IWFStepProgressEvents), ref this.iCookieIWFStepProgressEvents, ref this.iCookieIWFStepProgressEventsRefCount);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SecuritySafeCritical]
        internal void Advise(Type type, ref Int32 iCookie, ref Int32 iRefCount, Object pEvents)
        {
            // Locks on this instance so concurrent adds or removes cannot both see cookie 0 and
            // connect twice.
            Monitor.Enter((Object) this);
            try
            {
                if (iCookie == 0)
                {
                    IConnectionPoint point = (IConnectionPoint) null;
                    // The interface type's GUID selects the connection point; pInterface must
                    // support IConnectionPointContainer or the cast throws.
                    Guid guid = type.GUID;
                    ((IConnectionPointContainer) this.pInterface).FindConnectionPoint(ref guid, out point);
                    point.Advise(pEvents, out iCookie);
                    // The connection point is released at once; Unadvise looks it up again from
                    // the GUID, so only the cookie is kept.
                    if (Marshal.IsComObject(point)) Marshal.ReleaseComObject(point);
                    // A zero cookie counts as a failed connection and is not counted, so the next
                    // add tries again.
                    if (iCookie != 0)
                        ++iRefCount;
                }
                else
                    ++iRefCount;
            }
            finally
            {
                Monitor.Exit((Object) this);
            }
        }

        /// <summary>
        /// Mirror of Advise: only the removal that brings the count from 1 to 0 disconnects from
        /// the engine. The count is decremented on every call; the remove accessors call this only
        /// for a handler they actually removed.
        /// </summary>
        [SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref Int32 iCookie, ref Int32 iRefCount)
        {
            Monitor.Enter((Object) this);
            try
            {
                // Example: with count 2, a removal only drops it to 1; the next removal finds
                // count 1, disconnects, zeroes the cookie and leaves the count at 0.
                if (iCookie != 0 && iRefCount == 1)
                {
                    IConnectionPoint point = (IConnectionPoint) null;
                    Guid guid = type.GUID;
                    ((IConnectionPointContainer) this.pInterface).FindConnectionPoint(ref guid, out point);
                    point.Unadvise(iCookie);
                    if (Marshal.IsComObject(point)) Marshal.ReleaseComObject(point);
                    iCookie = 0;
                }
                --iRefCount;
            }
            finally
            {
                Monitor.Exit((Object) this);
            }
        }

        /// <summary>
        /// true comes from Dispose(), which also undoes the event connections; false takes the path
        /// that also writes strStack.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(Boolean disposing)
        {
            // Disconnects both sinks, then releases the COM reference.
            if (disposing)
            {
                if (this.iCookieIWFProgressEvents != 0)
                {
                    try
                    {
                        // Forcing the count to 1 makes Unadvise disconnect now, however many
                        // handlers are still subscribed; the delegate fields are left unchanged.
                        this.iCookieIWFProgressEventsRefCount = 1;
                        this.Unadvise(typeof (IWFProgressEvents), ref this.iCookieIWFProgressEvents, ref this.iCookieIWFProgressEventsRefCount);
                    }
                    catch (Exception)
                    {
                        // On failure the cookie is cleared so no later call tries to disconnect
                        // with it.
                        this.iCookieIWFProgressEvents = 0;
                    }
                }
                if (this.iCookieIWFStepProgressEvents != 0)
                {
                    try
                    {
                        this.iCookieIWFStepProgressEventsRefCount = 1;
                        this.Unadvise(typeof (IWFStepProgressEvents), ref this.iCookieIWFStepProgressEvents, ref this.iCookieIWFStepProgressEventsRefCount);
                    }
                    catch (Exception)
                    {
                        this.iCookieIWFStepProgressEvents = 0;
                    }
                }
                // Released only after both disconnects, which need pInterface to find the
                // connection points.
                this.ReleaseInterface();
            }
            else
                this.ReleaseInterfaceOnFinalize();
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the runtime not to finalize this object after explicit disposal; KeepAlive
            // keeps it reachable until Dispose(true) has returned.
            GC.SuppressFinalize((Object) this);
            GC.KeepAlive((Object) this);
        }

        /// <summary>
        /// Receives the handler converted by WFHandlerWrapper.InterfaceToClass and the Percent
        /// value passed on from FireProgress unchanged.
        /// </summary>
        public delegate void ProgressHandler(WFHandler Handler, Int32 Percent);

        /// <summary>
        /// Sink handed to the COM connection point; it forwards each call to the parent's
        /// pProgressHandler chain.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IWFProgressEventsClass : CEventClass, IWFProgressEvents
        {
            public WFProgress pParent;

            [SecuritySafeCritical]
            public IWFProgressEventsClass(WFProgress pparent)
            {
                this.pParent = pparent;
            }

            [SecuritySafeCritical]
            public virtual void FireProgress(IWFHandler Handler, Int32 Percent)
            {
                // With no subscribers nothing is invoked, but Handler still reaches
                // CEventClass.Release below.
                if (this.pParent.pProgressHandler != null)
                {
                    // The invocation list is a snapshot, so handlers added or removed while the
                    // loop runs do not affect this call.
                    Delegate[] invocationList = (Delegate[]) this.pParent.pProgressHandler.GetInvocationList();
                    for (Int32 index = 0; index < invocationList.Length; ++index)
                    {
                        Delegate d = invocationList[index];
                        if (d != null)
                        {
                            // Each subscriber runs in its own try with an empty catch, so one
                            // throwing handler neither stops the rest nor passes an exception back
                            // to the COM caller.
                            try
                            {
                                ((WFProgress.ProgressHandler) d)((WFHandler) WFHandlerWrapper.InterfaceToClass(CEventClass.AddRef((Object) Handler) as IWFHandler), Percent);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Runs once after the loop, whether or not any subscriber was called.
                CEventClass.Release((Object) Handler);
                GC.KeepAlive((Object) this);
            }
        }

        /// <summary>
        /// StepIndex and Percent are passed on from FireStepProgress unchanged.
        /// </summary>
        public delegate void StepProgressHandler(WFHandler Handler, Int32 StepIndex, Int32 Percent);

        /// <summary>
        /// StepIndex and State are passed on from FireStepStateChanged unchanged.
        /// </summary>
        public delegate void StepStateChangedHandler(WFHandler Handler, Int32 StepIndex, WFEXEC_STATE State);

        /// <summary>
        /// One sink serves both step events; its two Fire methods read the parent's two separate
        /// step chains.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IWFStepProgressEventsClass : CEventClass, IWFStepProgressEvents
        {
            public WFProgress pParent;

            [SecuritySafeCritical]
            public IWFStepProgressEventsClass(WFProgress pparent)
            {
                this.pParent = pparent;
            }

            [SecuritySafeCritical]
            public virtual void FireStepProgress(IWFHandler Handler, Int32 StepIndex, Int32 Percent)
            {
                // Only the OnStepProgress chain is read here; OnStepStateChanged handlers are not
                // called for step progress.
                if (this.pParent.pStepProgressHandler != null)
                {
                    Delegate[] invocationList = (Delegate[]) this.pParent.pStepProgressHandler.GetInvocationList();
                    for (Int32 index = 0; index < invocationList.Length; ++index)
                    {
                        Delegate d = invocationList[index];
                        if (d != null)
                        {
                            // Same isolation as FireProgress: a throwing handler is skipped and
                            // the loop continues.
                            try
                            {
                                ((WFProgress.StepProgressHandler) d)((WFHandler) WFHandlerWrapper.InterfaceToClass(CEventClass.AddRef((Object) Handler) as IWFHandler), StepIndex, Percent);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Runs once after the loop, even when no step-progress handler is subscribed.
                CEventClass.Release((Object) Handler);
                GC.KeepAlive((Object) this);
            }

            [SecuritySafeCritical]
            public virtual void FireStepStateChanged(IWFHandler Handler, Int32 StepIndex, WFEXEC_STATE State)
            {
                // Reads only the OnStepStateChanged chain, although connection and count are
                // shared with OnStepProgress.
                if (this.pParent.pStepStateChangedHandler != null)
                {
                    Delegate[] invocationList = (Delegate[]) this.pParent.pStepStateChangedHandler.GetInvocationList();
                    for (Int32 index = 0; index < invocationList.Length; ++index)
                    {
                        Delegate d = invocationList[index];
                        if (d != null)
                        {
                            // Each handler gets the converted handler, the step index and the new
                            // state; exceptions are swallowed per handler.
                            try
                            {
                                ((WFProgress.StepStateChangedHandler) d)((WFHandler) WFHandlerWrapper.InterfaceToClass(CEventClass.AddRef((Object) Handler) as IWFHandler), StepIndex, State);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Runs once after the loop, with or without subscribers.
                CEventClass.Release((Object) Handler);
                GC.KeepAlive((Object) this);
            }
        }
    }
}
