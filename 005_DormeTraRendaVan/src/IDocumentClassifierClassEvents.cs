/*
 * Declares the IUnknown-bound event sink for a classifier class, with one callback for each added
 * document and one for each removed document, both passing the document and its pointer-sized
 * unique ID.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DormeTra.RendaVan
{
    [Guid("2EC2D4FD-5CF5-401D-B335-A2E631FAB873")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    internal interface IDocumentClassifierClassEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        void FireDocumentAdded([In] IDocumentClassifierDocument Document, [In] IntPtr UniqueID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        void FireDocumentRemoved([In] IDocumentClassifierDocument Document, [In] IntPtr UniqueID);
    }
}
