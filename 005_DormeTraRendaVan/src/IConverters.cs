/*
 * A COM collection of converters and their shared settings. Its items can be counted, indexed or
 * enumerated, and its settings can be reset, loaded from a file or saved to one. Converters can be
 * cloned under a new name and later removed.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// Vtable slots follow declaration order on this dual interface, so members must stay in place.
	/// </summary>
	[TypeLibType(((short)4288))]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("31A6D46A-B6B5-4A07-A4A4-253392A16237")]
	[ComImport()]
	internal interface IConverters
	{
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cust" +
			"omMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		System.Collections.IEnumerator GetEnumerator();
		[DispId(0)]
		IConverter this[[In()] [MarshalAs(UnmanagedType.Struct)] object __unnamed000] { [DispId(0)] get; }
		[DispId(1)]
		int Count { [DispId(1)] get; }
		[DispId(2)]
		IEngine Engine { [DispId(2)] get; }
		[DispId(3)]
		void SetDefaults();
		[DispId(4)]
		void LoadSettings([In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
		[DispId(5)]
		void SaveSettings([In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
		[DispId(6)]
		void RemoveClonedConverter([In()] [MarshalAs(UnmanagedType.Struct)] object Item);
		[DispId(7)]
		IConverter CloneConverter([In()] IConverter Source, [In()] [MarshalAs(UnmanagedType.BStr)] string Name);
	}
}
