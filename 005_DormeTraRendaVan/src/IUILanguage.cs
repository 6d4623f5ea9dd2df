/*
 * Read-only COM dual interface exposing a LANGUAGES ID, two BSTR names and the owning IEngine.
 */
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport, Guid("E16A5D0F-757D-4A05-BB1F-F92ECC9AF1C6"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    internal interface IUILanguage
    {
        [DispId(0)]
        LANGUAGES ID
        {
            get;
        }

        [DispId(1)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3)]
        IEngine Engine
        {
            get;
        }

        /// <summary>
        /// The DispIds here are 0, 1, 3 and 4. Late-bound calls use these ids, so each member must
        /// keep its own id even though the sequence skips a value.
        /// </summary>
        [DispId(4)]
        string Name_639_2B
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
