/*
 * Declares the COM dual interface of an IUDItem collection, where each item pairs a string with an
 * ITEMATTRIBUTE flag. Items are read by int index or foreach, added with Add, and removed one at a
 * time or all together. Every call is forwarded to the COM object.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace DormeTra.RendaVan
{
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("A8BCB6B3-9752-4B86-9D88-D01D1749BE79"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IUDItems
    {
        /// <summary>
        /// Standard new-enum DispId. The custom marshaler adapts IEnumVARIANT to IEnumerator so the
        /// collection works with foreach.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        [DispId(0)]
        IUDItem this[[In] int __unnamed000]
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(1)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(2)]
        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(3)]
        int NewIndex
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Item is sent as a BSTR together with its ITEMATTRIBUTE flag, and the COM object returns
        /// an IUDItem.
        /// </summary>
        [DispId(4)]
        IUDItem Add([In][MarshalAs(UnmanagedType.BStr)] string Item, [In] ITEMATTRIBUTE Flag);

        /// <summary>
        /// Item is marshaled as a VARIANT, so any value type the COM object accepts can be passed.
        /// When Attribute is omitted, WALITERAL (0) is sent.
        /// </summary>
        [DispId(5)]
        void Remove([In][MarshalAs(UnmanagedType.Struct)] object Item, [Optional][DefaultParameterValue(ITEMATTRIBUTE.WALITERAL)][In] ITEMATTRIBUTE Attribute);

        [DispId(6)]
        void RemoveAll();
    }
}
