/*
 * Connects .NET handlers to a COM object's outgoing event interface, which raises Done with an id,
 * a start error code and arrays of errors, descriptions and response file names, and also raises
 * Ping. The event provider wraps a connection-point container and looks up the connection point on
 * the first subscription. For each added handler it creates a sink helper, Advises it and keeps
 * the returned cookie. When COM calls Done or Ping on a sink, the sink forwards the call to the
 * one delegate it holds. Removing a handler Unadvises its sink, and removing the last sink
 * releases the connection point so that a later add looks it up again.
 */
namespace DormeTra.RendaVan
{
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;
    using System.Security.Permissions;
    using System.Reflection;


    /// <summary>
    /// Each instance carries one delegate, for either Done or Ping, which the provider sets after
    /// Advise. ClassInterfaceType.None means COM reaches it only through the interfaces it
    /// implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IOCRServiceEvents_SinkHelper : IOCRServiceEvents
    {

        /// <summary>
        /// Set only by the provider's Done add accessor; it stays null in a helper created for
        /// Ping.
        /// </summary>
        public IOCRServiceEvents_DoneEventHandler m_DoneDelegate;
        public IOCRServiceEvents_PingEventHandler m_PingDelegate;
        /// <summary>
        /// Holds the cookie returned by Advise, which the provider passes back to Unadvise to
        /// detach exactly this sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// COM calls this when the source raises Done, and the arguments are forwarded unchanged. A
        /// helper created for Ping ignores the call.
        /// </summary>
        public void Done(string id, int startError, Array startErrors, Array runtimeErrors, Array runtimeErrorDescriptions, Array responseXmlFiles)
        {
            if (this.m_DoneDelegate != null)
            {
                this.m_DoneDelegate(id, startError, startErrors, runtimeErrors, runtimeErrorDescriptions, responseXmlFiles);
                return;
            }
        }

        /// <summary>
        /// Forwards the same way as Done; with no Ping delegate the call returns without effect.
        /// </summary>
        public void Ping()
        {
            if (this.m_PingDelegate != null)
            {
                this.m_PingDelegate();
                return;
            }
        }

        /// <summary>
        /// Internal, so only this assembly builds sinks; the provider fills the fields after
        /// construction.
        /// </summary>
        internal IOCRServiceEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_DoneDelegate = null;
            this.m_PingDelegate = null;
        }
    }


    sealed internal partial class IOCRServiceEvents_EventProvider : IOCRServiceEvents_Event, IDisposable
    {

        /// <summary>
        /// Held weakly so the provider does not keep the COM object alive. Init needs the target to
        /// still exist when the first handler is added.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per added handler, across both events. It is null before the first
        /// add and again after the last removal.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The Guid built from these bytes is the interface id passed to FindConnectionPoint.
            Guid interfaceId = new Guid(new byte[] { 243, 243, 4, 236, 173, 205, 135, 79, 156, 108, 166, 23, 40, 93, 124, 118 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref interfaceId, out connectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)connectionPoint;
            // A fresh list is created on each Init, which runs again after the last sink is
            // removed.
            m_aEventSinkHelpers = new ArrayList();
        }

        public event IOCRServiceEvents_DoneEventHandler Done
        {
            add
            {
                // Locking on the instance serializes adds and removes for both events, so the
                // Init, Advise and list update happen as one step.
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    IOCRServiceEvents_SinkHelper sinkHelper = new IOCRServiceEvents_SinkHelper();
                    int cookie = 0;
                    // If Advise throws, the helper never reaches the list, so the list holds only
                    // sinks that were connected.
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_DoneDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index = index + 1)
                        {
                            IOCRServiceEvents_SinkHelper sinkHelper = (IOCRServiceEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Delegates are equal when they share method and target, and only the
                            // first matching helper is removed. A value that matches no helper
                            // leaves everything as it was.
                            if ((sinkHelper.m_DoneDelegate != null) && (((object)sinkHelper.m_DoneDelegate).Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Count was read before RemoveAt, so a value of 1 means the list
                                // is now empty; the connection point is then released, both fields
                                // are cleared and the next add runs Init again. Example: after
                                // adding Done and then Ping, removing Done sees a count of 2 and
                                // keeps the connection, and removing Ping then sees 1 and releases
                                // it.
                                if (count == 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same scheme as Done but sets the helper's Ping delegate; both events share one
        /// list and one connection point.
        /// </summary>
        public event IOCRServiceEvents_PingEventHandler Ping
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    IOCRServiceEvents_SinkHelper sinkHelper = new IOCRServiceEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_PingDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index = index + 1)
                        {
                            IOCRServiceEvents_SinkHelper sinkHelper = (IOCRServiceEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_PingDelegate != null) && (((object)sinkHelper.m_PingDelegate).Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException here if the object is not a connection-point
        /// container.
        /// </summary>
        public IOCRServiceEvents_EventProvider(object container)
        {
            m_wkConnectionPointContainer = new WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container, false);
        }

        public void Dispose()
        {
            // Invoke dispatches virtually, so any Finalize override on this instance runs.
            // SuppressFinalize then stops the garbage collector from calling it again.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }






    /// <summary>
    /// The marshalling matches the interface's Done parameter by parameter, so the sink can pass
    /// the COM arguments straight through.
    /// </summary>
    [ComVisible(false)]
    public delegate void IOCRServiceEvents_DoneEventHandler([In][MarshalAs(UnmanagedType.BStr)] string ID, [In] int StartError, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] Array StartErrors, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] Array RuntimeErrors, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] Array RuntimeErrorDescriptions, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] Array ResponseXMLFiles);

    [ComVisible(false)]
    public delegate void IOCRServiceEvents_PingEventHandler();

    /// <summary>
    /// Every member is a distinct power of two.
    /// </summary>
    [Guid("E8B21CC7-6961-4AF3-9744-E877AB6175E7")]
    public enum PRIORITY
    {
        PRIORITY_ABOVE_NORMAL = 32768,
        PRIORITY_BELOW_NORMAL = 16384,
        PRIORITY_HIGH = 128,
        PRIORITY_IDLE = 64,
        PRIORITY_NORMAL = 32,
        PRIORITY_REALTIME = 256
    }

    /// <summary>
    /// The members are numbered consecutively from 1 to 18.
    /// </summary>
    public enum SERVICEDISPIDS
    {
        DISPID_CPUUSAGE = 1,
        DISPID_USERCOUNT = 2,
        DISPID_PENDINGUSERS = 3,
        DISPID_LIVES = 4,
        DISPID_LIFETIME = 5,
        DISPID_TIMEOUT = 6,
        DISPID_RUN = 7,
        DISPID_DONE = 8,
        DISPID_PING = 9,
        DISPID_LOG = 10,
        DISPID_RESTART = 11,
        DISPID_HEARTBEAT = 12,
        DISPID_CANCEL = 13,
        DISPID_LICENSE = 14,
        DISPID_RPCTIMEOUT = 15,
        DISPID_WORKINGDIRECTORY = 16,
        DISPID_PRIORITY = 17,
        DISPID_MEMORY = 18
    }

    /// <summary>
    /// COM binds an IUnknown-based interface by vtable slot, so Done and Ping must keep this order
    /// to match the event source.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("EC04F3F3-CDAD-4F87-9C6C-A617285D7C76"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation)]
    public interface IOCRServiceEvents
    {
        /// <summary>
        /// InternalCall with the Runtime code type means there is no managed body, and calls go
        /// through COM interop.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Done([In][MarshalAs(UnmanagedType.BStr)] string ID, [In] int StartError, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] Array StartErrors, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] Array RuntimeErrors, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] Array RuntimeErrorDescriptions, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] Array ResponseXMLFiles);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Ping();
    }


}
