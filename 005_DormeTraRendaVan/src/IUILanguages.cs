/*
 * Declares a read-only COM dual collection of IUILanguage objects. It has no add or remove
 * members, only enumeration, an int indexer, Count and the owning IEngine. Callers can walk it
 * with foreach or loop with the indexer up to Count.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace DormeTra.RendaVan
{
    [ComImport, Guid("C8DF2C4A-EEB1-4BB0-A812-1B7C2447B804"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    internal interface IUILanguages
    {
        /// <summary>
        /// Standard new-enum DispId. The custom marshaler turns IEnumVARIANT into an IEnumerator
        /// for foreach.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Default member (DispId 0). The COM object decides whether indexes start at 0 or 1, so
        /// loops should bound themselves by Count instead of assuming a base.
        /// </summary>
        [DispId(0)]
        IUILanguage this[[In] int __unnamed000]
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
    }
}
