/*
 * Declares the IUnknown-bound COM event sink whose one callback reports a word found at a page and
 * zone of a document.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DormeTra.RendaVan
{
    [Guid("EE30902E-04B5-45F6-AA87-26344776310B")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    internal interface IDocumentCheckEvents
    {
        /// <summary>
        /// Opinion is marshaled in and out, so a value the handler assigns is passed back to the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(200)]
        void FireCheck([In] IDocument Document, [In] int Page, [In] int Zone, [In][MarshalAs(UnmanagedType.BStr)] string Word, [In][Out] ref CHECKWORDRETURNCODE Opinion);
    }
}
