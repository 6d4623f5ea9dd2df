#define DEBUG
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Diagnostics;
using System.ComponentModel;

namespace DormeTra.RendaVan
{
  /// <summary>
  /// <para>The CtrlAi.TableCell object provides methods and properties for working with a Table Cell.</para>
  /// <para>You cannot create TableCell objects directly. In order to access TableCells you need to access it from a Zone.</para>
  /// <para>An OCRZone contains a TableCells collection which is a collection of TableCell object.</para>
  /// <para>You navigate the TableCells collection counting from the first item up to the Count property value. When the Count property value is reached no more items exist when counting.</para>
  /// <para>Each item in the TableCells collection is a TableCell object and you can use the properties or methods of the TableCell object to read the values of that Zone.</para>
  /// <para>TableCell shows regions that may have table lines that make a grid.</para>
  /// </summary>
  public class TableCell : RendaVanClass, IDisposable
  {
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ITableCell pInterface;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal override object RendaVanInterface
    {
      [SecuritySafeCritical] get { return pInterface; }
    }
    [SecuritySafeCritical]
    internal TableCell(object p)
    {
      strStack = null;
      // The cast fails with InvalidCastException when the object does not implement ITableCell, so
      // a TableCell never holds an interface of the wrong kind.
      pInterface = (ITableCell)p;
      CDebugObjects.Debug(this);
    }
    /// <summary>For internal use only.</summary>
    [SecuritySafeCritical]
    private void ReleaseComInterface()
    {
      // Errors from the release are swallowed so that Dispose never throws, and the field is
      // cleared even if releasing failed.
      try
      {
        ITableCell p = pInterface;
        if (p != null)
          Marshal.ReleaseComObject(p);
      }
      catch (Exception) { }
      // Clearing the field makes a second Dispose a no-op, but any later member call then fails on
      // the null interface.
      pInterface = null;
    }
    /// <summary>For internal use only.</summary>
    [SecuritySafeCritical]
    private void ReleaseComInterfaceOnFinalize()
    {
      // A stack saved for this object is written out when it reaches finalization instead of being
      // disposed.
      if (strStack != null)
        Debug.Write(strStack);
      try
      {
        ITableCell p = pInterface;
        if (p != null)
          Marshal.ReleaseComObject(p);
      }
      catch (Exception) { }
      pInterface = null;
    }
    /// <summary>This property returns the parent Engine object which owns the OCR instance for this object.</summary>
    /// <param name="Engine">[C#\VB.NET] Engine.\r\n[C++] **Reference to the parent OCR Engine object.</param>
    [SecuritySafeCritical]
    public void GetEngine([Out] out Engine Engine/*[out] Reference to the parent OCR Engine object.*/)
    {
      Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
      // Keeps this wrapper reachable until the native call returns, so the finalizer cannot
      // release the interface while the call is still running.
      GC.KeepAlive(this);
    }
    /// <summary>This property returns a reference to the Document object which owns this object.</summary>
    /// <param name="Document"></param>
    [SecuritySafeCritical]
    public void GetDocument([Out] out Document Document)
    {
      Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
      GC.KeepAlive(this);
    }
    /// <summary>This methods returns the bounding rectangle of the region.</summary>
    /// <param name="Mapping">[C#\VB.NET] [optional] CELLMAPPING.OCR_CELLMAP_BESTFIT\r\n[C++] [in] [optional] CELLMAPPING.OCR_CELLMAP_BESTFIT</param>
    /// <returns> </returns>
    [SecuritySafeCritical]
    public IPRORECT Rect([In] CELLMAPPING Mapping/*[in] [optional] CELLMAPPING.OCR_CELLMAP_BESTFIT*/)
    {
      IPRORECT obj = pInterface.Rect(Mapping);
      GC.KeepAlive(this);
      return obj;
    }
    public ZONETYPE Type
    {
      [SecuritySafeCritical]
      get
      {
        ZONETYPE r = pInterface.Type;
        GC.KeepAlive(this);
        return r;
      }
      [SecuritySafeCritical]
      set
      {
        pInterface.Type = value;
        GC.KeepAlive(this);
      }
    }
    /// <summary>For internal use only.</summary>
    /// <param name="disposing"></param>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // True means a caller invoked Dispose; false is the finalization path, which also writes any
      // saved stack before releasing.
      if (disposing)
        ReleaseComInterface();
      else
      {
        try
        {
          ReleaseComInterfaceOnFinalize();
        }
        finally
        {
        }
      }
    }
    /// <summary>
    /// <para>Releases all resources used by this TableCell.</para>
    /// <para>Calling Dispose allows the resources used by the TableCell to be reallocated for other purposes.</para>
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // The interface is already released, so the finalizer is suppressed to avoid a second
      // release pass.
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }
}
