/*
 * COM dual interface with engine and document back-references, a rectangle that depends on a
 * CELLMAPPING argument, and a read-write ZONETYPE.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport, Guid("B9D782A3-4C37-4A88-96CA-8AFB1BF9C7E3"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ITableCell
    {
        [DispId(101)]
        IEngine Engine { get; }

        [DispId(102)]
        IDocument Document { get; }

        [DispId(103)]
        IPRORECT Rect([In] CELLMAPPING Mapping);

        [DispId(104)]
        ZONETYPE Type
        {
            get;
            // [param: In] marks the setter's value as input-only for marshaling.
            [param: In]
            set;
        }
    }
}
