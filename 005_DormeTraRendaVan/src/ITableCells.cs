/*
 * Declares the COM dual interface of an ITableCell collection that also edits the grid behind it:
 * grid size, per-column widths and per-row heights, merges, splits and border styles. Members
 * marked InternalCall with MethodCodeType.Runtime have no managed body, and the runtime forwards
 * each call to the COM object. Items are read through the default indexer or with foreach.
 * ColumnCount and RowCount are read-only ints that sit next to the editing methods.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace DormeTra.RendaVan
{
    [ComImport, Guid("38288956-F18E-44B0-B4EE-401222FC6223"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ITableCells
    {
        /// <summary>
        /// DispId -4 is the standard COM new-enum id. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which is what lets C# foreach walk the collection.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers can index the collection
        /// directly. The COM object decides the valid range and base of the int index.
        /// </summary>
        [DispId(0)]
        ITableCell this[[In] int __unnamed000]
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(100)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(101)]
        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(102)]
        IDocument Document
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(103)]
        void LocateCells();

        /// <summary>
        /// Columns comes first, then Rows. Both are int, so swapping them compiles and passes the
        /// wrong values.
        /// </summary>
        [DispId(104)]
        void SetGrid([In] int Columns, [In] int Rows);

        [DispId(105)]
        int GetColumnWidth([In] int Column);

        [DispId(106)]
        void SetColumnWidth([In] int Column, [In] int Width);

        [DispId(107)]
        int GetRowHeight([In] int Row);

        [DispId(108)]
        void SetRowHeight([In] int Row, [In] int Height);

        /// <summary>
        /// Row is optional, and -1 is sent to the COM object when the caller omits it. The optional
        /// arguments of MergeRows, SplitColumn and SplitRow follow the same rule.
        /// </summary>
        [DispId(109)]
        void MergeColumns([In] int Start, [In] int End, [DefaultParameterValue(-1)][In][Optional] int Row);

        [DispId(110)]
        void MergeRows([In] int Start, [In] int End, [DefaultParameterValue(-1)][In][Optional] int Column);

        /// <summary>
        /// Position and Row can each be omitted on their own, and each omitted one is sent as -1.
        /// For example, SplitColumn(2) sends Column 2, Position -1 and Row -1.
        /// </summary>
        [DispId(111)]
        void SplitColumn([In] int Column, [DefaultParameterValue(-1)][In][Optional] int Position, [DefaultParameterValue(-1)][In][Optional] int Row);

        [DispId(112)]
        void SplitRow([In] int Row, [DefaultParameterValue(-1)][In][Optional] int Position, [DefaultParameterValue(-1)][In][Optional] int Column);

        /// <summary>
        /// TableBorder and CellBorder are separate read-write properties of the same
        /// CELLBORDERSTYLE type.
        /// </summary>
        [DispId(113)]
        CELLBORDERSTYLE TableBorder
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(114)]
        CELLBORDERSTYLE CellBorder
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(115)]
        int ColumnCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(116)]
        int RowCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}
