/*
 * Wraps one COM document-classifier document held in pInterface. Each property, setter and method
 * forwards to that object, and any returned interface is turned into a wrapper class through the
 * matching InterfaceToClass helper. Every forwarding member ends with GC.KeepAlive(this), so the
 * wrapper stays reachable until the COM call has returned. Identity comes from the COM UniqueID,
 * which drives both Equals and GetHashCode. Dispose releases the COM reference once; after that
 * pInterface is null, and any forwarding member throws NullReferenceException.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.ComponentModel;

namespace DormeTra.RendaVan
{
  public class DocumentClassifierDocument : RendaVanClass, IDisposable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IDocumentClassifierDocument pInterface;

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
    internal DocumentClassifierDocument(object p)
    {
      this.strStack = (string) null;
      // For a non-null p that does not expose IDocumentClassifierDocument, this cast throws
      // InvalidCastException, so no wrapper is built around an unrelated COM object.
      this.pInterface = (IDocumentClassifierDocument) p;
      CDebugObjects.Debug(this);
    }

    /// <summary>
    /// Any exception from ReleaseComObject is swallowed, so the field is cleared even when release
    /// fails. A second call finds null and does nothing.
    /// </summary>
    [SecuritySafeCritical]
    private void ReleaseInterface()
    {
      try
      {
        IDocumentClassifierDocument pInterface = this.pInterface;
        if (pInterface != null)
          Marshal.ReleaseComObject((object) pInterface);
      }
      catch (Exception)
      {
      }
      this.pInterface = (IDocumentClassifierDocument) null;
    }

    /// <summary>
    /// Performs the same release as ReleaseInterface, first writing strStack to debug output when
    /// it is non-null. The constructor sets it to null, so nothing is written unless it is assigned
    /// later.
    /// </summary>
    [SecuritySafeCritical]
    private void ReleaseInterfaceOnFinalize()
    {
      if (this.strStack != null)
        Debug.Write(this.strStack);
      try
      {
        IDocumentClassifierDocument pInterface = this.pInterface;
        if (pInterface != null)
          Marshal.ReleaseComObject((object) pInterface);
      }
      catch (Exception)
      {
      }
      this.pInterface = (IDocumentClassifierDocument) null;
    }

    [SecuritySafeCritical]
    public void GetEngine(out Engine Engine)
    {
      Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
      // KeepAlive after the call stops the wrapper from becoming collectable, and its COM
      // reference from being released, while the COM property read is still running.
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public void GetProject(out DocumentClassifierProject Project)
    {
      Project = DocumentClassifierProjectWrapper.InterfaceToClass(this.pInterface.Project);
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public void GetClass(out DocumentClassifierClass Class)
    {
      Class = DocumentClassifierClassMapper.InterfaceToClass(this.pInterface.Class);
      GC.KeepAlive((object) this);
    }

    public IntPtr UniqueID
    {
      [SecuritySafeCritical] get
      {
        IntPtr uniqueId = this.pInterface.UniqueID;
        GC.KeepAlive((object) this);
        return uniqueId;
      }
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
      DocumentClassifierDocument classifierDocument = obj as DocumentClassifierDocument;
      if (classifierDocument == null)
        return false;
      // Two wrappers are equal when their COM objects report the same UniqueID, so separate
      // wrappers around one document compare equal. A null or non-document obj returns false
      // before any COM call.
      int num = classifierDocument.UniqueID == this.UniqueID ? 1 : 0;
      GC.KeepAlive((object) this);
      return num != 0;
    }

    [SecuritySafeCritical]
    public override int GetHashCode()
    {
      // The unchecked cast keeps only the low 32 bits of the ID, so 0x1_0000_0005 hashes to 5.
      // Distinct IDs can therefore share a hash, while Equals still tells them apart.
      int num = unchecked((int) this.UniqueID.ToInt64());
      GC.KeepAlive((object) this);
      return num;
    }

    public bool Hidden
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        int num = this.pInterface.Hidden ? 1 : 0;
        GC.KeepAlive((object) this);
        return num != 0;
      }
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this.pInterface.Hidden = value;
        GC.KeepAlive((object) this);
      }
    }

    public DCATTRIBUTE[] Attributes
    {
      [SecuritySafeCritical] get
      {
        DCATTRIBUTE[] attributes = this.pInterface.Attributes;
        GC.KeepAlive((object) this);
        return attributes;
      }
    }

    public bool Editable
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        int num = this.pInterface.Editable ? 1 : 0;
        GC.KeepAlive((object) this);
        return num != 0;
      }
    }

    public string[] Warnings
    {
      [SecuritySafeCritical] get
      {
        string[] warnings = this.pInterface.Warnings;
        GC.KeepAlive((object) this);
        return warnings;
      }
    }

    [SecuritySafeCritical]
    public void GetImage(out Image Image)
    {
      Image = ImageConverter.InterfaceToClass(this.pInterface.Image);
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public string GetAttribute([In] string Key)
    {
      string attribute = this.pInterface.GetAttribute(Key);
      GC.KeepAlive((object) this);
      return attribute;
    }

    [SecuritySafeCritical]
    public void SetAttribute([In] string Key, [In] string Value)
    {
      this.pInterface.SetAttribute(Key, Value);
      GC.KeepAlive((object) this);
    }

    [SecuritySafeCritical]
    public int GetOriginalPath(out string Path)
    {
      // The COM call's int result is returned unchanged, and the path arrives through the out
      // parameter.
      int originalPath = this.pInterface.GetOriginalPath(out Path);
      GC.KeepAlive((object) this);
      return originalPath;
    }

    [SecuritySafeCritical]
    public void SetClass([In] DocumentClassifierClass Class)
    {
      // The wrapper is converted back to its COM interface before the call, the reverse of the
      // conversion GetClass performs.
      this.pInterface.SetClass(ComObjectConverter.ClassToInterface(Class));
      GC.KeepAlive((object) this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        this.ReleaseInterface();
      }
      else
      {
        this.ReleaseInterfaceOnFinalize();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      // Finalization is suppressed only after the release has run, so the finalization path is
      // never taken for a disposed wrapper.
      GC.SuppressFinalize((object) this);
      GC.KeepAlive((object) this);
    }
  }
}
