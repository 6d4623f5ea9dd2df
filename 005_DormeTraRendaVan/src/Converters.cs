/*
 * Wraps the COM converter collection and relays its two COM events to .NET events. Collection
 * members forward to the IConverters in pInterface and wrap their results with ConverterMarshaler
 * or EngineWrapper. Adding a handler to OnConverterAdded or OnConverterRemoved stores it in a
 * delegate field and calls Advise. On first use, Advise connects the single IConvertersEventsClass
 * sink to the COM connection point, and the COM side then calls the sink's Fire methods, which
 * invoke the stored delegates. Both events share one cookie and one reference count, so the sink
 * stays connected until every handler is removed or Dispose(true) disconnects it.
 */
#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using System.Threading;
namespace DormeTra.RendaVan;
public class Converters : RendaVanClass, IDisposable
{
    /// <summary>
    /// Both handler types receive only the converter name passed by the COM event.
    /// </summary>
    public delegate void ConverterAddedHandler(string ConverterName);

    public delegate void ConverterRemovedHandler(string ConverterName);

    /// <summary>
    /// The sink advised to the COM connection point. It holds no handlers of its own and reads
    /// pParent's delegate fields on each call, so handlers added after advising are seen without
    /// advising again.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IConvertersEventsClass : CEventClass, IConvertersEvents
    {
        public Converters pParent;

        [SecuritySafeCritical]
        public IConvertersEventsClass(Converters pparent)
        {
            pParent = pparent;
        }

        [SecuritySafeCritical]
        public virtual void FireConverterAdded(string ConverterName)
        {
            if (pParent.pConverterAddedHandler != null)
            {
                // GetInvocationList takes a snapshot, so handlers added or removed during the loop
                // do not change this call. Each handler runs in its own try, so an exception in
                // one neither skips the rest nor reaches the COM caller.
                Delegate[] invocationList = pParent.pConverterAddedHandler.GetInvocationList();
                for (int i = 0; i < invocationList.Length; i++)
                {
                    Delegate @delegate = invocationList[i];
                    if (!(@delegate == null))
                    {
                        try
                        {
                            ((ConverterAddedHandler)@delegate)(ConverterName);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public virtual void FireConverterRemoved(string ConverterName)
        {
            // Uses the same snapshot and per-handler catch as FireConverterAdded, reading the
            // removed-handler field instead.
            if (pParent.pConverterRemovedHandler != null)
            {
                Delegate[] invocationList = pParent.pConverterRemovedHandler.GetInvocationList();
                for (int i = 0; i < invocationList.Length; i++)
                {
                    Delegate @delegate = invocationList[i];
                    if (!(@delegate == null))
                    {
                        try
                        {
                            ((ConverterRemovedHandler)@delegate)(ConverterName);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Connection cookie returned by IConnectionPoint.Advise; 0 means the sink is not connected.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal int iCookieIConvertersEvents = 0;

    /// <summary>
    /// Counts the handlers of both events that keep the connection open; Unadvise disconnects only
    /// when the count is 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal int iCookieIConvertersEventsRefCount = 0;

    /// <summary>
    /// Created once in the constructor and reused for every Advise, so both events share one sink.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IConvertersEventsClass pIConvertersEventsClass;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IConverters pInterface = null;

    /// <summary>
    /// The delegate chain the sink invokes for added converters. It is only changed by the event
    /// accessors.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal ConverterAddedHandler pConverterAddedHandler = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal ConverterRemovedHandler pConverterRemovedHandler = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal override object RendaVanInterface
    {
        [SecuritySafeCritical]
        get
        {
            return pInterface;
        }
    }

    [SecuritySafeCritical]
    internal Converters(object p)
    {
        strStack = null;
        pInterface = (IConverters)p;
        CDebugObjects.Debug(this);
        // Cookie and count start at 0, meaning not connected. The sink is created before any event
        // accessor can pass it to Advise.
        iCookieIConvertersEvents = 0;
        iCookieIConvertersEventsRefCount = 0;
        pConverterAddedHandler = null;
        pConverterRemovedHandler = null;
        pIConvertersEventsClass = new IConvertersEventsClass(this);
    }

    [SecuritySafeCritical]
    private void Finalize0()
    {
        try
        {
            IConverters converters = pInterface;
            if (converters != null)
            {
                Marshal.ReleaseComObject(converters);
            }
        }
        catch (Exception)
        {
        }
        pInterface = null;
    }

    [SecuritySafeCritical]
    private void Finalize1()
    {
        if (strStack != null)
        {
            Debug.Write(strStack);
        }
        try
        {
            IConverters converters = pInterface;
            if (converters != null)
            {
                Marshal.ReleaseComObject(converters);
            }
        }
        catch (Exception)
        {
        }
        pInterface = null;
    }

    [SecuritySafeCritical]
    public IEnumerator GetEnumerator()
    {
        ConverterEnumerator Result = new ConverterEnumerator(pInterface.GetEnumerator());
        GC.KeepAlive(this);
        return Result;
    }

    [SecuritySafeCritical]
    public void GetItem(object Index, out Converter Converter)
    {
        Converter = ConverterMarshaler.InterfaceToClass(pInterface[Index]);
        GC.KeepAlive(this);
    }

    public int Count
    {
        [SecuritySafeCritical]
        get
        {
            int count = pInterface.Count;
            GC.KeepAlive(this);
            return count;
        }
    }

    [SecuritySafeCritical]
    public void GetEngine(out Engine Engine)
    {
        Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SetDefaults()
    {
        pInterface.SetDefaults();
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void LoadSettings([In] string FileName)
    {
        pInterface.LoadSettings(FileName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SaveSettings([In] string FileName)
    {
        pInterface.SaveSettings(FileName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void RemoveClonedConverter([In] object Item)
    {
        pInterface.RemoveClonedConverter(ConverterUnwrapper.ObjectToObject(Item));
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void CloneConverter([In] Converter Source, [In] string Name, out Converter Result)
    {
        Result = ConverterMarshaler.InterfaceToClass(pInterface.CloneConverter(ConverterUnwrapper.ClassToInterface(Source), Name));
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
    {
        // Locks on this wrapper so that two concurrent Advise or Unadvise calls cannot both see
        // cookie 0 and connect twice.
        Monitor.Enter(this);
        try
        {
            if (iCookie == 0)
            {
                IConnectionPoint ppCP = null;
                // The cast performs a QueryInterface on the COM object and throws
                // InvalidCastException if the object is not a connection point container.
                IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)pInterface;
                // The interface's GUID, from IConvertersEvents, selects which connection point is
                // used.
                Guid guid = type.GUID;
                connectionPointContainer.FindConnectionPoint(ref guid, out ppCP);
                ppCP.Advise(pEvents, out iCookie);
                // The connection point is released at once. Only the cookie is kept, and Unadvise
                // looks the point up again.
                if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
                // The count rises only when a cookie was actually obtained.
                if (iCookie != 0)
                {
                    iRefCount++;
                }
            }
            else
            {
                // Already connected, so the new handler only adds to the count.
                iRefCount++;
            }
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [SecuritySafeCritical]
    internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
    {
        Monitor.Enter(this);
        try
        {
            // Example: with one OnConverterAdded and one OnConverterRemoved handler the count is
            // 2. Removing the first only lowers it to 1. Removing the second reaches this branch,
            // disconnects and clears the cookie, and the decrement below brings the count to 0.
            if (iCookie != 0 && iRefCount == 1)
            {
                IConnectionPoint ppCP = null;
                IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)pInterface;
                Guid guid = type.GUID;
                connectionPointContainer.FindConnectionPoint(ref guid, out ppCP);
                ppCP.Unadvise(iCookie);
                if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
                iCookie = 0;
            }
            // Decrements even when no cookie exists. The remove accessors call this only for a
            // handler they actually removed, so the count stays in step with the handlers.
            iRefCount--;
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    public event ConverterAddedHandler OnConverterAdded
    {
        [SecuritySafeCritical]
        add
        {
            // Combine runs before Advise, so the handler is already stored when the sink may start
            // firing. Adding the same handler twice counts twice, which matches Delegate.Remove
            // taking out one occurrence per call.
            pConverterAddedHandler = (ConverterAddedHandler)Delegate.Combine(pConverterAddedHandler, value);
            Advise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount, pIConvertersEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            // Unadvise runs only when the removed delegate was actually subscribed. Delegate.Remove
            // returns the same instance when nothing was removed.
            ConverterAddedHandler previousAdded = pConverterAddedHandler;
            pConverterAddedHandler = (ConverterAddedHandler)Delegate.Remove(pConverterAddedHandler, value);
            if (!ReferenceEquals(previousAdded, pConverterAddedHandler))
            {
                Unadvise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount);
            }
        }
    }

    public event ConverterRemovedHandler OnConverterRemoved
    {
        [SecuritySafeCritical]
        add
        {
            // Shares the cookie and count with OnConverterAdded, so a connection made for either
            // event serves both.
            pConverterRemovedHandler = (ConverterRemovedHandler)Delegate.Combine(pConverterRemovedHandler, value);
            Advise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount, pIConvertersEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            ConverterRemovedHandler previousRemoved = pConverterRemovedHandler;
            // As in OnConverterAdded, Unadvise runs only when this Remove actually changed the
            // delegate chain.
            pConverterRemovedHandler = (ConverterRemovedHandler)Delegate.Remove(pConverterRemovedHandler, value);
            if (!ReferenceEquals(previousRemoved, pConverterRemovedHandler))
            {
                Unadvise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount);
            }
        }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            // Dispose(true) disconnects no matter how many handlers remain subscribed.
            if (iCookieIConvertersEvents != 0)
            {
                try
                {
                    // Forcing the count to 1 makes Unadvise take its disconnect branch, and its
                    // decrement then leaves the count at 0. The delegate fields are left
                    // untouched.
                    iCookieIConvertersEventsRefCount = 1;
                    Unadvise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount);
                }
                catch (Exception)
                {
                    // If disconnecting throws, the cookie is still cleared, so no later call
                    // treats this object as connected.
                    iCookieIConvertersEvents = 0;
                }
            }
            // Must come after Unadvise, because Unadvise needs pInterface to find the connection
            // point.
            Finalize0();
        }
        else
        {
            // Dispose(false) does not disconnect the sink; it only releases the COM reference.
            Finalize1();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Prevents the finalizer path from running again on an object whose sink and COM reference
        // are already released.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
