/*
 * Declares the callback interface that the unmanaged project calls to report class additions,
 * removals and renames, training completion, progress, and classification completion.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan;

/// <summary>
/// IUnknown-based, so these callbacks bind by vtable slot in declaration order rather than by
/// DispId. Reordering the methods breaks the binding.
/// </summary>
[ComImport]
[TypeLibType(TypeLibTypeFlags.FOleAutomation)]
[Guid("D3BCC524-BD24-4813-9038-B336B85C7C00")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IDocumentClassifierProjectEvents
{
	[DispId(100)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireClassAdded([In] IDocumentClassifierClass Class, [In] IntPtr UniqueID);

	[DispId(101)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireClassRemoved([In] IDocumentClassifierClass Class, [In] IntPtr UniqueID);

	[DispId(102)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireClassNameChanged([In] IDocumentClassifierClass Class, [In] IntPtr UniqueID, [In][MarshalAs(UnmanagedType.BStr)] string Name);

	[DispId(13)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireProjectTrained([In][MarshalAs(UnmanagedType.VariantBool)] bool Success);

	/// <summary>
	/// Carries two int percentages, a BSTR string and an int page.
	/// </summary>
	[DispId(104)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireProgress([In] int OverallPercent, [In] int Percent, [In][MarshalAs(UnmanagedType.BStr)] string File, [In] int Page);

	[DispId(105)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void FireClassificationReady([In][MarshalAs(UnmanagedType.VariantBool)] bool Success);
}
