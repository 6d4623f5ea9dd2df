/*
 * Wraps one COM character object as a managed, disposable class. The constructor casts the given
 * object to ICharacter and registers the wrapper with CDebugObjects. Each property getter and
 * method then forwards straight to that interface, and Dispose or the finalizer releases the COM
 * reference. Every forwarding member reads through pInterface first and calls GC.KeepAlive(this)
 * afterwards, so the wrapper cannot be finalized, and its interface released, while a COM call on
 * it is still running. After either release path pInterface is null, so any later member call
 * throws NullReferenceException.
 */
#define DEBUG
using System;
using System.Security;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace DormeTra.RendaVan
{
[EditorBrowsable(EditorBrowsableState.Never)]
public class Character : RendaVanClass, IDisposable
{
  /// <summary>
  /// This field holds the only reference to the COM object. The cast in the constructor throws
  /// InvalidCastException if the passed object does not implement ICharacter, and a null argument
  /// leaves the field null.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ICharacter pInterface;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal override object RendaVanInterface
  {
    [SecuritySafeCritical] get { return pInterface; }
  }
  [SecuritySafeCritical]
  internal Character(object p)
  {
    // strStack is cleared here. The finalizer path writes it to debug output only when it is
    // non-null.
    strStack = null;
    pInterface = (ICharacter)p;
    CDebugObjects.Debug(this);
  }
  [SecuritySafeCritical]
  private void ReleaseInterface()
  {
    // Any exception from ReleaseComObject is swallowed, so disposal never throws. The field is
    // nulled afterwards either way, so a second Dispose finds null and skips the release.
    try
    {
      ICharacter pObject = pInterface;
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
    // Only the finalizer path writes strStack, which lets a wrapper that was never disposed
    // explicitly leave a trace in debug output.
    if (strStack != null)
    {
      Debug.Write(strStack);
    }
    try
    {
      ICharacter pObject = pInterface;
      if (pObject != null)
        Marshal.ReleaseComObject(pObject);
    }
    catch (Exception e)
    {
    }
    pInterface = null;
  }
  public int left
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.left;
      // This keeps the wrapper reachable until the COM read has returned. Without it the GC could
      // finalize this object during the call and release the interface under it.
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int top
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.top;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int Width
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Width;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int Height
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Height;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int Base
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Base;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int Code
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Code;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int Confidence
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Confidence;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public bool CertainWord
  {
    [SecuritySafeCritical]
    get
    {
      bool pValue = pInterface.CertainWord;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int FontSize
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.FontSize;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int Font
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Font;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int Data
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Data;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public LANGUAGES Language
  {
    [SecuritySafeCritical]
    get
    {
      LANGUAGES pValue = pInterface.Language;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int Language2
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.Language2;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public uint ForeColor
  {
    [SecuritySafeCritical]
    get
    {
      uint pValue = pInterface.ForeColor;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public uint BackColor
  {
    [SecuritySafeCritical]
    get
    {
      uint pValue = pInterface.BackColor;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  [SecuritySafeCritical]
  public void GetEngine(out Engine pValue)
  {
    // The raw engine interface from COM is converted to the managed Engine class by EngineWrapper
    // before it is handed out, and the document below goes through DocumentWrapper the same way.
    pValue = EngineWrapper.InterfaceToClass(pInterface.Engine);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void GetDocument(out Document pValue)
  {
    pValue = DocumentWrapper.InterfaceToClass(pInterface.Document);
    System.GC.KeepAlive(this);
  }
  public short[] Guesses
  {
    [SecuritySafeCritical]
    get
    {
      short[] pValue = pInterface.Guesses;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public string[] Suggestions
  {
    [SecuritySafeCritical]
    get
    {
      string[] pValue = pInterface.Suggestions;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  [SecuritySafeCritical]
  public void GetSpaceInfo(out int Count, out int Type)
  {
    // Both out values come straight from the COM method, with nothing checked or adjusted here.
    pInterface.GetSpaceInfo(out Count, out Type);
    System.GC.KeepAlive(this);
  }
  [HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose(bool disposing)
  {
    // disposing is true only when called from the public Dispose. False comes from the finalizer,
    // which adds the strStack trace before releasing.
    if (disposing)
      ReleaseInterface();
    else
      ReleaseInterfaceOnFinalize();
  }
  public void Dispose()
  {
    Dispose(true);
    // Suppressing finalization after an explicit release stops the finalizer from running the
    // release path a second time.
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }
  ~Character()
  {
    Dispose(false);
  }
}
}
