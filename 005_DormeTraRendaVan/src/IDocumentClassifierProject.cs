/*
 * Declares the early-bound COM view of a document classifier project. Through it, managed code can
 * enumerate and index classes, read and write per-language meta word and stop word lists, train,
 * and classify a page, text, file or image. Every member is an InternalCall stub that the runtime
 * forwards to the unmanaged object, so this interface fixes only signatures and marshaling, and
 * all behaviour lives on the COM side. Train and the four Classify methods take an optional Async
 * flag. WaitForTrained, WaitForClassification and CancelAsynchronousCall are declared alongside
 * them.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace DormeTra.RendaVan;

/// <summary>
/// Dual interface: early-bound calls go through vtable slots taken from declaration order, and
/// DispIds matter only to late-bound IDispatch callers. Inserting, removing or reordering members,
/// including getter and setter pairs, shifts every later slot and breaks calls.
/// </summary>
[ComImport]
[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
[Guid("F4DFB625-8D6C-4487-B8EF-64347A3388EB")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
internal interface IDocumentClassifierProject
{
	/// <summary>
	/// DispId -4 is the standard new-enumerator id. The custom marshaler wraps the returned
	/// IEnumVARIANT as an IEnumerator, which lets a C# foreach walk the collection.
	/// </summary>
	[DispId(-4)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	IEnumerator GetEnumerator();

	/// <summary>
	/// Index is marshaled as a VARIANT, so the caller can pass any type the unmanaged side accepts.
	/// DispId 0 makes this the default member for late-bound callers.
	/// </summary>
	IDocumentClassifierClass this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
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
	/// Pointer-sized, so its width follows the bitness of the process.
	/// </summary>
	IntPtr UniqueID
	{
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	/// <summary>
	/// VariantBool converts the COM VARIANT_BOOL, where 0 is false and -1 is true, to a .NET bool.
	/// The other bool members and results in these interfaces use the same conversion.
	/// </summary>
	bool Editable
	{
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		get;
	}

	bool Dirty
	{
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		get;
	}

	string Name
	{
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: MarshalAs(UnmanagedType.BStr)]
		[param: In]
		set;
	}

	bool Trained
	{
		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		get;
	}

	/// <summary>
	/// The returned SAFEARRAY of BSTRs is converted by the marshaler into a managed string array.
	/// </summary>
	string[] Warnings
	{
		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
		get;
	}

	int ConfidenceThreshold
	{
		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;

		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}

	ISettingManager SettingManager
	{
		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	IDocumentClassifierClass AlienClass
	{
		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	DOCCLASSIFIER Classifier
	{
		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;

		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}

	/// <summary>
	/// Only a setter is declared, so the value cannot be read back through this interface.
	/// </summary>
	bool Cache
	{
		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.VariantBool)]
		set;
	}

	DCProjectType Type
	{
		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}

	/// <summary>
	/// VT_RECORD safe arrays carry DCMETAWORD structs by value, so the managed struct layout must
	/// match the record type in the type library.
	/// </summary>
	[DispId(7)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	DCMETAWORD[] GetMetaWords([In] LANGUAGES Language);

	/// <summary>
	/// Set and Get pairs are each addressed by a LANGUAGES value, so a list passed for one language
	/// is a separate argument from any other language.
	/// </summary>
	[DispId(8)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void SetMetaWords([In] LANGUAGES Language, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] DCMETAWORD[] MetaWords);

	[DispId(9)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	DCMETAWORD[] GetDefaultMetaWords([In] LANGUAGES Language);

	[DispId(10)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
	string[] GetStopWords([In] LANGUAGES Language);

	[DispId(11)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void SetStopWords([In] LANGUAGES Language, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] StopWords);

	[DispId(12)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
	string[] GetDefaultStopWords([In] LANGUAGES Language);

	/// <summary>
	/// EmbeddingDocument is optional and defaults to null, so a C# caller may pass only the project
	/// string.
	/// </summary>
	[DispId(51)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Save([In][MarshalAs(UnmanagedType.BStr)] string Project, [In][Optional][DefaultParameterValue(null)] IDocument EmbeddingDocument);

	[DispId(52)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	IDocumentClassifierClass Add([In][MarshalAs(UnmanagedType.BStr)] string Name);

	/// <summary>
	/// The parameter is a VARIANT, like the indexer's, so any type the unmanaged side accepts can
	/// be passed.
	/// </summary>
	[DispId(53)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Remove([In][MarshalAs(UnmanagedType.Struct)] object IndexOrClass);

	[DispId(54)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	IDocumentClassifierClass ItemByUniqueID([In] IntPtr ID);

	[DispId(55)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
	string[] Check();

	/// <summary>
	/// Takes three doubles and returns an int, the same type as ConfidenceThreshold and the
	/// Confidence arguments of GetDecision.
	/// </summary>
	[DispId(56)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	int CalculateBestConfidence([In] double MisClassified, [In] double FalseNegative, [In] double FalsePositive);

	/// <summary>
	/// Async defaults to false when omitted.
	/// </summary>
	[DispId(57)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Train([In][Optional][MarshalAs(UnmanagedType.VariantBool)][DefaultParameterValue(false)] bool Async);

	[DispId(58)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void CancelAsynchronousCall();

	/// <summary>
	/// Milliseconds defaults to -1 when omitted.
	/// </summary>
	[DispId(59)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.VariantBool)]
	bool WaitForTrained([In][Optional][DefaultParameterValue(-1)] int Milliseconds);

	[DispId(60)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void ClearCache();

	/// <summary>
	/// Treshold and ProjectType are optional VARIANTs with no default value. When a C# caller omits
	/// them, the compiler passes Type.Missing, which reaches COM as a missing-parameter VARIANT.
	/// </summary>
	[DispId(61)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	DCMatchDecision GetDecision([In] IDocumentClassifierClass PredictedClass, [In] IDocumentClassifierClass TargetClass, [In] int Confidence, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Treshold, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ProjectType);

	[DispId(62)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	DCMatchDecision GetDecisionByName([In][MarshalAs(UnmanagedType.BStr)] string PredictedClass, [In][MarshalAs(UnmanagedType.BStr)] string TargetClass, [In] int Confidence, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Treshold, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ProjectType);

	/// <summary>
	/// The four outputs are the predicted class, an int confidence, a SAFEARRAY of
	/// DOCCLASSIFICATIONINFO records converted to a managed array, and a VARIANT_BOOL flag. The
	/// trailing Async flag defaults to false.
	/// </summary>
	[DispId(63)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void ClassifyPage([In] IPage Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] out DOCCLASSIFICATIONINFO[] Result, [MarshalAs(UnmanagedType.VariantBool)] out bool Confident, [In][Optional][DefaultParameterValue(false)][MarshalAs(UnmanagedType.VariantBool)] bool Async);

	[DispId(64)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void ClassifyText([In][MarshalAs(UnmanagedType.BStr)] string Text, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] out DOCCLASSIFICATIONINFO[] Result, [MarshalAs(UnmanagedType.VariantBool)] out bool Confident, [In][Optional][DefaultParameterValue(false)][MarshalAs(UnmanagedType.VariantBool)] bool Async);

	/// <summary>
	/// Differs from ClassifyText by taking a file path plus an int Page before the same outputs.
	/// </summary>
	[DispId(65)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void ClassifyFile([In][MarshalAs(UnmanagedType.BStr)] string File, [In] int Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] out DOCCLASSIFICATIONINFO[] Result, [MarshalAs(UnmanagedType.VariantBool)] out bool Confident, [In][Optional][DefaultParameterValue(false)][MarshalAs(UnmanagedType.VariantBool)] bool Async);

	/// <summary>
	/// Same output shape as ClassifyFile, but takes an IImageFile instead of a path.
	/// </summary>
	[DispId(66)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void ClassifyImage([In] IImageFile Image, [In] int Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] out DOCCLASSIFICATIONINFO[] Result, [MarshalAs(UnmanagedType.VariantBool)] out bool Confident, [In][Optional][DefaultParameterValue(false)][MarshalAs(UnmanagedType.VariantBool)] bool Async);

	/// <summary>
	/// Returns the same four outputs as the Classify methods plus a bool result. Milliseconds
	/// defaults to -1 when omitted.
	/// </summary>
	[DispId(67)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.VariantBool)]
	bool WaitForClassification(out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] out DOCCLASSIFICATIONINFO[] Result, [MarshalAs(UnmanagedType.VariantBool)] out bool Confident, [In][Optional][DefaultParameterValue(-1)] int Milliseconds);
}
