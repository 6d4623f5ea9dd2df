/*
 * Binds the dual COM interface of the engine object, the root from which the document collection,
 * languages, scanners, converters, dictionaries, image files, memory bitmaps, settings and
 * template libraries are reached as properties. Alongside those it offers settings and license
 * loading, dialog folder paths, error lookup, workflow file info and link lists. TypeLibType 4288
 * combines the dual, non-extensible and dispatchable flags, so it is called through the vtable in
 * declaration order, while the DispIds serve late binding only.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	[Guid("40A5FFE9-7468-46EB-A88E-048267B99CA3")]
	[TypeLibType(4288)]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	internal interface IEngine
	{
		[DispId(2)]
		int Version{[MethodImpl(MethodImplOptions.InternalCall)] get;}

		string SerialNumber{[MethodImpl(MethodImplOptions.InternalCall)][DispId(3)][return: MarshalAs(UnmanagedType.BStr)] get;}

		/// <summary>
		/// Declared as nint so the handle keeps the pointer size of the process, 32 or 64 bits.
		/// </summary>
		nint WindowHandle
		{[MethodImpl(MethodImplOptions.InternalCall)][DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(4)][param: In] set;}

		string ProductName
		{[MethodImpl(MethodImplOptions.InternalCall)][DispId(5)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(5)][param: In][param: MarshalAs(UnmanagedType.BStr)] set;}

		int TimeOut{[MethodImpl(MethodImplOptions.InternalCall)][DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(6)][param: In] set;}

		IDocuments Documents{[MethodImpl(MethodImplOptions.InternalCall)][DispId(7)] get;}

		IModuleInfos ModuleInfos{[MethodImpl(MethodImplOptions.InternalCall)][DispId(8)] get;}

		IUILanguages UILanguages{[MethodImpl(MethodImplOptions.InternalCall)][DispId(9)] get;}

		IScanners Scanners{[MethodImpl(MethodImplOptions.InternalCall)][DispId(10)] get;}

		IConverters Converters{[MethodImpl(MethodImplOptions.InternalCall)][DispId(11)] get;}

		IVerticalDictionaries VerticalDictionaries{[MethodImpl(MethodImplOptions.InternalCall)][DispId(12)] get;}

		IRecognitionLanguages RecognitionLanguages{[MethodImpl(MethodImplOptions.InternalCall)][DispId(13)] get;}

		ISpellLanguages SpellLanguages{[MethodImpl(MethodImplOptions.InternalCall)][DispId(14)] get;}

		IBarcodeTypes BarcodeTypes{[MethodImpl(MethodImplOptions.InternalCall)][DispId(15)] get;}

		IImageFiles ImageFiles{[MethodImpl(MethodImplOptions.InternalCall)][DispId(16)] get;}

		IMemoryBitmaps MemoryBitmaps{[MethodImpl(MethodImplOptions.InternalCall)][DispId(17)] get;}

		LANGUAGES UILang{[MethodImpl(MethodImplOptions.InternalCall)][DispId(18)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(18)][param: In] set;}

		IUDManager UDManager{[MethodImpl(MethodImplOptions.InternalCall)][DispId(19)] get;}

		ISettingManager SettingManager{[MethodImpl(MethodImplOptions.InternalCall)][DispId(20)] get;}

		/// <summary>
		/// SetDialogFolderPath (DispId 22) sits before GetDialogFolderPath (DispId 21); the vtable
		/// follows this declaration order, so sorting members by DispId would call the wrong
		/// method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(22)]
		void SetDialogFolderPath([In] DIALOG_FOLDER Type, [In][MarshalAs(UnmanagedType.BStr)] string Path);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(21)]
		string GetDialogFolderPath([In] DIALOG_FOLDER Type);

		[DispId(23)]
		int ProcessID{[MethodImpl(MethodImplOptions.InternalCall)] get;}

		/// <summary>
		/// Every Init argument is optional and defaults to an empty string, so C# callers may omit
		/// any of them.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(50)]
		void Init([In][Optional][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] string CompanyName, [In][Optional][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] string ProductName, [In][Optional][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] string OEMLicenseFileName, [In][Optional][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] string OEMLicenseKey);

		[DispId(51)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefaults();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(52)]
		void SaveSettings([In][MarshalAs(UnmanagedType.BStr)] string FileName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(53)]
		void LoadSettings([In][MarshalAs(UnmanagedType.BStr)] string FileName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(54)]
		void LoadLicenseFile([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In] int OEMID, [In] int OEMPW);

		/// <summary>
		/// The result comes back as a VARIANT_BOOL and is converted to a C# bool.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(55)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		bool IsMultiPageFormat([In] IMF_FORMAT ImgFileFormat);

		/// <summary>
		/// Two strings come back from one call: the return value, and Name through the out
		/// parameter. Both arrive as BSTRs that the marshaler converts to managed strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(56)]
		string GetErrorInfo([In] int Error, [MarshalAs(UnmanagedType.BStr)] out string Name);

		[DispId(57)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IWFDescInfo GetWFFileInfo([In][MarshalAs(UnmanagedType.BStr)] string FileName);

		[DispId(58)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		ILinks Links([In] LINKTYPE Type);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(59)]
		IWFDescInfo GetEmptyWFInfo();

		/// <summary>
		/// FormTemplateLibraries and DocumentClassifierProjects carry DispIds 24 and 25 yet sit
		/// last, after the methods numbered 50 to 59, and their vtable slots come from this
		/// position.
		/// </summary>
		IFormTemplateLibraries FormTemplateLibraries{[MethodImpl(MethodImplOptions.InternalCall)][DispId(24)] get;}

		IDocumentClassifierProjects DocumentClassifierProjects{[MethodImpl(MethodImplOptions.InternalCall)][DispId(25)] get;}
	}
}
