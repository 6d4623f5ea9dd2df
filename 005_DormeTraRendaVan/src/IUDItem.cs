/*
 * Read-only COM dual interface exposing a string Value, marshaled as a BSTR, and an ITEMATTRIBUTE
 * flag.
 */
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport, Guid("05757D01-1668-43DF-93DA-07BA0E77D980"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IUDItem
    {
        /// <summary>
        /// DispId 0 makes Value the default member, so a late-bound read of the item yields this
        /// string.
        /// </summary>
        [DispId(0)]
        string Value
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1)]
        ITEMATTRIBUTE Attribute
        {
            get;
        }
    }
}
