/*
 * Binds the dual COM collection of documents. It can be enumerated, indexed, counted, grown with
 * Add, shrunk with Remove and searched by UniqueID, and it exposes its owning engine and an
 * active-document mode that can be read and set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(4288)]
	[Guid("20ABC3A9-16A6-4CC8-9350-208EDEBEC4EB")]
	[ComImport]
	internal interface IDocuments
	{
		/// <summary>
		/// DispId -4 is the standard new-enum member, and the custom marshaler turns the returned
		/// IEnumVARIANT into an IEnumerator so the collection works with foreach.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IEnumerator GetEnumerator();

		/// <summary>
		/// DispId 0 makes this indexer the default member for late-bound callers.
		/// </summary>
		IDocument this[[In] int Index]{[MethodImpl(MethodImplOptions.InternalCall)][DispId(0)] get;}

		[DispId(1)]
		int Count{[MethodImpl(MethodImplOptions.InternalCall)] get;}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		IDocument Add();

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Remove([In][MarshalAs(UnmanagedType.Struct)] object Item);

		IEngine Engine{[MethodImpl(MethodImplOptions.InternalCall)][DispId(5)] get;}

		ACTIVEDOCMODE ActiveDocumentMode
		{[MethodImpl(MethodImplOptions.InternalCall)][DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(6)][param: In] set;}

		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IDocument ItemByUniqueID([In] int UniqueID);
	}
}
