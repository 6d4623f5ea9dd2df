/*
 * Declares the COM callbacks for the document collection as a whole: a document being added,
 * removed, closed, activated or retitled, or having its working file changed, plus three UI-mode
 * notifications for waiting, entering and leaving. Every method is given the affected IDocument
 * and its int UniqueID. Being IUnknown-based, the interface is bound by vtable order, so members
 * must stay in their declared order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("184D6FA0-9C09-42A2-AB4A-F6265F0EC03D")]
	[ComImport]
	[TypeLibType(256)]
	internal interface IDocumentsEvents
	{
		[DispId(100)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireDocumentAdded([In] IDocument Document, [In] int UniqueID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(101)]
		void FireDocumentRemoved([In] IDocument Document, [In] int UniqueID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(102)]
		void FireDocumentClosed([In] IDocument Document, [In] int UniqueID);

		[DispId(103)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireWaitForUIMode([In] IDocument Document, [In] int UniqueID);

		/// <summary>
		/// Stop crosses as a VARIANT_BOOL in both directions, so a value the callee sets is seen by
		/// the caller.
		/// </summary>
		[DispId(104)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireEnterUIMode([In] IDocument Document, [In] int UniqueID, [In][MarshalAs(UnmanagedType.VariantBool)][Out] ref bool Stop);

		[DispId(105)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireLeaveUIMode([In] IDocument Document, [In] int UniqueID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(106)]
		void FireDocumentActivated([In] IDocument Document, [In] int UniqueID);

		[DispId(107)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireDocumentTitleChanged([In] IDocument Document, [In] int UniqueID, [In][MarshalAs(UnmanagedType.BStr)] string Title);

		[DispId(108)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireDocumentChanged([In] IDocument Document, [In] int UniqueID, [In][MarshalAs(UnmanagedType.BStr)] string OldWorkingFile, [In][MarshalAs(UnmanagedType.BStr)] string NewWorkingFile);
	}
}
