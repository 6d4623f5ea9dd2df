/*
 * A COM property node with a VARIANT Value, names, type, category and state flags, which also acts
 * as a collection of child IConverterProperty nodes, so properties can be walked as a tree by
 * index or with foreach. Allowed choices come through EnumValues.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Early-bound calls on this dual interface use vtable slots in declaration order, so members
    /// must not be reordered or removed.
    /// </summary>
    [TypeLibType(((short)4288))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3AA42849-F0FD-44C7-A4E6-737A18D91DCF")]
    [ComImport()]
    internal interface IConverterProperty
    {
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cust" +
            "omMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0 makes Value, not the child indexer, the default member in late-bound calls.
        /// </summary>
        [DispId(0)]
        object Value { [DispId(0)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0)] [param: In()] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(1)]
        string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2)]
        string FullName { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(3)]
        string DisplayName { [DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(4)]
        PROPERTYTYPE Type { [DispId(4)] get; }
        [DispId(5)]
        IConverterEnumValues EnumValues { [DispId(5)] get; }
        [DispId(6)]
        IConverterProperty this[[In()] [MarshalAs(UnmanagedType.Struct)] object __unnamed000] { [DispId(6)] get; }
        [DispId(7)]
        int Count { [DispId(7)] get; }
        [DispId(8)]
        bool Enabled { [DispId(8)] [return: MarshalAs(UnmanagedType.VariantBool)] get; }
        [DispId(9)]
        bool Visible { [DispId(9)] [return: MarshalAs(UnmanagedType.VariantBool)] get; }
        [DispId(10)]
        PROPERTYCATEGORY Category { [DispId(10)] get; }
    }
}
