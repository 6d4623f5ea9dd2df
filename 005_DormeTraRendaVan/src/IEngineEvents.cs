/*
 * Declares the IUnknown-based COM callbacks from the engine: one reports a module's path, name and
 * status, and one carries a help request with its caller kind, pointer-sized caller handle, help
 * type and item number.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	[Guid("FAB05498-4BEA-478A-8D18-634E801F0D30")]
	[TypeLibType(256)]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IEngineEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void FireModuleStateChange([In][MarshalAs(UnmanagedType.BStr)] string Path, [In][MarshalAs(UnmanagedType.BStr)] string Module, [In] MODULESTATUS Status);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FireHelp([In] HELPCALLER HELPCALLER, [In] nint HandleCaller, [In] HELPTYPE HELPTYPE, [In] int HelpItem);
	}
}
