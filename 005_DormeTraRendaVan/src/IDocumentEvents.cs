/*
 * Declares, for COM interop, the callbacks about one document's life: loading, saving, closing,
 * thumbnail, statistics, title and zoning-settings changes, and a query on whether work can
 * continue. Each method receives the IDocument concerned and its int UniqueID. Because the
 * interface is IUnknown-based, callers reach these methods by vtable slot in declaration order,
 * not by DispId, so the members must keep their order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("AE0DFD75-3F4E-4569-90B1-7FDE0A74720A")]
	[ComImport]
	[TypeLibType(256)]
	internal interface IDocumentEvents
	{
		[DispId(100)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireDocumentLoaded([In] IDocument Document, [In] int UniqueID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(101)]
		void FireDocumentSaved([In] IDocument Document, [In] int UniqueID);

		[DispId(103)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireDocumentClosed([In] IDocument Document, [In] int UniqueID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(104)]
		void FireThumbnailsChanged([In] IDocument Document, [In] int UniqueID, [In] int Width, [In] int Height, [In][ComAliasName("stdole.OLE_COLOR")] uint BackColor);

		[DispId(105)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireStatisticsChanged([In] IDocument Document, [In] int UniqueID);

		[DispId(106)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireTitleChanged([In] IDocument Document, [In] int UniqueID, [In][MarshalAs(UnmanagedType.BStr)] string Title);

		[DispId(107)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireZoningSettingsChanged([In] IDocument Document, [In] int UniqueID);

		/// <summary>
		/// CanContinue is marshaled as a VARIANT_BOOL in both directions through the by-ref
		/// parameter, so whatever value the callee leaves in it is returned to the caller.
		/// </summary>
		[DispId(120)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireCanContinue([In] IDocument Document, [In] int UniqueID, [In][MarshalAs(UnmanagedType.VariantBool)][Out] ref bool CanContinue);
	}
}
