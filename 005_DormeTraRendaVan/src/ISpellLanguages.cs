/*
 * Declares a read-only dual COM collection of ISpellLanguage items. It can be enumerated with
 * foreach, indexed by int, counted, and asked for its IEngine. As with the other ComImport
 * interfaces, member order must match the native vtable.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport]
    [Guid("83B4D449-4B90-419F-A928-525591A5F525")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ISpellLanguages
    {
        /// <summary>
        /// DispId -4 is the new-enum slot. The custom marshaler turns the returned IEnumVARIANT
        /// into an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Unlike the VARIANT keys on IScanners and ISettingManager, this key is a plain int.
        /// Whether indexing starts at 0 or 1, and what happens out of range, is decided by the COM
        /// object.
        /// </summary>
        ISpellLanguage this[[In] int __unnamed000]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        IEngine Engine
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}
