/*
 * Declares a COM dual interface whose members are all read-only properties: twelve int values and
 * back-references to the owning IEngine and IDocument. A call reaches the COM object either
 * through the vtable, in declaration order, or through IDispatch by each member's DispId.
 * Reordering members or changing DispIds breaks that binding.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport, Guid("A2E98159-C3EC-4C98-AE84-5FC980F296B7")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IStatistics
    {
        [DispId(1)]
        int CharNum { get; }

        [DispId(2)]
        int WordNum { get; }

        [DispId(3)]
        int RejectedCharNum { get; }

        [DispId(4)]
        int SuspectWordNum { get; }

        [DispId(5)]
        int ZoneNum { get; }

        [DispId(6)]
        int TableNum { get; }

        [DispId(7)]
        int GraphicsNum { get; }

        [DispId(8)]
        int RecognitionTime { get; }

        [DispId(9)]
        int ImageLoadTime { get; }

        [DispId(10)]
        int FullRecognitionTime { get; }

        [DispId(11)]
        int PreprocTime { get; }

        [DispId(12)]
        int DecompTime { get; }

        [DispId(13)]
        IEngine Engine { get; }

        [DispId(14)]
        IDocument Document { get; }
    }
}
