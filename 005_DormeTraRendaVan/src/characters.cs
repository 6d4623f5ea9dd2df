/*
 * Wraps a COM collection of characters as a managed, disposable class. The constructor casts to
 * ICharacters, and Count and indexed access forward to it. GetItem and GetEnumerator convert COM
 * elements into managed Character objects through CharacterConverter or a CharacterEnumerator.
 * Release follows the same explicit-or-finalizer pattern as the single-character wrapper, with
 * GC.KeepAlive(this) after each COM call.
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
public class Characters : RendaVanClass, IDisposable
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ICharacters pInterface;
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal override object RendaVanInterface
  {
    [SecuritySafeCritical] get { return pInterface; }
  }
  [SecuritySafeCritical]
  internal Characters(object p)
  {
    strStack = null;
    // The cast throws InvalidCastException if the object does not implement ICharacters.
    pInterface = (ICharacters)p;
    CDebugObjects.Debug(this);
  }
  [SecuritySafeCritical]
  private void ReleaseInterface()
  {
    // Release errors are swallowed so Dispose cannot throw.
    try
    {
      ICharacters pObject = pInterface;
      if (pObject != null)
        Marshal.ReleaseComObject(pObject);
    }
    catch (Exception e)
    {
    }
    // Nulling the field makes a repeated Dispose a no-op, since the null check then skips the
    // release.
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
      ICharacters pObject = pInterface;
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
    // The COM enumerator is wrapped rather than returned, so foreach over this collection yields
    // what CharacterEnumerator produces instead of raw interfaces.
    CharacterEnumerator pEnum = new CharacterEnumerator(pInterface.GetEnumerator());
    System.GC.KeepAlive(this);
    return pEnum;
  }
  [SecuritySafeCritical]
  public void GetItem(int Index, out Character Character)
  {
    // Index reaches the COM indexer unchanged, with no range check here, so an out-of-range value
    // fails or not as the COM indexer decides.
    Character = CharacterConverter.InterfaceToClass(pInterface[Index]);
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
  public int OCRZoneIndex
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.OCRZoneIndex;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int CellNumber
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.CellNumber;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  [HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose(bool disposing)
  {
    // Only the explicit path skips the strStack trace; both paths end by releasing the interface.
    if (disposing)
      ReleaseInterface();
    else
      ReleaseInterfaceOnFinalize();
  }
  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }
  ~Characters()
  {
    Dispose(false);
  }
}
}
