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
  /// <para>The CtrlAi.OCRZone object provides methods and properties for working with a Recognition Zone.</para>
  /// <para>You cannot create OCRZone objects directly. In order to access OCRZone you need to access it from a Zone.</para>
  /// <para>An OCRZone contains an OCRZones collection which is a collection of OCRZone object.</para>
  /// <para>You navigate the OCRZones collection counting from the first item up to the Count property value. When the Count property value is reached no more items exist when counting.</para>
  /// <para>Each item in the OCRZones collection is a OCRZone object and you can use the properties or methods of the OCRZone object to read the values of that Zone.</para>
  /// </summary>
  public class OCRZone : RendaVanClass, IDisposable
  {
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IOCRZone pInterface;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal override object RendaVanInterface
    {
      [SecuritySafeCritical] get { return pInterface; }
    }
    [SecuritySafeCritical]
    internal OCRZone(object p)
    {
      strStack = null;
      // The cast fails with InvalidCastException when the object does not implement IOCRZone.
      pInterface = (IOCRZone)p;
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
        IOCRZone p = pInterface;
        if (p != null)
          Marshal.ReleaseComObject(p);
      }
      catch (Exception) { }
      // After this, members that use the interface fail on null, while a repeated Dispose does
      // nothing.
      pInterface = null;
    }
    /// <summary>For internal use only.</summary>
    [SecuritySafeCritical]
    private void ReleaseComInterfaceOnFinalize()
    {
      // A stack saved for this object is written out only when the zone is finalized without being
      // disposed.
      if (strStack != null)
        Debug.Write(strStack);
      try
      {
        IOCRZone p = pInterface;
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
      // Keeps the wrapper alive across the native call so the finalizer cannot release the
      // interface while the call runs.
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
    /// <summary>
    /// Every OCRZone property is read-only, unlike the matching UserZone properties.
    /// </summary>
    public ZONETYPE Type
    {
      [SecuritySafeCritical]
      get
      {
        ZONETYPE r = pInterface.Type;
        GC.KeepAlive(this);
        return r;
      }
    }
    public IPRORECT BoundingRect
    {
      [SecuritySafeCritical]
      get
      {
        IPRORECT r = pInterface.BoundingRect;
        GC.KeepAlive(this);
        return r;
      }
    }
    public int RectCount
    {
      [SecuritySafeCritical]
      get
      {
        int r = pInterface.RectCount;
        GC.KeepAlive(this);
        return r;
      }
    }
    public int PointCount
    {
      [SecuritySafeCritical]
      get
      {
        int r = pInterface.PointCount;
        GC.KeepAlive(this);
        return r;
      }
    }
    /// <summary>
    /// <para>This method returns a Rectangle within the Recognition Zone rectangle by its index (starting from 1).</para>
    /// <para>The Recognition Zone consists from a set of rectangles and all together comprise the search zone.</para>
    /// <para>For ISIS Zones this method returns special rectangles for Table Cell and Form field. See the description of the ISIS Zones.</para>
    /// </summary>
    /// <param name="Index">Index of the rectangle to be returned.</param>
    /// <returns> </returns>
    [SecuritySafeCritical]
    public IPRORECT Rect([In] int Index)
    {
      // Indexes count from 1 according to the summary, up to RectCount.
      IPRORECT obj = pInterface.Rect(Index);
      GC.KeepAlive(this);
      return obj;
    }
    /// <summary>
    /// <para>This method returns a point of the recognition zone by its index.</para>
    /// </summary>
    /// <param name="Index">Index of the point to be returned.</param>
    /// <returns> </returns>
    [SecuritySafeCritical]
    public IPROPOINT Point([In] int Index)
    {
      IPROPOINT obj = pInterface.Point(Index);
      GC.KeepAlive(this);
      return obj;
    }
    public RECOGNITIONMODULE Module
    {
      [SecuritySafeCritical]
      get
      {
        RECOGNITIONMODULE r = pInterface.Module;
        GC.KeepAlive(this);
        return r;
      }
    }
    public FILLINGMETHOD ZoneFillingMethod
    {
      [SecuritySafeCritical]
      get
      {
        FILLINGMETHOD r = pInterface.ZoneFillingMethod;
        GC.KeepAlive(this);
        return r;
      }
    }
    public CHR_FILTER Filter
    {
      [SecuritySafeCritical]
      get
      {
        CHR_FILTER r = pInterface.Filter;
        GC.KeepAlive(this);
        return r;
      }
    }
    public string UserDictSection
    {
      [SecuritySafeCritical]
      get
      {
        string r = pInterface.UserDictSection;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool IgnoreCase
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.IgnoreCase;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool DisableUserDict
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.DisableUserDict;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool DisableVerticalDict
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.DisableVerticalDict;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool DisableSpellLangDict
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.DisableSpellLangDict;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool DisableCorrection
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.DisableCorrection;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool DisableUserCheck
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.DisableUserCheck;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool IgnoreWhiteSpace
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.IgnoreWhiteSpace;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool CheckFullLines
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.CheckFullLines;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool IncludePunctuation
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.IncludePunctuation;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool CorrectProperNames
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.CorrectProperNames;
        GC.KeepAlive(this);
        return r;
      }
    }
    /// <summary>This method returns the collection of table cells of this zone.</summary>
    /// <param name="TableCells">The table cells collection of this zone.</param>
    [SecuritySafeCritical]
    public void GetTableCells([Out] out TableCells TableCells)
    {
      // Each call creates a new wrapper around the collection, which the caller should dispose.
      TableCells = TableCellsConverter.InterfaceToClass(pInterface.TableCells);
      GC.KeepAlive(this);
    }
    public string FormFieldName
    {
      [SecuritySafeCritical]
      get
      {
        string r = pInterface.FormFieldName;
        GC.KeepAlive(this);
        return r;
      }
    }
    public int UniqueID
    {
      [SecuritySafeCritical]
      get
      {
        int r = pInterface.UniqueID;
        GC.KeepAlive(this);
        return r;
      }
    }
    /// <summary>
    /// <para>This method determines whether two OCRZone objects refers to the same underlying component.</para>
    /// <para>Do not use == operator because it determines the object references (.NET only).</para>
    /// </summary>
    /// <param name="obj"> </param>
    /// <returns> </returns>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
      OCRZone objZone = obj as OCRZone;
      if (objZone == null)
        return false;
      // Equality compares engine IDs, so distinct wrappers of one zone are equal; calling this on
      // a disposed zone throws.
      return objZone.UniqueID == UniqueID;
    }
    [SecuritySafeCritical]
    public override int GetHashCode()
    {
      // The hash matches Equals by using the same UniqueID.
      return UniqueID;
    }
    public BAR_TYPE[] BarTypes
    {
      [SecuritySafeCritical]
      get
      {
        BAR_TYPE[] r = pInterface.BarTypes;
        GC.KeepAlive(this);
        return r;
      }
    }
    public bool BarBinaryMode
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.BarBinaryMode;
        GC.KeepAlive(this);
        return r;
      }
    }
    /// <summary>For internal use only.</summary>
    /// <param name="disposing"></param>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // True means a caller invoked Dispose; false is the finalizer path, which also writes any
      // saved stack.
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
    /// <para>Releases all resources used by this OCRZone.</para>
    /// <para>Calling Dispose allows the resources used by the OCRZone to be reallocated for other purposes.</para>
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
