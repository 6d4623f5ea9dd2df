/*
 * Wraps the COM collection of recognition languages and bridges its language-changed notifications
 * to a .NET event. Collection access, bulk enable and disable, and the character queries all
 * forward to IRecognitionLanguages. Subscribing to OnLanguageChanged calls Advise, which connects
 * the nested sink to the COM connection point on the first subscription and only counts later
 * ones. Unadvise disconnects once the count is at one. The COM source calls FireLanguageChanged on
 * the sink, which runs every handler stored in the parent. Dispose disconnects before releasing
 * the interface.
 */
#define DEBUG
using System;
using System.Security;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices.CustomMarshalers;

namespace DormeTra.RendaVan
{
[EditorBrowsable(EditorBrowsableState.Never)]
public class RecognitionLanguages : RendaVanClass, IDisposable
{
  /// <summary>
  /// This is the cookie returned by IConnectionPoint.Advise, and zero means no sink is connected.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int iCookieIRecognitionLanguagesEvents = 0;
  /// <summary>
  /// This counts the subscriptions sharing that one connection.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int iCookieIRecognitionLanguagesEventsRefCount = 0;
  /// <summary>
  /// The sink is created once in the constructor and passed on every Advise, so all subscriptions
  /// share this one object.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal IRecognitionLanguagesEventsClass pIRecognitionLanguagesEventsClass;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal IRecognitionLanguages pInterface;
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal LanguageChangedHandler pLanguageChangedHandler;
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal override object RendaVanInterface
  {
    [SecuritySafeCritical] get { return pInterface; }
  }
  [SecuritySafeCritical]
  internal RecognitionLanguages(object p)
  {
    strStack = null;
    pInterface = (IRecognitionLanguages)p;
    CDebugObjects.Debug(this);
    iCookieIRecognitionLanguagesEvents = 0;
    iCookieIRecognitionLanguagesEventsRefCount = 0;
    pLanguageChangedHandler = null;
    // The sink exists from construction, but it is connected only when the first handler is added.
    pIRecognitionLanguagesEventsClass = new RecognitionLanguages.IRecognitionLanguagesEventsClass(this);
  }
  [SecuritySafeCritical]
  private void ReleaseInterface()
  {
    try
    {
      IRecognitionLanguages pObject = pInterface;
      if (pObject != null)
        Marshal.ReleaseComObject(pObject);
    }
    catch (Exception e)
    {
    }
    pInterface = null;
  }
  [SecuritySafeCritical]
  private void ReleaseInterfaceOnFinalize()
  {
    if (strStack != null)
    {
      Debug.Write(strStack);
    }
    try
    {
      IRecognitionLanguages pObject = pInterface;
      if (pObject != null)
        Marshal.ReleaseComObject(pObject);
    }
    catch (Exception e)
    {
    }
    pInterface = null;
  }
  [SecuritySafeCritical]
  public IEnumerator GetEnumerator()
  {
    RecognitionLanguageEnumerator pEnum = new RecognitionLanguageEnumerator(pInterface.GetEnumerator());
    System.GC.KeepAlive(this);
    return pEnum;
  }
  [SecuritySafeCritical]
  public void GetItem(int Index, out RecognitionLanguage Language)
  {
    Language = RecognitionLanguageConverter.InterfaceToClass(pInterface[Index]);
    System.GC.KeepAlive(this);
  }
  public int Count
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Count;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  [SecuritySafeCritical]
  public void GetEngine(out Engine Engine)
  {
    Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void GetDocument(out Document Document)
  {
    Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void DisableAll()
  {
    pInterface.DisableAll();
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void EnableAll()
  {
    pInterface.EnableAll();
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public bool[] SupportedCharacters([In] ushort[] Characters)
  {
    bool[] pp = pInterface.SupportedCharacters(Characters);
    System.GC.KeepAlive(this);
    return pp;
  }
  [SecuritySafeCritical]
  public bool[] EnabledCharacters([In] ushort[] Characters)
  {
    bool[] pp = pInterface.EnabledCharacters(Characters);
    System.GC.KeepAlive(this);
    return pp;
  }
  public event LanguageChangedHandler OnLanguageChanged
  {
    [SecuritySafeCritical]
    add
    {
      pLanguageChangedHandler += value;
      // Every add counts as one subscription, even though only the first one opens the connection.
      Advise(typeof(IRecognitionLanguagesEvents), ref iCookieIRecognitionLanguagesEvents, ref iCookieIRecognitionLanguagesEventsRefCount, pIRecognitionLanguagesEventsClass);
    }
    [SecuritySafeCritical]
    remove
    {
      LanguageChangedHandler previous = pLanguageChangedHandler;
      pLanguageChangedHandler -= value;
      // Decrements the count only when the handler was actually removed, which keeps the count in
      // step with the handler list.
      if (!object.ReferenceEquals(previous, pLanguageChangedHandler))
        Unadvise(typeof(IRecognitionLanguagesEvents), ref iCookieIRecognitionLanguagesEvents, ref iCookieIRecognitionLanguagesEventsRefCount);
    }
  }
  [SecuritySafeCritical]
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
  {
    // Locking serializes Advise and Unadvise on the same wrapper, so two threads cannot both see a
    // zero cookie and connect twice.
    lock (this)
    {
      if (iCookie == 0)
      {
        IConnectionPoint pConnectionPoint = null;
        // The cast throws InvalidCastException if the COM object does not expose connection
        // points.
        IConnectionPointContainer pContainer = (IConnectionPointContainer)pInterface;
        Guid guid = type.GUID;
        pContainer.FindConnectionPoint(ref guid, out pConnectionPoint);
        pConnectionPoint.Advise(pEvents, out iCookie);
        // The connection point is needed only for this call, so it is released at once. The cookie
        // alone is used to find and disconnect it later.
        if (Marshal.IsComObject(pConnectionPoint)) Marshal.ReleaseComObject(pConnectionPoint);
        // If Advise leaves the cookie at zero the count is not raised, so the next subscriber
        // tries to connect again.
        if (iCookie != 0)
          iRefCount++;
      }
      else
      {
        iRefCount++;
      }
    }
  }
  [EditorBrowsable(EditorBrowsableState.Never)]
  [SecuritySafeCritical]
  internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
  {
    lock (this)
    {
      // Example: adding two handlers sets the cookie and a count of 2. Removing one only lowers
      // the count to 1. Removing the second finds a count of 1, disconnects, zeroes the cookie and
      // leaves a count of 0.
      if (iCookie != 0 && iRefCount == 1)
      {
        IConnectionPoint pConnectionPoint = null;
        IConnectionPointContainer pContainer = (IConnectionPointContainer)pInterface;
        Guid guid = type.GUID;
        pContainer.FindConnectionPoint(ref guid, out pConnectionPoint);
        pConnectionPoint.Unadvise(iCookie);
        if (Marshal.IsComObject(pConnectionPoint)) Marshal.ReleaseComObject(pConnectionPoint);
        iCookie = 0;
      }
      iRefCount--;
    }
  }
  [HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose(bool disposing)
  {
    if (disposing)
    {
      if (iCookieIRecognitionLanguagesEvents != 0)
      {
        try
        {
          // Forcing the count to 1 makes Unadvise disconnect however many handlers are still
          // attached, and leaves the count at 0.
          iCookieIRecognitionLanguagesEventsRefCount = 1;
          Unadvise(typeof(IRecognitionLanguagesEvents), ref iCookieIRecognitionLanguagesEvents, ref iCookieIRecognitionLanguagesEventsRefCount);
        }
        catch (Exception)
        {
          // If disconnecting throws, the cookie is still cleared so the connection is no longer
          // treated as open, and the interface is released below regardless.
          iCookieIRecognitionLanguagesEvents = 0;
        }
      }
      ReleaseInterface();
    }
    else
      ReleaseInterfaceOnFinalize();
  }
  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }
  ~RecognitionLanguages()
  {
    Dispose(false);
  }
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal class IRecognitionLanguagesEventsClass : CEventClass, IRecognitionLanguagesEvents
  {
    public RecognitionLanguages pParent;
    [SecuritySafeCritical]
    public IRecognitionLanguagesEventsClass(RecognitionLanguages pparent)
    {
      pParent = pparent;
    }
    [SecuritySafeCritical]
    public virtual void FireLanguageChanged(LANGUAGES Language, [MarshalAs(UnmanagedType.U1)] bool Enabled)
    {
      // Handlers are read from the parent at call time, so subscriptions added after the
      // connection was opened are seen without reconnecting.
      if (pParent.pLanguageChangedHandler != null)
      {
        // Each handler runs in its own try block, so one throwing handler neither stops the rest
        // nor passes an exception back to the COM caller.
        foreach (Delegate del in pParent.pLanguageChangedHandler.GetInvocationList())
        {
          if (del != null)
          {
            try
            {
              ((RecognitionLanguages.LanguageChangedHandler)del)(Language, Enabled);
            }
            catch (Exception exc)
            {
            }
          }
        }
      }
      System.GC.KeepAlive(this);
    }
  }
  /// <summary>
  /// The bool is marshalled as a single byte to match the sink's FireLanguageChanged signature.
  /// </summary>
  public delegate void LanguageChangedHandler(LANGUAGES Language, [MarshalAs(UnmanagedType.U1)] bool Enabled);
}
}
