/*
 * COM dual interface of the section objects that IUDSections returns, giving a BSTR Name, an
 * IUDItems collection and the owning IEngine.
 */
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("AD5F8E07-7C5C-481A-BF38-917A5C2DE6B0"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IUDSection
    {
        [DispId(0)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1)]
        IUDItems UDItems
        {
            get;
        }

        [DispId(2)]
        IEngine Engine
        {
            get;
        }
    }
}
