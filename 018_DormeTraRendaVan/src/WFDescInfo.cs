/*
 * Wraps a native COM interface pointer so managed code can call its methods. The constructor walks
 * the interface's function table and turns each slot, in a fixed order, into a typed delegate
 * stored in a field. Each public method or property then calls one of those delegates with the
 * stored interface pointer as its first argument, and Marshal.ThrowExceptionForHR turns a failing
 * HRESULT into an exception. Short flags are read as true only when they equal -1, variants are
 * converted to objects and then cleared, and returned interface pointers are wrapped in new
 * wrapper objects, or become null when zero. Every delegate is filled in the constructor, so no
 * other member works until construction has completed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;
#pragma warning disable 1591

namespace DormeTra.RendaVan
{

	/// <summary>
	/// pInterface, which every member here passes to native code, is not declared in this class and
	/// comes from the base class; VTable is overridden below so the base sees the table this class
	/// fills.
	/// </summary>
	public class WFDescInfo: CoClass
	{
		#region (C) Delegates

		/// <summary>
		/// Each delegate field below is bound to one native slot by the constructor and is null
		/// before that; the fields are hidden from editor browsing and debugger views, and callers
		/// reach them only through the public members.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetFriendlyNameDelegate pGetFriendlyName;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetFriendlyNameDelegate pSetFriendlyName;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetFileNameDelegate pGetFileName;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetOriginDelegate pGetOrigin;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetStepCountDelegate pGetStepCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PageInWFDelegate pPageInWF;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetBarcodeCompatibleDelegate pGetBarcodeCompatible;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetMetaDataDelegate pSetMetaData;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetMetaDataDelegate pGetMetaData;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal QueryWFParamDelegate pQueryWFParam;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal QueryStepInfoDelegate pQueryStepInfo;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PrintBarcodeDelegate pPrintBarcode;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SaveBarcodeDelegate pSaveBarcode;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal QueryInfoTagsSeverityDelegate pQueryInfoTagsSeverity;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PageInWFByIDDelegate pPageInWFByID;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetWFStepsDelegate pGetWFSteps;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetWFObjectsDelegate pGetWFObjects;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetWFInfoTagsDelegate pGetWFInfoTags;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetAvailableWFStepCLSIDsDelegate pGetAvailableWFStepCLSIDs;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal AddWFStepDelegate pAddWFStep;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal AddWFObjectDelegate pAddWFObject;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SaveDelegate pSave;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Get_NewEnumDelegate pGet_NewEnum;
		
		#endregion

		#region (C) Native Delegate extern definitions

		/// <summary>
		/// Every native signature takes the raw interface pointer first and returns an HRESULT as
		/// int; strings cross the boundary through the custom BSTR marshaler named in MarshalType.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetFriendlyNameDelegate(
			[In] IntPtr pInterface, 
			[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string Name
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int SetFriendlyNameDelegate(
			[In] IntPtr pInterface, 
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string value
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetFileNameDelegate(
			[In] IntPtr pInterface, 
			[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string FileName
			);
		
		/// <summary>
		/// The native side writes the enum value directly into Origin; no conversion happens on the
		/// managed side.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetOriginDelegate(
			[In] IntPtr pInterface, 
			out WFORIGIN Origin
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetStepCountDelegate(
			[In] IntPtr pInterface, 
			out int Count
			);
		
		/// <summary>
		/// InWF comes back as a 16-bit flag rather than a bool; the public wrapper decides how to
		/// read it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int PageInWFDelegate(
			[In] IntPtr pInterface, 
			[In] int PageIndex,
			out short InWF
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetBarcodeCompatibleDelegate(
			[In] IntPtr pInterface, 
			out short Compatible
			);
		
		/// <summary>
		/// The Variant is passed by value as input only, so the native side does not hand back a
		/// changed value through it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int SetMetaDataDelegate(
			[In] IntPtr pInterface, 
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name,
			[In] Variant Value
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetMetaDataDelegate(
			[In] IntPtr pInterface, 
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name,
			out Variant Value
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int QueryWFParamDelegate(
			[In] IntPtr pInterface, 
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name,
			out Variant Value
			);
		
		/// <summary>
		/// Returns three results at once: an interaction flag as a short, an identifier string
		/// through the BSTR marshaler, and a step type enum.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int QueryStepInfoDelegate(
			[In] IntPtr pInterface, 
			[In] int StepIndex,
			out short UserInteractive,
			[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string StepIID,
			out WFSTEP_TYPE StepID
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int PrintBarcodeDelegate(
			[In] IntPtr pInterface
			);
		
		/// <summary>
		/// FileName is marshaled in both directions, so the native side receives the caller's
		/// string and can write a replacement into the caller's variable.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int SaveBarcodeDelegate(
			[In] IntPtr pInterface, 
			[In, Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] ref string FileName
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int QueryInfoTagsSeverityDelegate(
			[In] IntPtr pInterface, 
			out WFSEVERITY WFISeverity
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int PageInWFByIDDelegate(
			[In] IntPtr pInterface, 
			[In] int UniqueID,
			out short InWF
			);
		
		/// <summary>
		/// Steps, Objects and InfoTags below come back as raw interface pointers that the public
		/// methods wrap in managed objects.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetWFStepsDelegate(
			[In] IntPtr pInterface, 
			out IntPtr Steps
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetWFObjectsDelegate(
			[In] IntPtr pInterface, 
			out IntPtr Objects
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetWFInfoTagsDelegate(
			[In] IntPtr pInterface, 
			out IntPtr InfoTags
			);
		
		/// <summary>
		/// Uses the safe-array custom marshaler instead of the BSTR one, so the result arrives as a
		/// managed string array.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetAvailableWFStepCLSIDsDelegate(
			[In] IntPtr pInterface, 
			[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string [] CLSIDs
			);
		
		/// <summary>
		/// The new step comes back as a raw pointer; the CLSID travels as a BSTR like the other
		/// string inputs.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int AddWFStepDelegate(
			[In] IntPtr pInterface, 
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String StepCLSID,
			out IntPtr Step
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int AddWFObjectDelegate(
			[In] IntPtr pInterface, 
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String ObjectCLSID,
			out IntPtr Object
			);
		
		/// <summary>
		/// Both the file name and the friendly name go in as separate BSTR inputs in that order.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int SaveDelegate(
			[In] IntPtr pInterface, 
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FileName,
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FriendlyName
			);
		
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int Get_NewEnumDelegate(
			[In] IntPtr pInterface, 
			out IntPtr pEnum
			);
		
		#endregion

		/// <summary>
		/// Returning the instance's own field lets base-class code use the same table that the
		/// constructor filled.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override VTable VTable
		{
			get
			{
				return vtable;
			}
		}

		/// <summary>
		/// Created by the field initializer, so the table already exists when the constructor body
		/// calls Initialize on it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal VTable vtable = new VTable();

		/// <summary>
		/// ptrinterface must be stored before anything else, because the table is read through it;
		/// addref decides whether an extra reference is taken on that pointer.
		/// </summary>
		[SecuritySafeCritical]
		internal WFDescInfo(IntPtr ptrinterface, bool addref)
		{
			pInterface = ptrinterface;
			// The cursor returned here is advanced by each ReadFunction call through ref, so the
			// reads below must follow the native slot order exactly; inserting, removing or
			// reordering a line would bind every later delegate to the wrong function.
			var vtable_ptr = vtable.Initialize(pInterface, false);
			pGetFriendlyName = vtable.ReadFunction<GetFriendlyNameDelegate>(ref vtable_ptr);
			pSetFriendlyName = vtable.ReadFunction<SetFriendlyNameDelegate>(ref vtable_ptr);
			pGetFileName = vtable.ReadFunction<GetFileNameDelegate>(ref vtable_ptr);
			pGetOrigin = vtable.ReadFunction<GetOriginDelegate>(ref vtable_ptr);
			pGetStepCount = vtable.ReadFunction<GetStepCountDelegate>(ref vtable_ptr);
			pPageInWF = vtable.ReadFunction<PageInWFDelegate>(ref vtable_ptr);
			pGetBarcodeCompatible = vtable.ReadFunction<GetBarcodeCompatibleDelegate>(ref vtable_ptr);
			pSetMetaData = vtable.ReadFunction<SetMetaDataDelegate>(ref vtable_ptr);
			pGetMetaData = vtable.ReadFunction<GetMetaDataDelegate>(ref vtable_ptr);
			pQueryWFParam = vtable.ReadFunction<QueryWFParamDelegate>(ref vtable_ptr);
			pQueryStepInfo = vtable.ReadFunction<QueryStepInfoDelegate>(ref vtable_ptr);
			pPrintBarcode = vtable.ReadFunction<PrintBarcodeDelegate>(ref vtable_ptr);
			pSaveBarcode = vtable.ReadFunction<SaveBarcodeDelegate>(ref vtable_ptr);
			pQueryInfoTagsSeverity = vtable.ReadFunction<QueryInfoTagsSeverityDelegate>(ref vtable_ptr);
			pPageInWFByID = vtable.ReadFunction<PageInWFByIDDelegate>(ref vtable_ptr);
			pGetWFSteps = vtable.ReadFunction<GetWFStepsDelegate>(ref vtable_ptr);
			pGetWFObjects = vtable.ReadFunction<GetWFObjectsDelegate>(ref vtable_ptr);
			pGetWFInfoTags = vtable.ReadFunction<GetWFInfoTagsDelegate>(ref vtable_ptr);
			pGetAvailableWFStepCLSIDs = vtable.ReadFunction<GetAvailableWFStepCLSIDsDelegate>(ref vtable_ptr);
			pAddWFStep = vtable.ReadFunction<AddWFStepDelegate>(ref vtable_ptr);
			pAddWFObject = vtable.ReadFunction<AddWFObjectDelegate>(ref vtable_ptr);
			pSave = vtable.ReadFunction<SaveDelegate>(ref vtable_ptr);
			pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref vtable_ptr);
			// The extra reference is taken only after every slot is bound; the wrappers this class
			// creates from returned pointers pass false, so they use each pointer as it was
			// returned.
			if (addref) vtable.pAddRef(pInterface);
		}

		/// <summary>
		/// No range check is made on PageIndex here; an index the native side rejects comes back as
		/// a failing HRESULT and is thrown as an exception.
		/// </summary>
		[SecuritySafeCritical]
		public bool PageInWF(int PageIndex)
		{
			short share;
			Marshal.ThrowExceptionForHR(pPageInWF(pInterface, PageIndex, out share));
			// Only -1, the COM VARIANT_BOOL true value, maps to true; 0 returns false, and so does
			// any other value such as 1.
			return share == -1;
		}

		[SecuritySafeCritical]
		public void SetMetaData(string Name, object Value)
		{
			// The managed value is converted to a Variant for the call, and the variant is cleared
			// once the native side has used it.
			var variant_Value = Variant.ToVariant(Value);
			Marshal.ThrowExceptionForHR(pSetMetaData(pInterface, Name, variant_Value));
			variant_Value.Clear();
		}

		[SecuritySafeCritical]
		public object GetMetaData(string Name)
		{
			Variant Value;
			Marshal.ThrowExceptionForHR(pGetMetaData(pInterface, Name, out Value));
			// ToObject runs before Clear, so the returned object is taken from the variant while
			// it still holds the value.
			var value = Value.ToObject();
			Value.Clear();
			return value;
		}

		/// <summary>
		/// Follows the same read, convert and clear steps as GetMetaData, but through a separate
		/// native slot.
		/// </summary>
		[SecuritySafeCritical]
		public object QueryWFParam(string Name)
		{
			Variant Value;
			Marshal.ThrowExceptionForHR(pQueryWFParam(pInterface, Name, out Value));
			var value = Value.ToObject();
			Value.Clear();
			return value;
		}

		/// <summary>
		/// Returns the step's type and, through out parameters, its interaction flag and identifier
		/// string; for example, a native flag of -1 sets UserInteractive to true and 0 sets it to
		/// false.
		/// </summary>
		[SecuritySafeCritical]
		public WFSTEP_TYPE QueryStepInfo(int StepIndex, out bool UserInteractive, out string StepIID)
		{
			short share;
			WFSTEP_TYPE StepID;
			// StepIID is filled directly by the BSTR marshaler, and the flag goes into the local
			// share so it can be changed into a bool.
			Marshal.ThrowExceptionForHR(pQueryStepInfo(pInterface, StepIndex, out share, out StepIID, out StepID));
			UserInteractive = share == -1;
			return StepID;
		}

		[SecuritySafeCritical]
		public void PrintBarcode()
		{
			Marshal.ThrowExceptionForHR(pPrintBarcode(pInterface));
		}

		/// <summary>
		/// When the call returns, FileName holds the string the native side wrote back, which can
		/// differ from the one passed in.
		/// </summary>
		[SecuritySafeCritical]
		public void SaveBarcode(ref string FileName)
		{
			Marshal.ThrowExceptionForHR(pSaveBarcode(pInterface, ref FileName));
		}

		/// <summary>
		/// The severity is passed straight through the out parameter; no conversion or check
		/// happens here.
		/// </summary>
		[SecuritySafeCritical]
		public void QueryInfoTagsSeverity(out WFSEVERITY WFISeverity)
		{
			Marshal.ThrowExceptionForHR(pQueryInfoTagsSeverity(pInterface, out WFISeverity));
		}

		/// <summary>
		/// Works like PageInWF and reads the flag the same way, but the page is chosen by UniqueID
		/// instead of its position.
		/// </summary>
		[SecuritySafeCritical]
		public bool PageInWFByID(int UniqueID)
		{
			short share;
			Marshal.ThrowExceptionForHR(pPageInWFByID(pInterface, UniqueID, out share));
			return share == -1;
		}

		[SecuritySafeCritical]
		public void GetWFSteps(out WFSteps Steps)
		{
			IntPtr Steps_ptr;
			Marshal.ThrowExceptionForHR(pGetWFSteps(pInterface, out Steps_ptr));
			// A zero pointer gives null instead of a wrapper; a non-zero pointer is wrapped with
			// addref false, so no extra AddRef is made on it.
			Steps = Steps_ptr == IntPtr.Zero ? null : new WFSteps(Steps_ptr,false);
		}

		[SecuritySafeCritical]
		public void GetWFObjects(out WFObjects Objects)
		{
			IntPtr Objects_ptr;
			Marshal.ThrowExceptionForHR(pGetWFObjects(pInterface, out Objects_ptr));
			// The same zero-to-null rule and addref false wrapping as GetWFSteps apply to the
			// objects collection.
			Objects = Objects_ptr == IntPtr.Zero ? null : new WFObjects(Objects_ptr,false);
		}

		[SecuritySafeCritical]
		public void GetWFInfoTags(out WFInfoTags InfoTags)
		{
			IntPtr InfoTags_ptr;
			Marshal.ThrowExceptionForHR(pGetWFInfoTags(pInterface, out InfoTags_ptr));
			// The same zero-to-null rule and addref false wrapping apply to the info tags
			// collection.
			InfoTags = InfoTags_ptr == IntPtr.Zero ? null : new WFInfoTags(InfoTags_ptr,false);
		}

		/// <summary>
		/// Each read of this property makes a new native call and marshals a new array; caching the
		/// result avoids repeated calls inside loops.
		/// </summary>
		public string [] AvailableWFStepCLSIDs
		{
			[SecuritySafeCritical]
			get
			{
				string [] CLSIDs;
				Marshal.ThrowExceptionForHR(pGetAvailableWFStepCLSIDs(pInterface, out CLSIDs));
				return CLSIDs;
			}
		}

		/// <summary>
		/// Adds a step identified by StepCLSID and returns its wrapper through Step, or null if the
		/// native side returns a zero pointer.
		/// </summary>
		[SecuritySafeCritical]
		public void AddWFStep(string StepCLSID, out WFStep Step)
		{
			IntPtr Step_ptr;
			Marshal.ThrowExceptionForHR(pAddWFStep(pInterface, StepCLSID, out Step_ptr));
			Step = Step_ptr == IntPtr.Zero ? null : new WFStep(Step_ptr,false);
		}

		/// <summary>
		/// Mirrors AddWFStep for workflow objects, with the same zero-to-null rule and addref false
		/// wrapping.
		/// </summary>
		[SecuritySafeCritical]
		public void AddWFObject(string ObjectCLSID, out WFObject Object)
		{
			IntPtr Object_ptr;
			Marshal.ThrowExceptionForHR(pAddWFObject(pInterface, ObjectCLSID, out Object_ptr));
			Object = Object_ptr == IntPtr.Zero ? null : new WFObject(Object_ptr,false);
		}

		/// <summary>
		/// The native call receives both strings together, so the file name and the friendly name
		/// are saved in one operation.
		/// </summary>
		[SecuritySafeCritical]
		public void Save(string FileName, string FriendlyName)
		{
			Marshal.ThrowExceptionForHR(pSave(pInterface, FileName, FriendlyName));
		}

		/// <summary>
		/// A native flag of -1 reads as true; every other value, including 1, reads as false.
		/// </summary>
		public bool BarcodeCompatible
		{
			[SecuritySafeCritical]
			get
			{
				short share;
				Marshal.ThrowExceptionForHR(pGetBarcodeCompatible(pInterface, out share));
				return share == -1;
			}
		}

		/// <summary>
		/// This getter has no cache, so every read of FileName is a separate native call.
		/// </summary>
		public string FileName
		{
			[SecuritySafeCritical]
			get
			{
				string FileName;
				Marshal.ThrowExceptionForHR(pGetFileName(pInterface, out FileName));
				return FileName;
			}
		}

		/// <summary>
		/// Both accessors call native code directly; reading after a set returns whatever the
		/// native side now reports, not a stored copy of the assigned value.
		/// </summary>
		public string FriendlyName
		{
			[SecuritySafeCritical]
			get
			{
				string Name;
				Marshal.ThrowExceptionForHR(pGetFriendlyName(pInterface, out Name));
				return Name;
			}
			[SecuritySafeCritical]
			set
			{
				Marshal.ThrowExceptionForHR(pSetFriendlyName(pInterface, value));
			}
		}

		public WFORIGIN Origin
		{
			[SecuritySafeCritical]
			get
			{
				WFORIGIN Origin;
				Marshal.ThrowExceptionForHR(pGetOrigin(pInterface, out Origin));
				return Origin;
			}
		}

		/// <summary>
		/// Each access makes a native call, so using StepCount as a loop bound around QueryStepInfo
		/// calls native code once per check.
		/// </summary>
		public int StepCount
		{
			[SecuritySafeCritical]
			get
			{
				int Count;
				Marshal.ThrowExceptionForHR(pGetStepCount(pInterface, out Count));
				return Count;
			}
		}
	}
}
