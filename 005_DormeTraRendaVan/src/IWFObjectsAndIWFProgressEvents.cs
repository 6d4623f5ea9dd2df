/*
 * Declares two imported COM interfaces. The first is a dual, read-only object collection that can
 * be enumerated, indexed by position and searched by unique ID. The second is an IUnknown-based
 * callback that carries a handler and a percent value. Early-bound calls use vtable slots in
 * declaration order, so members must keep their order.
 */
using System;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace DormeTra.RendaVan
{
    #region IWFObjects

    [ComImport]
    [Guid("76644F15-D376-4BED-B949-81560BA3A7D8")]
    [ComVisible(true)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(4288)]
    internal interface IWFObjects
    {
        /// <summary>
        /// DispId -4 plus the enumerator marshaler turn the native IEnumVARIANT into an IEnumerator
        /// for foreach.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        IWFObject this[[In] int __unnamed000] { [DispId(0)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        int Count { [DispId(1)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Looks up an item by its ID rather than its position, through the slot after Count.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IWFObject ItemByUniqueID([In] int ID);
    }
    #endregion
    #region IWFProgressEvents

    [ComImport]
    [Guid("C9BFBB2E-5A29-44B2-B1B9-CD7BDE0B5D99")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(256)]
    [ComVisible(true)]
    internal interface IWFProgressEvents
    {
        /// <summary>
        /// Its only slot, so any member added here must come after it.
        /// </summary>
        [ComVisible(true)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireProgress([In] IWFHandler Handler, [In] int Percent);
    }

    #endregion
}
