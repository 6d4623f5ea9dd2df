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
  /// <para>The CtrlAi.UserZone object provides methods and properties for working with a Recognition Zone.</para>
  /// <para>You cannot create UserZone objects directly. In order to access UserZone you need to access it from a Zone.</para>
  /// <para>An OCRZone contains a UserZones collection which is a collection of UserZone object.</para>
  /// <para>You navigate the UserZones collection counting from the first item up to the Count property value. When the Count property value is reached no more items exist when counting.</para>
  /// <para>Each item in the UserZones collection is a UserZone object and you can use the properties or methods of the UserZone object to read the values of that Zone.</para>
  /// </summary>
  public class UserZone : RendaVanClass, IDisposable
  {
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IUserZone pInterface;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal override object RendaVanInterface
    {
      [SecuritySafeCritical] get { return pInterface; }
    }
    [SecuritySafeCritical]
    internal UserZone(object p)
    {
      strStack = null;
      // The cast fails with InvalidCastException when the object does not implement IUserZone.
      pInterface = (IUserZone)p;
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
        IUserZone p = pInterface;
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
      // A stack saved for this object is written out only on the finalization path, when Dispose
      // was never called.
      if (strStack != null)
        Debug.Write(strStack);
      try
      {
        IUserZone p = pInterface;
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
      // Every member ends with KeepAlive so the finalizer cannot release the interface during the
      // native call.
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
    /// <summary>
    /// Unlike OCRZone, the user zone geometry is writable here as well as through AddRect, SubRect,
    /// Shift and Scale.
    /// </summary>
    public IPRORECT BoundingRect
    {
      [SecuritySafeCritical]
      get
      {
        IPRORECT r = pInterface.BoundingRect;
        GC.KeepAlive(this);
        return r;
      }
      [SecuritySafeCritical]
      set
      {
        pInterface.BoundingRect = value;
        GC.KeepAlive(this);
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
      // Indexes count from 1 according to the summary, so valid values run from 1 to RectCount.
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
      // Valid indexes are presumably bounded by PointCount; the shown code does not check them and
      // leaves that to the engine.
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
      [SecuritySafeCritical]
      set
      {
        pInterface.Module = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      set
      {
        pInterface.ZoneFillingMethod = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      set
      {
        pInterface.Filter = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      set
      {
        pInterface.UserDictSection = value;
        GC.KeepAlive(this);
      }
    }
    public bool IgnoreCase
    {
      // Booleans are marshalled as one byte, both here and in each setter below.
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.IgnoreCase;
        GC.KeepAlive(this);
        return r;
      }
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.IgnoreCase = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.DisableUserDict = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.DisableVerticalDict = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.DisableSpellLangDict = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.DisableCorrection = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.DisableUserCheck = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.IgnoreWhiteSpace = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.CheckFullLines = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.IncludePunctuation = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.CorrectProperNames = value;
        GC.KeepAlive(this);
      }
    }
    /// <summary>This method returns the collection of table cells of this zone.</summary>
    /// <param name="TableCells">The table cells collection of this zone.</param>
    [SecuritySafeCritical]
    public void GetTableCells([Out] out TableCells TableCells)
    {
      // Each call wraps the engine's current collection into a new wrapper, so the caller should
      // dispose the result.
      TableCells = TableCellsConverter.InterfaceToClass(pInterface.TableCells);
      GC.KeepAlive(this);
    }
    [SecuritySafeCritical]
    public void AddRect([In] ref IPRORECT Rect)
    {
      // The rectangle is passed by reference, so the engine may change the caller's value.
      pInterface.AddRect(ref Rect);
      GC.KeepAlive(this);
    }
    [SecuritySafeCritical]
    public void SubRect([In] ref IPRORECT Rect)
    {
      pInterface.SubRect(ref Rect);
      GC.KeepAlive(this);
    }
    [SecuritySafeCritical]
    public void Shift([In] ref IPROPOINT Shift)
    {
      pInterface.Shift(ref Shift);
      GC.KeepAlive(this);
    }
    [SecuritySafeCritical]
    public void Scale([In] float Percent)
    {
      // The percent value goes to the engine without any range check in this wrapper.
      pInterface.Scale(Percent);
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
      [SecuritySafeCritical]
      set
      {
        pInterface.FormFieldName = value;
        GC.KeepAlive(this);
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
    /// <para>This method determines whether two UserZone objects refers to the same underlying component.</para>
    /// <para>Do not use == operator because it determines the object references (.NET only).</para>
    /// </summary>
    /// <param name="obj"> </param>
    /// <returns> </returns>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
      UserZone objZone = obj as UserZone;
      if (objZone == null)
        return false;
      // Equality compares engine IDs and not references, so two wrappers of the same zone are
      // equal; this reads UniqueID and throws once either side is disposed.
      return objZone.UniqueID == UniqueID;
    }
    [SecuritySafeCritical]
    public override int GetHashCode()
    {
      // The hash uses the same ID as Equals, so equal zones always hash alike.
      return UniqueID;
    }
    public bool Selected
    {
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool r = pInterface.Selected;
        GC.KeepAlive(this);
        return r;
      }
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.Selected = value;
        GC.KeepAlive(this);
      }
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
      [SecuritySafeCritical]
      set
      {
        pInterface.BarTypes = value;
        GC.KeepAlive(this);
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
      [SecuritySafeCritical]
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        pInterface.BarBinaryMode = value;
        GC.KeepAlive(this);
      }
    }
    /// <summary>For internal use only.</summary>
    /// <param name="disposing"></param>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // True means a caller invoked Dispose; false is the finalizer path.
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
    /// <para>Releases all resources used by this UserZone.</para>
    /// <para>Calling Dispose allows the resources used by the UserZone to be reallocated for other purposes.</para>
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
