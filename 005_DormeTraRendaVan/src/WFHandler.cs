/*
 * Wraps a COM workflow-handler object, held in pInterface, behind a managed class. Its methods and
 * properties forward each call to that object and turn structured results into managed classes
 * through the InterfaceToClass helpers. Seven events share one COM connection. Each add accessor
 * stores the delegate and calls Advise, which connects the nested IWFHandlerEventsClass sink to
 * the IWFHandlerEvents connection point on the first subscription and otherwise only counts it.
 * Each remove accessor calls Unadvise, which disconnects when the count falls from one. The sink's
 * Fire methods are called back by the COM object and invoke the parent's stored delegates, and
 * Dispose disconnects the sink before releasing the COM reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Managed face of a single COM object. The constructor is internal, so instances come only
    /// from code that already holds an object castable to IWFHandler.
    /// </summary>
    public class WFHandler : RendaVanClass, IDisposable
    {
        /// <summary>
        /// Connection-point cookie returned by IConnectionPoint.Advise. Zero means the sink is not
        /// connected, and both Advise and Unadvise test it for exactly that.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIWFHandlerEvents;

        /// <summary>
        /// Subscriptions counted against the one connection, shared by all seven events, so
        /// handlers on different events keep a single connection alive. Example: one
        /// OnWorkflowBegin handler plus one OnWorkflowEnd handler give a count of 2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIWFHandlerEventsRefCount;

        /// <summary>
        /// Sink passed to Advise. It is created once in the constructor and reused for every
        /// connect, and it reaches this instance's delegate fields through its pParent reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IWFHandlerEventsClass pIWFHandlerEventsClass;

        /// <summary>
        /// COM object that every public member calls through. Both release paths set it to null,
        /// and after that any forwarding member throws NullReferenceException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFHandler pInterface;

        /// <summary>
        /// Multicast delegate fields behind the seven events. Each is null until a handler is
        /// added, and the sink reads these fields directly when the COM object fires.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal WorkflowBeginHandler pWorkflowBeginHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowEndHandler pWorkflowEndHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowInfoHandler pWorkflowInfoHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal EnterInteractiveModeHandler pEnterInteractiveModeHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LeaveInteractiveModeHandler pLeaveInteractiveModeHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal NewWorkflowObjectHandler pNewWorkflowObjectHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowStateChangedHandler pWorkflowStateChangedHandler;

        /// <summary>
        /// Hands the raw COM object, typed as object, to the base class member it overrides.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get { return (object) pInterface; }
        }

        /// <summary>
        /// A non-null argument that does not implement IWFHandler throws InvalidCastException at
        /// the cast. All subscription state starts empty, and the sink is built last with a
        /// reference to this instance.
        /// </summary>
        [SecuritySafeCritical]
        internal WFHandler(object p)
        {
            strStack = null;
            pInterface = (IWFHandler) p;
            CDebugObjects.Debug(this);
            iCookieIWFHandlerEvents = 0;
            iCookieIWFHandlerEventsRefCount = 0;
            pWorkflowBeginHandler = null;
            pWorkflowEndHandler = null;
            pWorkflowInfoHandler = null;
            pEnterInteractiveModeHandler = null;
            pLeaveInteractiveModeHandler = null;
            pNewWorkflowObjectHandler = null;
            pWorkflowStateChangedHandler = null;
            pIWFHandlerEventsClass = new IWFHandlerEventsClass(this);
        }

        /// <summary>
        /// Release used on the Dispose path. Any exception from ReleaseComObject is swallowed so
        /// disposal can finish, and pInterface is cleared in every case.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                IWFHandler mP = pInterface;
                if (mP != null)
                {
                    // Decrements the runtime callable wrapper's reference count on the COM object.
                    Marshal.ReleaseComObject((object) mP);
                }
            }
            catch (Exception)
            {
            }

            pInterface = null;
        }

        /// <summary>
        /// Release used when Dispose runs with disposing false. When strStack is set, it is first
        /// written to debug output; the constructor leaves that field null.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }

            try
            {
                IWFHandler mP = pInterface;
                if (mP != null)
                {
                    Marshal.ReleaseComObject((object) mP);
                }
            }
            catch (Exception)
            {
            }

            pInterface = null;
        }

        public bool Running
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = pInterface.Running;
                // Keeps this wrapper reachable until the COM call has returned, so it cannot be
                // collected and finalized mid-call. Each forwarding member below ends the same
                // way.
                GC.KeepAlive((object) this);
                return result;
            }
        }

        /// <summary>
        /// Reads the COM object's description property and passes it to
        /// WFDescInfoWrapper.InterfaceToClass. The result comes back through the out parameter
        /// rather than as a return value.
        /// </summary>
        [SecuritySafeCritical]
        public void GetWFDescInfo(out WFDescInfo WFDescInfo)
        {
            WFDescInfo = WFDescInfoWrapper.InterfaceToClass(pInterface.WFDescInfo);
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public void GetWFProcInfo(out WFProcInfo WFProcInfo)
        {
            WFProcInfo = WFProcInfoConverter.InterfaceToClass(pInterface.WFProcInfo);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Get and set pass the integer option straight through, with no range check on the managed
        /// side.
        /// </summary>
        public int WFHOption
        {
            [SecuritySafeCritical]
            get
            {
                int result = pInterface.WFHOption;
                GC.KeepAlive((object)this);
                return result;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.WFHOption = value;
                GC.KeepAlive((object)this);
            }
        }

        /// <summary>
        /// SetTempParam, GetTempParam and ClearTempParams forward directly with no checks here. A
        /// null Name or an unknown parameter is therefore handled or rejected only by the COM
        /// object.
        /// </summary>
        [SecuritySafeCritical]
        public void SetTempParam([In] string Name, [In] object Value, [In] [MarshalAs(UnmanagedType.U1)] bool ForceUse)
        {
            pInterface.SetTempParam(Name, Value, ForceUse);
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public object GetTempParam([In] string Name)
        {
            object o = pInterface.GetTempParam(Name);
            GC.KeepAlive((object)this);
            return o;
        }

        [SecuritySafeCritical]
        public void ClearTempParams()
        {
            pInterface.ClearTempParams();
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public void SetWFParam([In] string Name, [In] object Value)
        {
            pInterface.SetWFParam(Name, Value);
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public object GetWFParam([In] string Name)
        {
            object o = pInterface.GetWFParam(Name);
            GC.KeepAlive((object)this);
            return o;
        }

        /// <summary>
        /// The workflow type and both link-type identifier strings go to the COM object unchanged,
        /// with no managed-side validation.
        /// </summary>
        [SecuritySafeCritical]
        public void CreateWF([In] int WFType, [In] string InLinkTypeIID, [In] string OutLinkTypeIID)
        {
            pInterface.CreateWF(WFType, InLinkTypeIID, OutLinkTypeIID);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Converts the description that FinalizeWF returns with
        /// WFDescInfoWrapper.InterfaceToClass. GetWFDescInfo, LoadWF and CreateNewWF use the same
        /// conversion.
        /// </summary>
        [SecuritySafeCritical]
        public void FinalizeWF([In] [MarshalAs(UnmanagedType.U1)] bool ApplyTempParams, out WFDescInfo WFDescInfo)
        {
            WFDescInfo = WFDescInfoWrapper.InterfaceToClass(pInterface.FinalizeWF(ApplyTempParams));
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public void LoadWF([In] string FileName, out WFDescInfo WFDescInfo)
        {
            WFDescInfo = WFDescInfoWrapper.InterfaceToClass(pInterface.LoadWF(FileName));
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public void SaveWF([In] string FileName)
        {
            pInterface.SaveWF(FileName);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Passes the sync flag and processing mode through. The returned process information is
        /// converted with WFProcInfoConverter.InterfaceToClass, as GetWFProcInfo does.
        /// </summary>
        [SecuritySafeCritical]
        public void StartWorkflow([In] [MarshalAs(UnmanagedType.U1)] bool SyncMode, [In] WFPROCMODE procMode, out WFProcInfo WFProcInfo)
        {
            WFProcInfo = WFProcInfoConverter.InterfaceToClass(pInterface.StartWorkflow(SyncMode, procMode));
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public void StopWorkflow()
        {
            pInterface.StopWorkflow();
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public void PauseWorkflow([In] [MarshalAs(UnmanagedType.U1)] bool SyncMode)
        {
            pInterface.PauseWorkflow(SyncMode);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// StepIndex and Mode reach the COM object unchanged.
        /// </summary>
        [SecuritySafeCritical]
        public void UIStepIntervention([In] int StepIndex, [In] UISTEP_IVMODE Mode)
        {
            pInterface.UIStepIntervention(StepIndex, Mode);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Both flag sets are forwarded as plain integers, and the COM object alone interprets
        /// them.
        /// </summary>
        [SecuritySafeCritical]
        public void AddPagesByState([In] int PageStateFlagSet, [In] int PageStateFlagNotSet)
        {
            pInterface.AddPagesByState(PageStateFlagSet, PageStateFlagNotSet);
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public void AddPageByIndex([In] int PageIndex)
        {
            pInterface.AddPageByIndex(PageIndex);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// ImgPageList carries Optional without a default value. A C# caller that omits it
        /// therefore passes Type.Missing, which is forwarded as is.
        /// </summary>
        [SecuritySafeCritical]
        public void AddWFInput([In] object InputObj, [In][Optional] object ImgPageList)
        {
            pInterface.AddWFInput(InputObj, ImgPageList);
            GC.KeepAlive((object)this);
        }

        [SecuritySafeCritical]
        public void AddWFOutput([In] string FileName, [In] string ConverterName)
        {
            pInterface.AddWFOutput(FileName, ConverterName);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Returns the COM object's answer for the given class and interface identifier strings.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool QueryStepSupport([In] string clsid, [In] string IID)
        {
            bool result = pInterface.QueryStepSupport(clsid, IID);
            GC.KeepAlive((object)this);
            return result;
        }

        [SecuritySafeCritical]
        public void RemoveAllWFObjects()
        {
            pInterface.RemoveAllWFObjects();
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Converts the progress object with WFProgressConverter.InterfaceToClass and returns it
        /// through the out parameter.
        /// </summary>
        [SecuritySafeCritical]
        public void GetWFProgress(out WFProgress WFProgress)
        {
            WFProgress = WFProgressConverter.InterfaceToClass(pInterface.WFProgress);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Get and set pass the native window handle straight to and from the COM object without
        /// checking it.
        /// </summary>
        public IntPtr WindowHandle
        {
            [SecuritySafeCritical]
            get
            {
                IntPtr result = pInterface.WindowHandle;
                GC.KeepAlive((object)this);
                return result;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.WindowHandle = value;
                GC.KeepAlive((object)this);
            }
        }

        [SecuritySafeCritical]
        public void CreateNewWF(out WFDescInfo WFDescInfo)
        {
            WFDescInfo = WFDescInfoWrapper.InterfaceToClass(pInterface.CreateNewWF());
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// The add accessor combines the delegate into its field before calling Advise, so the sink
        /// can already find the handler once the connection exists. Advise is called on every add,
        /// so each add raises the shared count by one.
        /// </summary>
        public event WorkflowBeginHandler OnWorkflowBegin
        {
            [SecuritySafeCritical]
            add
            {
                pWorkflowBeginHandler = (WorkflowBeginHandler)Delegate.Combine(pWorkflowBeginHandler, value);
                // Example: the first add with no connection connects and sets the count to 1. A
                // later add on OnWorkflowEnd finds the cookie already set and raises the count to
                // 2.
                Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, (object)pIWFHandlerEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                // Every remove accessor calls Unadvise only when the delegate was actually removed,
                // so across all seven events the shared count follows the attached handlers and
                // reaches 1 at the right time.
                WorkflowBeginHandler previous = pWorkflowBeginHandler;
                pWorkflowBeginHandler = (WorkflowBeginHandler)Delegate.Remove(pWorkflowBeginHandler, value);
                // Delegate.Remove returns the original instance when value is not in the
                // invocation list, and a new list or null otherwise. This comparison tests for
                // exactly that difference.
                if (!ReferenceEquals(previous, pWorkflowBeginHandler))
                    Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
            }
        }

        /// <summary>
        /// Same add and remove pattern as OnWorkflowBegin, sharing the one cookie and count.
        /// </summary>
        public event WorkflowEndHandler OnWorkflowEnd
        {
            [SecuritySafeCritical]
            add
            {
                pWorkflowEndHandler = (WorkflowEndHandler)Delegate.Combine(pWorkflowEndHandler, value);
                Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, (object)pIWFHandlerEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                WorkflowEndHandler previous = pWorkflowEndHandler;
                pWorkflowEndHandler = (WorkflowEndHandler)Delegate.Remove(pWorkflowEndHandler, value);
                if (!ReferenceEquals(previous, pWorkflowEndHandler))
                    Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
            }
        }

        public event WorkflowInfoHandler OnWorkflowInfo
        {
            [SecuritySafeCritical]
            add
            {
                pWorkflowInfoHandler = (WorkflowInfoHandler)Delegate.Combine(pWorkflowInfoHandler, value);
                Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, (object)pIWFHandlerEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                WorkflowInfoHandler previous = pWorkflowInfoHandler;
                pWorkflowInfoHandler = (WorkflowInfoHandler)Delegate.Remove(pWorkflowInfoHandler, value);
                if (!ReferenceEquals(previous, pWorkflowInfoHandler))
                    Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
            }
        }

        /// <summary>
        /// Same pattern again. The handler receives the step index the sink is given.
        /// </summary>
        public event EnterInteractiveModeHandler OnEnterInteractiveMode
        {
            [SecuritySafeCritical]
            add
            {
                pEnterInteractiveModeHandler = (EnterInteractiveModeHandler)Delegate.Combine(pEnterInteractiveModeHandler, value);
                Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, (object)pIWFHandlerEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                EnterInteractiveModeHandler previous = pEnterInteractiveModeHandler;
                pEnterInteractiveModeHandler = (EnterInteractiveModeHandler)Delegate.Remove(
                    pEnterInteractiveModeHandler, value);
                if (!ReferenceEquals(previous, pEnterInteractiveModeHandler))
                    Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
            }
        }

        public event LeaveInteractiveModeHandler OnLeaveInteractiveMode
        {
            [SecuritySafeCritical]
            add
            {
                pLeaveInteractiveModeHandler =
                    (LeaveInteractiveModeHandler)Delegate.Combine(pLeaveInteractiveModeHandler, value);
                Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, (object)pIWFHandlerEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                LeaveInteractiveModeHandler previous = pLeaveInteractiveModeHandler;
                pLeaveInteractiveModeHandler =
                    (LeaveInteractiveModeHandler)Delegate.Remove(pLeaveInteractiveModeHandler, value);
                if (!ReferenceEquals(previous, pLeaveInteractiveModeHandler))
                    Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
            }
        }

        public event NewWorkflowObjectHandler OnNewWorkflowObject
        {
            [SecuritySafeCritical]
            add
            {
                pNewWorkflowObjectHandler = (NewWorkflowObjectHandler)Delegate.Combine(pNewWorkflowObjectHandler, value);
                Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, (object)pIWFHandlerEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                NewWorkflowObjectHandler previous = pNewWorkflowObjectHandler;
                pNewWorkflowObjectHandler = (NewWorkflowObjectHandler)Delegate.Remove(pNewWorkflowObjectHandler, value);
                if (!ReferenceEquals(previous, pNewWorkflowObjectHandler))
                    Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
            }
        }

        public event WorkflowStateChangedHandler OnWorkflowStateChanged
        {
            [SecuritySafeCritical]
            add
            {
                pWorkflowStateChangedHandler = (WorkflowStateChangedHandler)Delegate.Combine(pWorkflowStateChangedHandler, value);
                Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, (object)pIWFHandlerEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                WorkflowStateChangedHandler previous = pWorkflowStateChangedHandler;
                pWorkflowStateChangedHandler = (WorkflowStateChangedHandler)Delegate.Remove(pWorkflowStateChangedHandler, value);
                if (!ReferenceEquals(previous, pWorkflowStateChangedHandler))
                    Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
            }
        }

        /// <summary>
        /// Connects pEvents to the connection point whose IID is type.GUID, at most once per
        /// cookie. It locks this instance so concurrent adds on different events cannot both
        /// connect.
        /// </summary>
        [SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            Monitor.Enter((object)this);
            try
            {
                // Already connected: only count the new subscription.
                if (iCookie != 0)
                {
                    iRefCount++;
                    return;
                }

                System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP = null;
                // The event interface type's GUID selects the connection point. The cast below
                // throws InvalidCastException if the COM object is not a connection-point
                // container.
                Guid riid = type.GUID;
                ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pInterface).FindConnectionPoint(
                    ref riid, out ppCP);
                // Writes the cookie straight into the caller's field through the ref parameter.
                ppCP.Advise(pEvents, out iCookie);
                // The connection point is needed only for this call, so its wrapper is released at
                // once. Unadvise looks it up again.
                if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
                // A zero cookie leaves the count unchanged, so the next Advise tries the
                // connection again.
                if (iCookie == 0)
                {
                    return;
                }

                iRefCount++;
            }
            finally
            {
                Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Drops one subscription and disconnects the sink when it was the last one. It holds the
        /// same lock as Advise.
        /// </summary>
        [SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter((object)this);
            try
            {
                // Example: with a count of 2, a remove only lowers it to 1. The next remove finds
                // 1, disconnects, zeroes the cookie, and the count ends at 0.
                if (iCookie != 0 && iRefCount == 1)
                {
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP = null;
                    Guid riid = type.GUID;
                    ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pInterface).FindConnectionPoint(
                        ref riid, out ppCP);
                    ppCP.Unadvise(iCookie);
                    if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
                    // Zero marks the sink as disconnected, so a later Advise connects again.
                    iCookie = 0;
                }

                // The count is decremented once for each handler that a remove accessor actually
                // removed; removes of handlers that were never added do not reach this method.
                iRefCount--;
            }
            finally
            {
                Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets this method's catch block also receive
        /// corrupted-state exceptions where the runtime honours the attribute.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (iCookieIWFHandlerEvents != 0)
                {
                    try
                    {
                        // Forcing the count to 1 makes Unadvise disconnect however many handlers
                        // are still attached. Unadvise then leaves the count at 0.
                        iCookieIWFHandlerEventsRefCount = 1;
                        Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
                    }
                    catch (Exception)
                    {
                        // If disconnecting throws, the cookie is still zeroed, so this instance
                        // stops treating the sink as connected.
                        iCookieIWFHandlerEvents = 0;
                    }
                }
                // The COM reference is released only after the sink is disconnected, because
                // Unadvise needs pInterface to find the connection point.
                ReleaseInterface();
                return;
            }

            // Non-disposing path: there is no Unadvise, only the release with its optional debug
            // output.
            ReleaseInterfaceOnFinalize();
        }

        /// <summary>
        /// Disconnects and releases through Dispose(true), then removes this object from the
        /// finalization queue so the release does not run a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize((object)this);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Sink handed to the COM object's connection point. The COM object calls its Fire methods,
        /// and each one forwards to the matching delegate field on pParent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IWFHandlerEventsClass : CEventClass, IWFHandlerEvents
        {
            /// <summary>
            /// Back-reference set once by the constructor and used to reach the parent's delegate
            /// fields.
            /// </summary>
            public WFHandler pParent;

            [SecuritySafeCritical]
            public IWFHandlerEventsClass(WFHandler pparent)
            {
                pParent = pparent;
            }

            /// <summary>
            /// Invokes each delegate in the invocation list on its own. An exception from one
            /// handler is swallowed, the remaining handlers still run, and nothing propagates back
            /// to the COM caller.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireWorkflowBegin(IWFHandler Handler)
            {
                if (pParent.pWorkflowBeginHandler != null)
                {
                    foreach (Delegate iInvokeDelegate in pParent.pWorkflowBeginHandler.GetInvocationList())
                    {
                        if (iInvokeDelegate != null)
                        {
                            // Each subscriber gets its own WFHandler built by
                            // WFHandlerWrapper.InterfaceToClass from AddRef(Handler).
                            try
                            {
                                ((WorkflowBeginHandler)iInvokeDelegate).Invoke(
                                    WFHandlerWrapper.InterfaceToClass(AddRef(Handler) as IWFHandler));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                // Release runs once after the loop, whether or not any handler was attached.
                Release(Handler);
                GC.KeepAlive((object)this);
            }

            [SecuritySafeCritical]
            public virtual void FireWorkflowEnd(IWFHandler Handler)
            {
                if (pParent.pWorkflowEndHandler != null)
                {
                    foreach (Delegate iInvokeDelegate in pParent.pWorkflowEndHandler.GetInvocationList())
                    {
                        if (iInvokeDelegate != null)
                        {
                            try
                            {
                                ((WorkflowEndHandler)iInvokeDelegate).Invoke(
                                    WFHandlerWrapper.InterfaceToClass(AddRef(Handler) as IWFHandler));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                Release(Handler);
                GC.KeepAlive((object)this);
            }

            /// <summary>
            /// Like FireWorkflowBegin, but Info is also wrapped for each subscriber with
            /// WFInfoTagConverter.InterfaceToClass. Severity is passed unchanged.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireWorkflowInfo(IWFHandler Handler, WFSEVERITY Severity, IWFInfoTag Info)
            {
                if (pParent.pWorkflowInfoHandler != null)
                {
                    foreach (Delegate iInvokeDelegate in pParent.pWorkflowInfoHandler.GetInvocationList())
                    {
                        if (iInvokeDelegate != null)
                        {
                            try
                            {
                                ((WorkflowInfoHandler)iInvokeDelegate).Invoke(
                                    WFHandlerWrapper.InterfaceToClass(AddRef(Handler) as IWFHandler), Severity,
                                    WFInfoTagConverter.InterfaceToClass(AddRef(Info) as IWFInfoTag));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                // Both incoming references are released once after the loop, matching the
                // per-subscriber AddRef calls above.
                Release(Handler);
                Release(Info);
                GC.KeepAlive((object)this);
            }

            /// <summary>
            /// Same per-subscriber wrapping and swallowing as FireWorkflowBegin, with StepIndex
            /// passed through unchanged.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireEnterInteractiveMode(IWFHandler Handler, int StepIndex)
            {
                if (pParent.pEnterInteractiveModeHandler != null)
                {
                    foreach (Delegate iInvokeDelegate in pParent.pEnterInteractiveModeHandler.GetInvocationList())
                    {
                        if (iInvokeDelegate != null)
                        {
                            try
                            {
                                ((EnterInteractiveModeHandler)iInvokeDelegate).Invoke(
                                    WFHandlerWrapper.InterfaceToClass(AddRef(Handler) as IWFHandler), StepIndex);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                Release(Handler);
                GC.KeepAlive((object)this);
            }

            /// <summary>
            /// Mirror of FireEnterInteractiveMode, reading the leave-mode delegate field instead.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireLeaveInteractiveMode(IWFHandler Handler, int StepIndex)
            {
                if (pParent.pLeaveInteractiveModeHandler != null)
                {
                    foreach (Delegate iInvokeDelegate in pParent.pLeaveInteractiveModeHandler.GetInvocationList())
                    {
                        if (iInvokeDelegate != null)
                        {
                            try
                            {
                                ((LeaveInteractiveModeHandler)iInvokeDelegate).Invoke(
                                    WFHandlerWrapper.InterfaceToClass(AddRef(Handler) as IWFHandler), StepIndex);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                Release(Handler);
                GC.KeepAlive((object)this);
            }

            /// <summary>
            /// Handler and Object are both wrapped for each subscriber and both released after the
            /// loop. StepIndex is passed unchanged.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireNewWorkflowObject(IWFHandler Handler, IWFObject Object, int StepIndex)
            {
                if (pParent.pNewWorkflowObjectHandler != null)
                {
                    foreach (Delegate iInvokeDelegate in pParent.pNewWorkflowObjectHandler.GetInvocationList())
                    {
                        if (iInvokeDelegate != null)
                        {
                            try
                            {
                                ((NewWorkflowObjectHandler)iInvokeDelegate).Invoke(
                                    WFHandlerWrapper.InterfaceToClass(AddRef(Handler) as IWFHandler),
                                    WFObjectConverter.InterfaceToClass(AddRef(Object) as IWFObject),
                                    StepIndex);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                Release(Handler);
                Release(Object);
                GC.KeepAlive((object)this);
            }

            /// <summary>
            /// Same pattern, with the execution state passed through as received.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireWorkflowStateChanged(IWFHandler Handler, WFEXEC_STATE State)
            {
                if (pParent.pWorkflowStateChangedHandler != null)
                {
                    foreach (Delegate iInvokeDelegate in pParent.pWorkflowStateChangedHandler.GetInvocationList())
                    {
                        if (iInvokeDelegate != null)
                        {
                            try
                            {
                                ((WorkflowStateChangedHandler)iInvokeDelegate).Invoke(
                                    WFHandlerWrapper.InterfaceToClass(AddRef(Handler) as IWFHandler), State);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                Release(Handler);
                GC.KeepAlive((object)this);
            }
        }

        /// <summary>
        /// Delegate types for the seven events. Each receives a managed WFHandler wrapper instead
        /// of the raw COM interface, plus any event-specific values.
        /// </summary>
        public delegate void EnterInteractiveModeHandler(WFHandler Handler, int StepIndex);

        public delegate void LeaveInteractiveModeHandler(WFHandler Handler, int StepIndex);

        public delegate void NewWorkflowObjectHandler(WFHandler Handler, WFObject Object, int StepIndex);

        public delegate void WorkflowBeginHandler(WFHandler Handler);

        public delegate void WorkflowEndHandler(WFHandler Handler);

        public delegate void WorkflowInfoHandler(WFHandler Handler, WFSEVERITY Severity, WFInfoTag Info);

        public delegate void WorkflowStateChangedHandler(WFHandler Handler, WFEXEC_STATE State);
    }
}
