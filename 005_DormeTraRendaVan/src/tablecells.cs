/*
 * Wraps a COM table-cell collection as a managed, disposable class. Besides Count, indexed access
 * through TableCellConverter and enumeration through TableCellEnumerator, it forwards grid
 * commands. These set a grid, read and set column widths and row heights, merge and split rows and
 * columns, and read or set table and cell border styles. Every call goes straight to ITableCells
 * with no checks here, followed by GC.KeepAlive(this). Release follows the explicit-or-finalizer
 * pattern used by the other wrappers.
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
public class TableCells : RendaVanClass, IDisposable
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ITableCells pInterface;
  [EditorBrowsable(EditorBrowsableState.Never)]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal override object RendaVanInterface
  {
    [SecuritySafeCritical] get { return pInterface; }
  }
  [SecuritySafeCritical]
  internal TableCells(object p)
  {
    strStack = null;
    // The cast throws InvalidCastException if the object does not implement ITableCells.
    pInterface = (ITableCells)p;
    CDebugObjects.Debug(this);
  }
  [SecuritySafeCritical]
  private void ReleaseInterface()
  {
    try
    {
      ITableCells pObject = pInterface;
      if (pObject != null)
        Marshal.ReleaseComObject(pObject);
    }
    catch (Exception e)
    {
    }
    // Clearing the field makes a second Dispose skip the release.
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
      ITableCells pObject = pInterface;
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
    // foreach over this collection yields what TableCellEnumerator produces from the COM
    // enumerator, not raw interfaces.
    TableCellEnumerator pEnum = new TableCellEnumerator(pInterface.GetEnumerator());
    System.GC.KeepAlive(this);
    return pEnum;
  }
  [SecuritySafeCritical]
  public void GetItem(int Index, out TableCell TableCell)
  {
    // Index is not range-checked here; the COM indexer decides what an invalid value does.
    TableCell = TableCellConverter.InterfaceToClass(pInterface[Index]);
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
  public void LocateCells()
  {
    // LocateCells takes no arguments and returns nothing, so any change it makes shows only when
    // counts, sizes or cells are read again from COM.
    pInterface.LocateCells();
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void SetGrid([In] int Columns, [In] int Rows)
  {
    // Columns is the first argument and Rows the second, and both are passed on in that order
    // without validation.
    pInterface.SetGrid(Columns, Rows);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public int GetColumnWidth([In] int Column)
  {
    // Column is not tested against ColumnCount here, and the width comes back exactly as COM
    // returns it.
    int pWidth = pInterface.GetColumnWidth(Column);
    System.GC.KeepAlive(this);
    return pWidth;
  }
  [SecuritySafeCritical]
  public void SetColumnWidth([In] int Column, [In] int Width)
  {
    pInterface.SetColumnWidth(Column, Width);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public int GetRowHeight([In] int Row)
  {
    int pHeight = pInterface.GetRowHeight(Row);
    System.GC.KeepAlive(this);
    return pHeight;
  }
  [SecuritySafeCritical]
  public void SetRowHeight([In] int Row, [In] int Height)
  {
    pInterface.SetRowHeight(Row, Height);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void MergeColumns([In] int Start, [In] int End, [Optional][In][DefaultParameterValue(-1)] int Row)
  {
    // When Row is omitted, C# callers pass -1 through DefaultParameterValue, and that value
    // reaches COM unchanged.
    pInterface.MergeColumns(Start, End, Row);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void MergeRows([In] int Start, [In] int End, [Optional][In][DefaultParameterValue(-1)] int Column)
  {
    pInterface.MergeRows(Start, End, Column);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void SplitColumn([In] int Column, [Optional][In][DefaultParameterValue(-1)] int Position, [Optional][In][DefaultParameterValue(-1)] int Row)
  {
    // Position and Row both default to -1 when omitted, and they are forwarded as is, as in
    // SplitRow below.
    pInterface.SplitColumn(Column, Position, Row);
    System.GC.KeepAlive(this);
  }
  [SecuritySafeCritical]
  public void SplitRow([In] int Row, [Optional][In][DefaultParameterValue(-1)] int Position, [Optional][In][DefaultParameterValue(-1)] int Column)
  {
    pInterface.SplitRow(Row, Position, Column);
    System.GC.KeepAlive(this);
  }
  public CELLBORDERSTYLE TableBorder
  {
    [SecuritySafeCritical]
    get
    {
      CELLBORDERSTYLE pBorder = pInterface.TableBorder;
      System.GC.KeepAlive(this);
      return pBorder;
    }
    [SecuritySafeCritical]
    set
    {
      // The style is written straight to COM and not cached; CellBorder below works the same way.
      pInterface.TableBorder = value;
      System.GC.KeepAlive(this);
    }
  }
  public CELLBORDERSTYLE CellBorder
  {
    [SecuritySafeCritical]
    get
    {
      CELLBORDERSTYLE pBorder = pInterface.CellBorder;
      System.GC.KeepAlive(this);
      return pBorder;
    }
    [SecuritySafeCritical]
    set
    {
      pInterface.CellBorder = value;
      System.GC.KeepAlive(this);
    }
  }
  public int ColumnCount
  {
    [SecuritySafeCritical]
    get
    {
      // ColumnCount and RowCount are read from COM on every access and never cached, so values
      // stored by a caller before SetGrid, a merge or a split can be out of date.
      int pColumns = pInterface.ColumnCount;
      System.GC.KeepAlive(this);
      return pColumns;
    }
  }
  public int RowCount
  {
    [SecuritySafeCritical]
    get
    {
      int pRows = pInterface.RowCount;
      System.GC.KeepAlive(this);
      return pRows;
    }
  }
  [HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose(bool disposing)
  {
    // Only the finalizer path writes the strStack trace before releasing.
    if (disposing)
      ReleaseInterface();
    else
      ReleaseInterfaceOnFinalize();
  }
  public void Dispose()
  {
    Dispose(true);
    // Suppressing finalization stops a second release after an explicit Dispose.
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }
  ~TableCells()
  {
    Dispose(false);
  }
}
}
