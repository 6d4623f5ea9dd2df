/*
 * Wraps one COM recognition language as a managed, disposable class. The constructor casts to
 * IRecognitionLanguage. Its getters read identifiers, names, grouping and flags straight from COM,
 * followed by GC.KeepAlive(this) so the object cannot be finalized mid-call. Enabled is the only
 * property with a setter, so it is the one member here that changes state on the COM side. Release
 * runs through Dispose or the finalizer, which both null pInterface.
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
public class RecognitionLanguage : RendaVanClass, IDisposable
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal IRecognitionLanguage pInterface;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal override object RendaVanInterface
  {
    [SecuritySafeCritical] get { return pInterface; }
  }
  [SecuritySafeCritical]
  internal RecognitionLanguage(object p)
  {
    strStack = null;
    // The cast throws InvalidCastException if the object does not implement IRecognitionLanguage,
    // and a null argument leaves the field null.
    pInterface = (IRecognitionLanguage)p;
    CDebugObjects.Debug(this);
  }
  [SecuritySafeCritical]
  private void ReleaseInterface()
  {
    try
    {
      IRecognitionLanguage pObject = pInterface;
      // Release errors are swallowed, and the field is cleared afterwards either way.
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
    // Only an object that was never disposed explicitly writes the strStack trace.
    if (strStack != null)
    {
      Debug.Write(strStack);
    }
    try
    {
      IRecognitionLanguage pObject = pInterface;
      if (pObject != null)
        Marshal.ReleaseComObject(pObject);
    }
    catch (Exception e)
    {
    }
    pInterface = null;
  }
  public LANGUAGES ID
  {
    [SecuritySafeCritical]
    get
    {
      // The language is returned as the LANGUAGES enum, the same type used by Character.Language
      // and by the language-changed event in RecognitionLanguages.
      LANGUAGES pValue = pInterface.ID;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public string Name
  {
    [SecuritySafeCritical]
    get
    {
      string pValue = pInterface.Name;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public string Name_639_1
  {
    [SecuritySafeCritical]
    get
    {
      // Each name variant is a separate COM property read, and none is derived from another here.
      string pValue = pInterface.Name_639_1;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public string Name_639_2B
  {
    [SecuritySafeCritical]
    get
    {
      string pValue = pInterface.Name_639_2B;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public string Name_639_3
  {
    [SecuritySafeCritical]
    get
    {
      string pValue = pInterface.Name_639_3;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public string Name_Win
  {
    [SecuritySafeCritical]
    get
    {
      string pValue = pInterface.Name_Win;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public RM_FLAGS UsableModule
  {
    [SecuritySafeCritical]
    get
    {
      RM_FLAGS pValue = pInterface.UsableModule;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public BASIC_LANGUAGE_CHARSET LanguageGroup
  {
    [SecuritySafeCritical]
    get
    {
      BASIC_LANGUAGE_CHARSET pValue = pInterface.LanguageGroup;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public CONTINENT Continent
  {
    [SecuritySafeCritical]
    get
    {
      CONTINENT pValue = pInterface.Continent;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public int WinLangID
  {
    [SecuritySafeCritical]
    get
    {
      int pValue = pInterface.WinLangID;
      System.GC.KeepAlive(this);
      return pValue;
    }
  }
  public bool Enabled
  {
    [SecuritySafeCritical]
    get
    {
      bool pValue = pInterface.Enabled;
      System.GC.KeepAlive(this);
      return pValue;
    }
    [SecuritySafeCritical]
    set
    {
      // The value is written straight to COM and no copy is cached, so a later get reads the COM
      // state again.
      pInterface.Enabled = value;
      System.GC.KeepAlive(this);
    }
  }
  [SecuritySafeCritical]
  public void GetEngine(out Engine Engine)
  {
    // The COM engine interface is converted through EngineWrapper, and the document below through
    // DocumentWrapper.
    Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void GetDocument(out Document Document)
  {
    Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
    System.GC.KeepAlive(this);
  }
  [HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose(bool disposing)
  {
    // The explicit path releases without tracing, while the finalizer path traces first.
    if (disposing)
      ReleaseInterface();
    else
      ReleaseInterfaceOnFinalize();
  }
  public void Dispose()
  {
    Dispose(true);
    // This prevents the finalizer from repeating a release that has already happened.
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }
  ~RecognitionLanguage()
  {
    Dispose(false);
  }
}
}
