/*
 * A COM collection of IConverterEnumValue items that .NET code can count, index by a VARIANT key,
 * or walk with foreach through the COM enumerator.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [TypeLibType(((short)4288))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("B1C10F9D-F444-4CED-A0E2-2481F70E86DC")]
    [ComImport()]
    internal interface IConverterEnumValues
    {
        /// <summary>
        /// DispId -4 is the standard COM enumerator slot, and the custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cust" +
            "omMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
        [DispId(0)]
        IConverterEnumValue this[[In()] [MarshalAs(UnmanagedType.Struct)] object __unnamed000] { [DispId(0)] get; }
        [DispId(1)]
        int Count { [DispId(1)] get; }
    }
}
