/*
 * Wraps a COM collection of form-template libraries and forwards enumeration, indexing, counting,
 * adding, opening, lookup by unique ID and removal to pInterface. Each returned interface is
 * converted into a FormTemplateLibrary wrapper. The three events share one COM connection-point
 * subscription: each add accessor stores the handler and calls Advise, and each remove that
 * actually detaches a handler calls Unadvise. A shared reference count decides when that
 * connection is opened and closed. The nested sink class receives the COM callbacks and relays
 * them to the parent's delegate fields. Dispose closes the connection before releasing the
 * collection reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;

namespace DormeTra.RendaVan
{
  public class FormTemplateLibraries : RendaVanClass, IDisposable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal int iCookieIFormTemplateLibrariesEvents;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIFormTemplateLibrariesEventsRefCount;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IFormTemplateLibrariesEventsClass pIFormTemplateLibrariesEventsClass;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IFormTemplateLibraries pInterface;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal LibraryAddedHandler pLibraryAddedHandler;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal LibraryRemovedHandler pLibraryRemovedHandler;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal LibraryNameChangedHandler pLibraryNameChangedHandler;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal override object RendaVanInterface
    {
      [SecuritySafeCritical]
      get
      {
        return (object) this.pInterface;
      }
    }

    [SecuritySafeCritical]
    internal FormTemplateLibraries(object p)
    {
      this.strStack = (string) null;
      this.pInterface = (IFormTemplateLibraries) p;
      CDebugObjects.Debug(this);
      this.iCookieIFormTemplateLibrariesEvents = 0;
      this.iCookieIFormTemplateLibrariesEventsRefCount = 0;
      this.pLibraryAddedHandler = (LibraryAddedHandler) null;
      this.pLibraryRemovedHandler = (LibraryRemovedHandler) null;
      this.pLibraryNameChangedHandler = (LibraryNameChangedHandler) null;
      // The sink is built here but not advised; no COM connection exists until the first event
      // handler is added.
      this.pIFormTemplateLibrariesEventsClass = new IFormTemplateLibrariesEventsClass(this);
    }

    [SecuritySafeCritical]
    private void ReleaseInterface()
    {
      try
      {
        IFormTemplateLibraries pInterface = this.pInterface;
        if (pInterface != null)
          Marshal.ReleaseComObject((object) pInterface);
      }
      catch (Exception)
      {
      }
      this.pInterface = (IFormTemplateLibraries) null;
    }

    [SecuritySafeCritical]
    private void ReleaseInterfaceOnFinalize()
    {
      if (this.strStack != null)
        Debug.Write(this.strStack);
      try
      {
        IFormTemplateLibraries pInterface = this.pInterface;
        if (pInterface != null)
          Marshal.ReleaseComObject((object) pInterface);
      }
      catch (Exception)
      {
      }
      this.pInterface = (IFormTemplateLibraries) null;
    }

    [SecuritySafeCritical]
    public IEnumerator GetEnumerator()
    {
      // The COM enumerator is wrapped in a FormTemplateLibraryEnumerator, and that wrapper is what
      // foreach over this collection receives.
      FormTemplateLibraryEnumerator enumerator = new FormTemplateLibraryEnumerator(this.pInterface.GetEnumerator());
      GC.KeepAlive((object) this);
      return enumerator;
    }

    [SecuritySafeCritical]
    public void GetItem(int Index, out FormTemplateLibrary FormTemplateLibrary)
    {
      // Index goes to the COM indexer unchanged, with no range check in this wrapper.
      FormTemplateLibrary = FormTemplateLibraryConverter.InterfaceToClass(this.pInterface[Index]);
      GC.KeepAlive((object) this);
    }

    public int Count
    {
      [SecuritySafeCritical] get
      {
        int count = this.pInterface.Count;
        GC.KeepAlive((object) this);
        return count;
      }
    }

    [SecuritySafeCritical]
    public void GetEngine(out Engine Engine)
    {
      Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public void Add([In] string Name, out FormTemplateLibrary FormTemplateLibrary)
    {
      // Name is passed straight to the COM Add, and the returned interface is wrapped.
      FormTemplateLibrary = FormTemplateLibraryConverter.InterfaceToClass(this.pInterface.Add(Name));
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public void Remove([In] object Item)
    {
      // Item is passed through VariantConverter.ObjectToObject before it reaches the COM Remove.
      this.pInterface.Remove(VariantConverter.ObjectToObject(Item));
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public void RemoveAll()
    {
      this.pInterface.RemoveAll();
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public void Open([In] string Library, [Optional][DefaultParameterValue(null), In] Document EmbeddingDocument, [Optional][In, DefaultParameterValue(null)] SettingManager SettingManager, [MarshalAs(UnmanagedType.U1), Optional, DefaultParameterValue(false), In] bool Editable, out FormTemplateLibrary FormTemplateLibrary)
    {
      // Optional wrapper arguments are unwrapped to their COM interfaces. EmbeddingDocument and
      // SettingManager default to null, and Editable defaults to false.
      FormTemplateLibrary = FormTemplateLibraryConverter.InterfaceToClass(this.pInterface.Open(Library, DocumentUnwrapper.ClassToInterface(EmbeddingDocument), SettingManagerUnwrapper.ClassToInterface(SettingManager), Editable));
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public void ItemByUniqueID([In] IntPtr ID, out FormTemplateLibrary FormTemplateLibrary)
    {
      FormTemplateLibrary = FormTemplateLibraryConverter.InterfaceToClass(this.pInterface.ItemByUniqueID(ID));
      GC.KeepAlive((object) this);
    }

    public event LibraryAddedHandler OnLibraryAdded
    {
      [SecuritySafeCritical] add
      {
        // Every add calls Advise. The first handler across any of the three events opens the
        // connection, and each later one only raises the shared count.
        this.pLibraryAddedHandler = (LibraryAddedHandler) Delegate.Combine(this.pLibraryAddedHandler, value);
        this.Advise(typeof (IFormTemplateLibrariesEvents), ref this.iCookieIFormTemplateLibrariesEvents, ref this.iCookieIFormTemplateLibrariesEventsRefCount, (object) this.pIFormTemplateLibrariesEventsClass);
      }
      [SecuritySafeCritical] remove
      {
        LibraryAddedHandler previous = this.pLibraryAddedHandler;
        this.pLibraryAddedHandler = (LibraryAddedHandler) Delegate.Remove(this.pLibraryAddedHandler, value);
        // A remove goes through Unadvise only when the delegate was actually attached.
        // Removing a handler that was never added leaves the shared count alone.
        if (!object.ReferenceEquals(previous, this.pLibraryAddedHandler))
          this.Unadvise(typeof (IFormTemplateLibrariesEvents), ref this.iCookieIFormTemplateLibrariesEvents, ref this.iCookieIFormTemplateLibrariesEventsRefCount);
      }
    }

    public event LibraryRemovedHandler OnLibraryRemoved
    {
      [SecuritySafeCritical] add
      {
        this.pLibraryRemovedHandler = (LibraryRemovedHandler) Delegate.Combine(this.pLibraryRemovedHandler, value);
        this.Advise(typeof (IFormTemplateLibrariesEvents), ref this.iCookieIFormTemplateLibrariesEvents, ref this.iCookieIFormTemplateLibrariesEventsRefCount, (object) this.pIFormTemplateLibrariesEventsClass);
      }
      [SecuritySafeCritical] remove
      {
        LibraryRemovedHandler previous = this.pLibraryRemovedHandler;
        this.pLibraryRemovedHandler = (LibraryRemovedHandler) Delegate.Remove(this.pLibraryRemovedHandler, value);
        if (!object.ReferenceEquals(previous, this.pLibraryRemovedHandler))
          this.Unadvise(typeof (IFormTemplateLibrariesEvents), ref this.iCookieIFormTemplateLibrariesEvents, ref this.iCookieIFormTemplateLibrariesEventsRefCount);
      }
    }

    public event LibraryNameChangedHandler OnLibraryNameChanged
    {
      [SecuritySafeCritical] add
      {
        this.pLibraryNameChangedHandler = (LibraryNameChangedHandler) Delegate.Combine(this.pLibraryNameChangedHandler, value);
        this.Advise(typeof (IFormTemplateLibrariesEvents), ref this.iCookieIFormTemplateLibrariesEvents, ref this.iCookieIFormTemplateLibrariesEventsRefCount, (object) this.pIFormTemplateLibrariesEventsClass);
      }
      [SecuritySafeCritical] remove
      {
        LibraryNameChangedHandler previous = this.pLibraryNameChangedHandler;
        this.pLibraryNameChangedHandler = (LibraryNameChangedHandler) Delegate.Remove(this.pLibraryNameChangedHandler, value);
        if (!object.ReferenceEquals(previous, this.pLibraryNameChangedHandler))
          this.Unadvise(typeof (IFormTemplateLibrariesEvents), ref this.iCookieIFormTemplateLibrariesEvents, ref this.iCookieIFormTemplateLibrariesEventsRefCount);
      }
    }

    /// <summary>
    /// Locks on this, so two concurrent adds cannot both see a zero cookie and open two
    /// connections. With no connection open, it finds the point by the GUID of the events type,
    /// advises pEvents and releases the point; otherwise it only raises the count.
    /// </summary>
    [SecuritySafeCritical]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
    {
      Monitor.Enter((object) this);
      try
      {
        if (iCookie == 0)
        {
          IConnectionPoint ppCP = (IConnectionPoint) null;
          // This cast throws InvalidCastException if the COM object exposes no connection-point
          // container.
          IConnectionPointContainer pInterface = (IConnectionPointContainer) this.pInterface;
          Guid guid = type.GUID;
          pInterface.FindConnectionPoint(ref guid, out ppCP);
          ppCP.Advise(pEvents, out iCookie);
          if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
          // The count rises only when a nonzero cookie came back. A zero cookie leaves both values
          // at zero, so the next add tries again.
          if (iCookie != 0)
            iRefCount = iRefCount + 1;
        }
        else
          iRefCount = iRefCount + 1;
      }
      finally
      {
        Monitor.Exit((object) this);
      }
    }

    /// <summary>
    /// Closes the connection only when the count is exactly 1. For example, adding OnLibraryAdded
    /// and then OnLibraryRemoved gives a count of 2. Removing the first handler lowers it to 1 and
    /// keeps the connection; removing the second unadvises, zeroes the cookie and leaves the count
    /// at 0.
    /// </summary>
    [SecuritySafeCritical]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
    {
      Monitor.Enter((object) this);
      try
      {
        if (iCookie != 0 && iRefCount == 1)
        {
          IConnectionPoint ppCP = (IConnectionPoint) null;
          IConnectionPointContainer pInterface = (IConnectionPointContainer) this.pInterface;
          Guid guid = type.GUID;
          pInterface.FindConnectionPoint(ref guid, out ppCP);
          ppCP.Unadvise(iCookie);
          if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
          // A zero cookie lets the next Advise open a fresh connection.
          iCookie = 0;
        }
        // This runs even when no connection was released; the remove accessors call this only for
        // a handler they actually removed.
        iRefCount = iRefCount + -1;
      }
      finally
      {
        Monitor.Exit((object) this);
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        if (this.iCookieIFormTemplateLibrariesEvents != 0)
        {
          try
          {
            // Forcing the count to 1 makes Unadvise close the connection however many handlers are
            // still attached, leaving the count at 0.
            this.iCookieIFormTemplateLibrariesEventsRefCount = 1;
            this.Unadvise(typeof (IFormTemplateLibrariesEvents), ref this.iCookieIFormTemplateLibrariesEvents, ref this.iCookieIFormTemplateLibrariesEventsRefCount);
          }
          catch (Exception)
          {
            // If teardown throws, the cookie is zeroed anyway so it is not unadvised again, and
            // the collection reference is still released below.
            this.iCookieIFormTemplateLibrariesEvents = 0;
          }
        }
        this.ReleaseInterface();
      }
      else
      {
        // The finalization path releases only the collection reference and leaves the cookie and
        // count as they are.
        this.ReleaseInterfaceOnFinalize();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
      GC.KeepAlive((object) this);
    }

    /// <summary>
    /// Receives COM callbacks through its Fire methods. These read the parent's delegate fields at
    /// call time, so handlers added after the connection opened are still reached.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IFormTemplateLibrariesEventsClass : CEventClass, IFormTemplateLibrariesEvents
    {
      public FormTemplateLibraries pParent;

      [SecuritySafeCritical]
      public IFormTemplateLibrariesEventsClass(FormTemplateLibraries pparent)
      {
        this.pParent = pparent;
      }

      [SecuritySafeCritical]
      public virtual void FireLibraryAdded(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID)
      {
        // The invocation list is a snapshot, so adds or removes during dispatch do not change this
        // round. Each handler gets its own wrapper, built after CEventClass.AddRef on the incoming
        // library. An exception from one handler is swallowed, so the remaining handlers still run
        // and nothing propagates back to the COM caller.
        if (this.pParent.pLibraryAddedHandler != null)
        {
          Delegate[] invocationList = this.pParent.pLibraryAddedHandler.GetInvocationList();
          int index = 0;
          while (index < invocationList.Length)
          {
            Delegate @delegate = invocationList[index];
            if (@delegate != null)
            {
              try
              {
                ((LibraryAddedHandler) @delegate)(FormTemplateLibraryConverter.InterfaceToClass(CEventClass.AddRef((object) FormTemplateLibrary) as IFormTemplateLibrary), UniqueID);
              }
              catch (Exception)
              {
              }
            }
            ++index;
          }
        }
        // CEventClass.Release runs once after dispatch, even when no handler is attached.
        CEventClass.Release((object) FormTemplateLibrary);
        GC.KeepAlive((object) this);
      }

      [SecuritySafeCritical]
      public virtual void FireLibraryRemoved(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID)
      {
        // Same dispatch as FireLibraryAdded, delivering the removed library to each handler.
        if (this.pParent.pLibraryRemovedHandler != null)
        {
          Delegate[] invocationList = this.pParent.pLibraryRemovedHandler.GetInvocationList();
          int index = 0;
          while (index < invocationList.Length)
          {
            Delegate @delegate = invocationList[index];
            if (@delegate != null)
            {
              try
              {
                ((LibraryRemovedHandler) @delegate)(FormTemplateLibraryConverter.InterfaceToClass(CEventClass.AddRef((object) FormTemplateLibrary) as IFormTemplateLibrary), UniqueID);
              }
              catch (Exception)
              {
              }
            }
            ++index;
          }
        }
        CEventClass.Release((object) FormTemplateLibrary);
        GC.KeepAlive((object) this);
      }

      [SecuritySafeCritical]
      public virtual void FireLibraryNameChanged(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID, string Name)
      {
        // Same dispatch again, also passing the Name string unchanged to each handler.
        if (this.pParent.pLibraryNameChangedHandler != null)
        {
          Delegate[] invocationList = this.pParent.pLibraryNameChangedHandler.GetInvocationList();
          int index = 0;
          while (index < invocationList.Length)
          {
            Delegate @delegate = invocationList[index];
            if (@delegate != null)
            {
              try
              {
                ((LibraryNameChangedHandler) @delegate)(FormTemplateLibraryConverter.InterfaceToClass(CEventClass.AddRef((object) FormTemplateLibrary) as IFormTemplateLibrary), UniqueID, Name);
              }
              catch (Exception)
              {
              }
            }
            ++index;
          }
        }
        CEventClass.Release((object) FormTemplateLibrary);
        GC.KeepAlive((object) this);
      }
    }

    /// <summary>
    /// Each handler receives a freshly built library wrapper and the UniqueID the COM source
    /// supplied.
    /// </summary>
    public delegate void LibraryAddedHandler(FormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID);

    /// <summary>
    /// Also carries the Name string passed in by the COM callback.
    /// </summary>
    public delegate void LibraryNameChangedHandler(FormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID, string Name);

    public delegate void LibraryRemovedHandler(FormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID);
  }
}
