/*
 * Declares the COM dual interface of the IUDSection collection that IUDManager.UDSections returns.
 * Sections are read by key or foreach, created by name with Add, and removed singly or all at
 * once. Each call is forwarded to the COM object.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace DormeTra.RendaVan
{
    [ComImport, Guid("9F316896-75A4-4325-B0CB-C057B9D315C6"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IUDSections
    {
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Unlike the int indexers of the other collections, this key is marshaled as a VARIANT. It
        /// can therefore carry whatever type the COM object accepts for lookup.
        /// </summary>
        [DispId(0)]
        IUDSection this[[In][MarshalAs(UnmanagedType.Struct)] object __unnamed000]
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

        /// <summary>
        /// NewSection is sent as a BSTR, and the COM object returns the resulting IUDSection.
        /// </summary>
        [DispId(3)]
        IUDSection Add([In][MarshalAs(UnmanagedType.BStr)] string NewSection);

        /// <summary>
        /// Item is also a VARIANT, matching the indexer key.
        /// </summary>
        [DispId(4)]
        void Remove([In][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(5)]
        void RemoveAll();
    }
}
