/*
 * Declares the COM collection of classifier projects. It can be enumerated and indexed, and it
 * creates projects with Add, loads saved ones with Open, removes one or all, and finds one by a
 * pointer-sized identifier. Like the project interface, every member is an InternalCall stub
 * forwarded to the unmanaged object, so only the signatures and marshaling are defined here.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace DormeTra.RendaVan;

/// <summary>
/// Dual interface bound by vtable order, so member order must match the type library.
/// </summary>
[ComImport]
[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
[Guid("9E6CD13F-3173-40A6-9B01-9AF41EA198FC")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
internal interface IDocumentClassifierProjects
{
	[DispId(-4)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	IEnumerator GetEnumerator();

	/// <summary>
	/// Unlike the project's class indexer, this one takes a plain int rather than a VARIANT.
	/// </summary>
	IDocumentClassifierProject this[[In] int Index]
	{
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	int Count
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	IEngine Engine
	{
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	/// <summary>
	/// SettingManager is optional and defaults to null, so Add can be called with only a name.
	/// </summary>
	[DispId(50)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	IDocumentClassifierProject Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][Optional][DefaultParameterValue(null)] ISettingManager SettingManager);

	/// <summary>
	/// Item is a VARIANT, so any type the unmanaged side accepts can be passed.
	/// </summary>
	[DispId(51)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Remove([In][MarshalAs(UnmanagedType.Struct)] object Item);

	[DispId(52)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void RemoveAll();

	/// <summary>
	/// All three trailing parameters are optional. EmbeddingDocument and SettingManager default to
	/// null and Editable defaults to false, so Open can be called with the project string alone.
	/// </summary>
	[DispId(53)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	IDocumentClassifierProject Open([In][MarshalAs(UnmanagedType.BStr)] string Project, [In][Optional][DefaultParameterValue(null)] IDocument EmbeddingDocument, [In][Optional][DefaultParameterValue(null)] ISettingManager SettingManager, [In][Optional][MarshalAs(UnmanagedType.VariantBool)][DefaultParameterValue(false)] bool Editable);

	[DispId(54)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	IDocumentClassifierProject ItemByUniqueID([In] IntPtr ID);
}
