/*
 * Declares the callback interface for collection changes. Each method receives the affected
 * project and its pointer-sized identifier, and the rename callback also receives the name as a
 * BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan;

/// <summary>
/// IUnknown-based, so callbacks bind by vtable order, not by DispId.
/// </summary>
[ComImport]
[TypeLibType(TypeLibTypeFlags.FOleAutomation)]
[Guid("6C396702-5806-433E-813C-E64F2F7DD23E")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IDocumentClassifierProjectsEvents
{
	[DispId(100)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireProjectAdded([In] IDocumentClassifierProject DocumentClassifierProject, [In] IntPtr UniqueID);

	[DispId(101)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireProjectRemoved([In] IDocumentClassifierProject DocumentClassifierProject, [In] IntPtr UniqueID);

	[DispId(102)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireProjectNameChanged([In] IDocumentClassifierProject DocumentClassifierProject, [In] IntPtr UniqueID, [In][MarshalAs(UnmanagedType.BStr)] string Name);
}
