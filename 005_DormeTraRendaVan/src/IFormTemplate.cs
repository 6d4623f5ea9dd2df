/*
 * Binds the dual COM interface of one form template. Its name, folder, page number, library, user
 * zones and an Editable flag are properties, and four methods connect the template to pages and
 * storage. Apply and SaveToPage take an IPage, LoadFromPage reads from one, and Save writes under
 * a template name with an optional embedding document.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("BE6D2A68-681D-459A-A706-A22F62C3BC75")]
	[TypeLibType(4288)]
	[ComImport]
	internal interface IFormTemplate
	{
		IEngine Engine{[MethodImpl(MethodImplOptions.InternalCall)][DispId(2)] get;}

		/// <summary>
		/// UniqueID is a pointer-sized nint here, unlike the int UniqueID passed with the document
		/// events.
		/// </summary>
		nint UniqueID{[MethodImpl(MethodImplOptions.InternalCall)][DispId(4)] get;}

		bool Editable{[MethodImpl(MethodImplOptions.InternalCall)][DispId(3)][return: MarshalAs(UnmanagedType.VariantBool)] get;}

		string Name
		{[MethodImpl(MethodImplOptions.InternalCall)][DispId(6)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(6)][param: In][param: MarshalAs(UnmanagedType.BStr)] set;}

		string Folder
		{[MethodImpl(MethodImplOptions.InternalCall)][DispId(7)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(7)][param: In][param: MarshalAs(UnmanagedType.BStr)] set;}

		int Page{[MethodImpl(MethodImplOptions.InternalCall)][DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(8)][param: In] set;}

		IFormTemplateLibrary Library{[MethodImpl(MethodImplOptions.InternalCall)][DispId(5)] get;}

		IUserZones UserZones{[MethodImpl(MethodImplOptions.InternalCall)][DispId(9)] get;}

		[DispId(51)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Apply([In] IPage Page);

		/// <summary>
		/// EmbeddingDocument defaults to null, so callers may omit it and COM then receives a null
		/// interface pointer.
		/// </summary>
		[DispId(52)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Save([In][MarshalAs(UnmanagedType.BStr)] string Template, [In][Optional][DefaultParameterValue(null)] IDocument EmbeddingDocument);

		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SaveToPage([In] IPage Page);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(54)]
		void LoadFromPage([In] IPage Page);
	}
}
