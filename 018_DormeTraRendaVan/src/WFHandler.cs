/*
 * Wraps a native COM-style workflow handler interface for managed callers. The constructor reads
 * the interface's function table into typed delegates. Each public method or property calls one of
 * those slots, turns a failing HRESULT into an exception through Marshal.ThrowExceptionForHR, and
 * wraps any returned interface pointer in a managed wrapper. Boolean values cross the boundary as
 * VARIANT_BOOL, with -1 for true and 0 for false. Notifications come back through the nested
 * IWFHandlerEvents callback, which finds its owning handler through a weak reference and runs the
 * subscriber lists that the public events store in fields. Dispose and the finalizer detach that
 * callback through UnadviseAll.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1657
#pragma warning disable 1591
#pragma warning disable 0108

namespace DormeTra.RendaVan
{
/// <summary>
/// Managed face of one native workflow handler interface pointer, held in pInterface and inherited
/// from CoClass. Every call goes through the delegates read from that pointer's function table, so
/// an instance is only usable after the constructor has filled them.
/// </summary>
public class WFHandler : CoClass
{
	/// <summary>
	/// Function-table slot delegates, one per native method. The constructor assigns them in table
	/// order, and the public wrappers call them with pInterface as the first argument.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GetRunningDelegate                pGetRunning;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GetWFDescInfoDelegate             pGetWFDescInfo;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GetWFProcInfoDelegate             pGetWFProcInfo;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SetWFHOptionDelegate              pSetWFHOption;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GetWFHOptionDelegate              pGetWFHOption;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SetTempParamDelegate              pSetTempParam;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GetTempParamDelegate              pGetTempParam;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ClearTempParamsDelegate           pClearTempParams;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SetWFParamDelegate                pSetWFParam;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GetWFParamDelegate                pGetWFParam;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal CreateWFDelegate                  pCreateWF;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal FinalizeWFDelegate                pFinalizeWF;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal LoadWFDelegate                    pLoadWF;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SaveWFDelegate                    pSaveWF;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal StartWorkflowDelegate             pStartWorkflow;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal StopWorkflowDelegate              pStopWorkflow;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal PauseWorkflowDelegate             pPauseWorkflow;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal UIStepInterventionDelegate        pUIStepIntervention;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal AddPagesByStateDelegate           pAddPagesByState;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal AddPageByIndexDelegate            pAddPageByIndex;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal AddWFInputDelegate                pAddWFInput;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal AddWFOutputDelegate               pAddWFOutput;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal QueryStepSupportDelegate          pQueryStepSupport;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal RemoveAllWFObjectsDelegate        pRemoveAllWFObjects;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GetWFProgressDelegate             pGetWFProgress;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SetWindowHandleDelegate           pSetWindowHandle;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GetWindowHandleDelegate           pGetWindowHandle;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal CreateNewWFDelegate               pCreateNewWF;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Get_NewEnumDelegate               pGet_NewEnum;
	
	/// <summary>
	/// Subscriber lists for the public events. The event accessors combine delegates into these
	/// fields, and IWFHandlerEvents reads them back when the native side raises a notification.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal WorkflowBeginHandler              pWorkflowBegin;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal WorkflowEndHandler                pWorkflowEnd;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal WorkflowInfoHandler               pWorkflowInfo;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal EnterInteractiveModeHandler       pEnterInteractiveMode;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal LeaveInteractiveModeHandler       pLeaveInteractiveMode;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal NewWorkflowObjectHandler          pNewWorkflowObject;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal WorkflowStateChangedHandler       pWorkflowStateChanged;
	
	/// <summary>
	/// Exposes the per-instance function table to the CoClass base so that shared code, such as
	/// reference counting, can reach the same slots.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal override VTable VTable
	{
		get { return vtable; }
	}
	
	/// <summary>
	/// Function table for this instance. The constructor's Initialize call sets it up from the
	/// interface pointer, and its pAddRef entry is used for the optional extra reference.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal VTable vtable = new VTable();
	
	/// <summary>
	/// Takes a raw interface pointer and builds the wrapper. The addref flag says whether this
	/// wrapper should take its own reference. It is false when the pointer came from an out
	/// parameter, whose reference the caller already owns under COM rules. It is true for pointers
	/// that arrive as callback arguments, which the callee does not own.
	/// </summary>
	[SecuritySafeCritical]
	internal WFHandler(IntPtr ptrinterface, bool addref)
	{
		pInterface = ptrinterface;
		// Initialize is asked not to add a reference here. The optional AddRef happens once, after
		// all slots are read, so the pointer is counted at most one extra time.
		IntPtr ptr = vtable.Initialize(pInterface, addref: false);
		// The same ptr is passed by ref to every read, so the assignment order below fixes which
		// native slot each delegate binds to. Inserting, removing or reordering a line would shift
		// every later method onto the wrong slot.
		pGetRunning = vtable.ReadFunction<GetRunningDelegate>(ref ptr);
		pGetWFDescInfo = vtable.ReadFunction<GetWFDescInfoDelegate>(ref ptr);
		pGetWFProcInfo = vtable.ReadFunction<GetWFProcInfoDelegate>(ref ptr);
		pSetWFHOption = vtable.ReadFunction<SetWFHOptionDelegate>(ref ptr);
		pGetWFHOption = vtable.ReadFunction<GetWFHOptionDelegate>(ref ptr);
		pSetTempParam = vtable.ReadFunction<SetTempParamDelegate>(ref ptr);
		pGetTempParam = vtable.ReadFunction<GetTempParamDelegate>(ref ptr);
		pClearTempParams = vtable.ReadFunction<ClearTempParamsDelegate>(ref ptr);
		pSetWFParam = vtable.ReadFunction<SetWFParamDelegate>(ref ptr);
		pGetWFParam = vtable.ReadFunction<GetWFParamDelegate>(ref ptr);
		pCreateWF = vtable.ReadFunction<CreateWFDelegate>(ref ptr);
		pFinalizeWF = vtable.ReadFunction<FinalizeWFDelegate>(ref ptr);
		pLoadWF = vtable.ReadFunction<LoadWFDelegate>(ref ptr);
		pSaveWF = vtable.ReadFunction<SaveWFDelegate>(ref ptr);
		pStartWorkflow = vtable.ReadFunction<StartWorkflowDelegate>(ref ptr);
		pStopWorkflow = vtable.ReadFunction<StopWorkflowDelegate>(ref ptr);
		pPauseWorkflow = vtable.ReadFunction<PauseWorkflowDelegate>(ref ptr);
		pUIStepIntervention = vtable.ReadFunction<UIStepInterventionDelegate>(ref ptr);
		pAddPagesByState = vtable.ReadFunction<AddPagesByStateDelegate>(ref ptr);
		pAddPageByIndex = vtable.ReadFunction<AddPageByIndexDelegate>(ref ptr);
		pAddWFInput = vtable.ReadFunction<AddWFInputDelegate>(ref ptr);
		pAddWFOutput = vtable.ReadFunction<AddWFOutputDelegate>(ref ptr);
		pQueryStepSupport = vtable.ReadFunction<QueryStepSupportDelegate>(ref ptr);
		pRemoveAllWFObjects = vtable.ReadFunction<RemoveAllWFObjectsDelegate>(ref ptr);
		pGetWFProgress = vtable.ReadFunction<GetWFProgressDelegate>(ref ptr);
		pSetWindowHandle = vtable.ReadFunction<SetWindowHandleDelegate>(ref ptr);
		pGetWindowHandle = vtable.ReadFunction<GetWindowHandleDelegate>(ref ptr);
		pCreateNewWF = vtable.ReadFunction<CreateNewWFDelegate>(ref ptr);
		pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref ptr);
		// Only when the caller asked for it does the wrapper take a reference of its own, keeping
		// the native object alive for the wrapper's lifetime.
		if (addref)
		{
			vtable.pAddRef(pInterface);
		}
		// One callback object per handler. It is created eagerly so that the event accessors,
		// Dispose and the finalizer can use it without a null check, until Dispose clears it.
		pIWFHandlerEvents = new IWFHandlerEvents(this);
	}
	
	/// <summary>
	/// Native slot signatures. Each takes the interface pointer first and returns an HRESULT as
	/// int. String parameters go through NativeBstrMarshaler, and short parameters carry
	/// VARIANT_BOOL values.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int AddPageByIndexDelegate([In] IntPtr pInterface, [In] int PageIndex);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int AddPagesByStateDelegate([In] IntPtr pInterface, [In] int PageStateFlagSet, [In] int PageStateFlagNotSet);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int AddWFInputDelegate([In] IntPtr pInterface, [In] Variant InputObj, [In] Variant ImgPageList);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int AddWFOutputDelegate([In] IntPtr pInterface, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string FileName, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string ConverterName);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int ClearTempParamsDelegate([In] IntPtr pInterface);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int CreateNewWFDelegate([In] IntPtr pInterface, out IntPtr WFDescInfo);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int CreateWFDelegate([In] IntPtr pInterface, [In] int WFType, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string InLinkTypeIID, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string OutLinkTypeIID);
	
	/// <summary>
	/// Public event signature. The handler argument is a fresh wrapper over the pointer the native
	/// side passed in, not the WFHandler that was subscribed.
	/// </summary>
	public delegate void EnterInteractiveModeHandler(WFHandler Handler, int StepIndex);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int FinalizeWFDelegate([In] IntPtr pInterface, [In] short ApplyTempParams, out IntPtr WFDescInfo);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int GetRunningDelegate([In] IntPtr pInterface, out short Running);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int GetTempParamDelegate([In] IntPtr pInterface, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string Name, out Variant Value);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int GetWFDescInfoDelegate([In] IntPtr pInterface, out IntPtr WFDescInfo);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int GetWFHOptionDelegate([In] IntPtr pInterface, out int Option);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int GetWFParamDelegate([In] IntPtr pInterface, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string Name, out Variant pValue);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int GetWFProcInfoDelegate([In] IntPtr pInterface, out IntPtr WFProcInfo);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int GetWFProgressDelegate([In] IntPtr pInterface, out IntPtr WFProgress);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int GetWindowHandleDelegate([In] IntPtr pInterface, out IntPtr Handle);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int Get_NewEnumDelegate([In] IntPtr pInterface, out IntPtr pEnum);
	
	public delegate void LeaveInteractiveModeHandler(WFHandler Handler, int StepIndex);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int LoadWFDelegate([In] IntPtr pInterface, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string FileName, out IntPtr WFDescInfo);
	
	/// <summary>
	/// Besides the handler and step index, subscribers receive the newly created workflow object,
	/// wrapped with its own reference, or null when the native pointer is zero.
	/// </summary>
	public delegate void NewWorkflowObjectHandler(WFHandler Handler, WFObject Object, int StepIndex);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int PauseWorkflowDelegate([In] IntPtr pInterface, [In] short SyncMode);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int QueryStepSupportDelegate([In] IntPtr pInterface, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string clsid, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string IID, out short Supported);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int RemoveAllWFObjectsDelegate([In] IntPtr pInterface);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int SaveWFDelegate([In] IntPtr pInterface, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string FileName);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int SetTempParamDelegate([In] IntPtr pInterface, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string Name, [In] Variant Value, [In] short ForceUse);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int SetWFHOptionDelegate([In] IntPtr pInterface, [In] int value);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int SetWFParamDelegate([In] IntPtr pInterface, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string Name, [In] Variant Value);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int SetWindowHandleDelegate([In] IntPtr pInterface, [In] IntPtr value);
	
	/// <summary>
	/// SyncMode is a VARIANT_BOOL, and the process-info result comes back as a raw interface
	/// pointer that the managed wrapper wraps.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int StartWorkflowDelegate([In] IntPtr pInterface, [In] short SyncMode, [In] WFPROCMODE procMode, out IntPtr WFProcInfo);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int StopWorkflowDelegate([In] IntPtr pInterface);
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[SuppressUnmanagedCodeSecurity]
	internal delegate int UIStepInterventionDelegate([In] IntPtr pInterface, [In] int StepIndex, [In] UISTEP_IVMODE Mode);
	
	public delegate void WorkflowBeginHandler(WFHandler Handler);
	
	public delegate void WorkflowEndHandler(WFHandler Handler);
	
	public delegate void WorkflowInfoHandler(WFHandler Handler, WFSEVERITY Severity, WFInfoTag Info);
	
	public delegate void WorkflowStateChangedHandler(WFHandler Handler, WFEXEC_STATE State);
	
	/// <summary>
	/// Fetches the description info from the native handler. A zero pointer yields null rather than
	/// a wrapper around nothing.
	/// </summary>
	[SecuritySafeCritical]
	public void GetWFDescInfo(out WFDescInfo WFDescInfo)
	{
		IntPtr WFDescInfo2;
		// A failed HRESULT throws here, so the out value below is only set after a successful
		// call.
		Marshal.ThrowExceptionForHR(pGetWFDescInfo(pInterface, out WFDescInfo2));
		// The out pointer already carries a reference for the caller, so the wrapper is built with
		// addref false to avoid counting it twice.
		WFDescInfo = ((WFDescInfo2 == IntPtr.Zero) ? null : new WFDescInfo(WFDescInfo2, addref: false));
	}
	
	/// <summary>
	/// Same pattern as GetWFDescInfo, but for the process-info object. The result is null when the
	/// native side returns a zero pointer.
	/// </summary>
	[SecuritySafeCritical]
	public void GetWFProcInfo(out WFProcInfo WFProcInfo)
	{
		IntPtr WFProcInfo2;
		Marshal.ThrowExceptionForHR(pGetWFProcInfo(pInterface, out WFProcInfo2));
		WFProcInfo = ((WFProcInfo2 == IntPtr.Zero) ? null : new WFProcInfo(WFProcInfo2, addref: false));
	}
	
	/// <summary>
	/// Converts the managed value to a Variant, passes it together with ForceUse as a VARIANT_BOOL,
	/// then clears the local Variant after the call returns.
	/// </summary>
	[SecuritySafeCritical]
	public void SetTempParam(string Name, object Value, bool ForceUse)
	{
		Variant Value2 = Variant.ToVariant(Value);
		// true becomes -1 and false becomes 0. For example, SetTempParam("x", 5, true) sends
		// ForceUse as (short)-1.
		Marshal.ThrowExceptionForHR(pSetTempParam(pInterface, Name, Value2, (short)(ForceUse ? (-1) : 0)));
		// Clearing the local Variant releases whatever ToVariant allocated for the value, such as
		// a string or an interface. The native side was only handed it as an in parameter.
		Value2.Clear();
	}
	
	/// <summary>
	/// Reads a named temporary parameter. The out Variant is converted to a managed object before
	/// being cleared, so the returned object does not depend on the native storage.
	/// </summary>
	[SecuritySafeCritical]
	public object GetTempParam(string Name)
	{
		Marshal.ThrowExceptionForHR(pGetTempParam(pInterface, Name, out var Value));
		// ToObject must run before Clear, because Clear releases the storage the conversion reads
		// from.
		object @object = Value.ToObject();
		Value.Clear();
		return @object;
	}
	
	[SecuritySafeCritical]
	public void ClearTempParams()
	{
		// Drops the temporary parameters on the native side. Whether FinalizeWF still sees them
		// afterwards is decided there.
		Marshal.ThrowExceptionForHR(pClearTempParams(pInterface));
	}
	
	/// <summary>
	/// Same conversion and cleanup as SetTempParam, but without a force flag, for the workflow's
	/// own named parameters.
	/// </summary>
	[SecuritySafeCritical]
	public void SetWFParam(string Name, object Value)
	{
		Variant Value2 = Variant.ToVariant(Value);
		Marshal.ThrowExceptionForHR(pSetWFParam(pInterface, Name, Value2));
		Value2.Clear();
	}
	
	/// <summary>
	/// Mirrors GetTempParam for workflow parameters. The value is converted first, then the out
	/// Variant is cleared.
	/// </summary>
	[SecuritySafeCritical]
	public object GetWFParam(string Name)
	{
		Marshal.ThrowExceptionForHR(pGetWFParam(pInterface, Name, out var pValue));
		object @object = pValue.ToObject();
		pValue.Clear();
		return @object;
	}
	
	/// <summary>
	/// Both type strings are passed through as BSTRs unchanged. No format check happens on the
	/// managed side.
	/// </summary>
	[SecuritySafeCritical]
	public void CreateWF(int WFType, string InLinkTypeIID, string OutLinkTypeIID)
	{
		Marshal.ThrowExceptionForHR(pCreateWF(pInterface, WFType, InLinkTypeIID, OutLinkTypeIID));
	}
	
	/// <summary>
	/// Finalizes the workflow definition, sending ApplyTempParams as a VARIANT_BOOL, and wraps the
	/// returned description, or gives null for a zero pointer.
	/// </summary>
	[SecuritySafeCritical]
	public void FinalizeWF(bool ApplyTempParams, out WFDescInfo WFDescInfo)
	{
		IntPtr WFDescInfo2;
		// true is sent as -1 and false as 0, so FinalizeWF(true, out d) passes (short)-1.
		Marshal.ThrowExceptionForHR(pFinalizeWF(pInterface, (short)(ApplyTempParams ? (-1) : 0), out WFDescInfo2));
		WFDescInfo = ((WFDescInfo2 == IntPtr.Zero) ? null : new WFDescInfo(WFDescInfo2, addref: false));
	}
	
	/// <summary>
	/// Loads a workflow definition from FileName and returns its description, wrapped without an
	/// extra reference because the out pointer is already owned.
	/// </summary>
	[SecuritySafeCritical]
	public void LoadWF(string FileName, out WFDescInfo WFDescInfo)
	{
		IntPtr WFDescInfo2;
		Marshal.ThrowExceptionForHR(pLoadWF(pInterface, FileName, out WFDescInfo2));
		WFDescInfo = ((WFDescInfo2 == IntPtr.Zero) ? null : new WFDescInfo(WFDescInfo2, addref: false));
	}
	
	/// <summary>
	/// FileName goes to the native side as a BSTR. Any failure the native call reports in its
	/// HRESULT surfaces as an exception.
	/// </summary>
	[SecuritySafeCritical]
	public void SaveWF(string FileName)
	{
		Marshal.ThrowExceptionForHR(pSaveWF(pInterface, FileName));
	}
	
	/// <summary>
	/// Starts execution. SyncMode is sent as a VARIANT_BOOL, and the process-info pointer that
	/// comes back becomes a wrapper, or null when it is zero.
	/// </summary>
	[SecuritySafeCritical]
	public void StartWorkflow(bool SyncMode, WFPROCMODE procMode, out WFProcInfo WFProcInfo)
	{
		IntPtr WFProcInfo2;
		// SyncMode true is passed as -1. The Running property's summary ties its meaning to runs
		// started asynchronously.
		Marshal.ThrowExceptionForHR(pStartWorkflow(pInterface, (short)(SyncMode ? (-1) : 0), procMode, out WFProcInfo2));
		WFProcInfo = ((WFProcInfo2 == IntPtr.Zero) ? null : new WFProcInfo(WFProcInfo2, addref: false));
	}
	
	/// <summary>
	/// Calls the native stop slot. Any failing HRESULT becomes an exception.
	/// </summary>
	[SecuritySafeCritical]
	public void StopWorkflow()
	{
		Marshal.ThrowExceptionForHR(pStopWorkflow(pInterface));
	}
	
	/// <summary>
	/// SyncMode is converted exactly as in StartWorkflow, with -1 for true and 0 for false.
	/// </summary>
	[SecuritySafeCritical]
	public void PauseWorkflow(bool SyncMode)
	{
		Marshal.ThrowExceptionForHR(pPauseWorkflow(pInterface, (short)(SyncMode ? (-1) : 0)));
	}
	
	/// <summary>
	/// StepIndex and Mode are passed to the native side unchanged.
	/// </summary>
	[SecuritySafeCritical]
	public void UIStepIntervention(int StepIndex, UISTEP_IVMODE Mode)
	{
		Marshal.ThrowExceptionForHR(pUIStepIntervention(pInterface, StepIndex, Mode));
	}
	
	/// <summary>
	/// The two masks are forwarded as given. Their meaning as set and not-set page state flags is
	/// decided natively.
	/// </summary>
	[SecuritySafeCritical]
	public void AddPagesByState(int PageStateFlagSet, int PageStateFlagNotSet)
	{
		Marshal.ThrowExceptionForHR(pAddPagesByState(pInterface, PageStateFlagSet, PageStateFlagNotSet));
	}
	
	/// <summary>
	/// PageIndex is forwarded unchecked, so range errors can only come back as a failing HRESULT.
	/// </summary>
	[SecuritySafeCritical]
	public void AddPageByIndex(int PageIndex)
	{
		Marshal.ThrowExceptionForHR(pAddPageByIndex(pInterface, PageIndex));
	}
	
	/// <summary>
	/// Both arguments are turned into Variants for the call, and both are cleared once it returns.
	/// </summary>
	[SecuritySafeCritical]
	public void AddWFInput(object InputObj, [Optional] object ImgPageList)
	{
		// Each argument gets its own Variant, so each must be cleared separately after the call.
		Variant InputObj2 = Variant.ToVariant(InputObj);
		Variant ImgPageList2 = Variant.ToVariant(ImgPageList);
		Marshal.ThrowExceptionForHR(pAddWFInput(pInterface, InputObj2, ImgPageList2));
		InputObj2.Clear();
		ImgPageList2.Clear();
	}
	
	/// <summary>
	/// Both strings go as BSTRs through NativeBstrMarshaler. No conversion beyond that happens
	/// here.
	/// </summary>
	[SecuritySafeCritical]
	public void AddWFOutput(string FileName, string ConverterName)
	{
		Marshal.ThrowExceptionForHR(pAddWFOutput(pInterface, FileName, ConverterName));
	}
	
	/// <summary>
	/// Asks whether a step identified by clsid and IID is supported. Only the VARIANT_BOOL true
	/// value counts as yes.
	/// </summary>
	[SecuritySafeCritical]
	public bool QueryStepSupport(string clsid, string IID)
	{
		Marshal.ThrowExceptionForHR(pQueryStepSupport(pInterface, clsid, IID, out var Supported));
		// Only -1 maps to true. A native result of 1, or any other nonzero value besides -1, would
		// read as false.
		return Supported == -1;
	}
	
	/// <summary>
	/// Calls the native slot with no arguments. A failure raises through ThrowExceptionForHR.
	/// </summary>
	[SecuritySafeCritical]
	public void RemoveAllWFObjects()
	{
		Marshal.ThrowExceptionForHR(pRemoveAllWFObjects(pInterface));
	}
	
	/// <summary>
	/// Wraps the progress object returned by the native side without an extra reference. A zero
	/// pointer gives null.
	/// </summary>
	[SecuritySafeCritical]
	public void GetWFProgress(out WFProgress WFProgress)
	{
		IntPtr WFProgress2;
		Marshal.ThrowExceptionForHR(pGetWFProgress(pInterface, out WFProgress2));
		WFProgress = ((WFProgress2 == IntPtr.Zero) ? null : new WFProgress(WFProgress2, addref: false));
	}
	
	/// <summary>
	/// Same out-pointer handling as LoadWF and FinalizeWF, for a freshly created workflow
	/// description.
	/// </summary>
	[SecuritySafeCritical]
	public void CreateNewWF(out WFDescInfo WFDescInfo)
	{
		IntPtr WFDescInfo2;
		Marshal.ThrowExceptionForHR(pCreateNewWF(pInterface, out WFDescInfo2));
		WFDescInfo = ((WFDescInfo2 == IntPtr.Zero) ? null : new WFDescInfo(WFDescInfo2, addref: false));
	}
	
	/// <summary>
	/// Check if the workflow is running when started asynchronously.
	/// </summary>
	public bool Running
	{
		// Every read makes a native call, so the value reflects the moment of the read and is not
		// cached.
		[SecuritySafeCritical]
		get
		{
			Marshal.ThrowExceptionForHR(pGetRunning(pInterface, out var Running));
			// Treats only VARIANT_BOOL -1 as running. Zero and any other value read as false.
			return Running == -1;
		}
	}
	
	/// <summary>
	/// Gets or sets option values set for this object.
	/// </summary>
	public int WFHOption
	{
		// The option value is passed straight through as an int in both directions. This wrapper
		// does no validation or caching.
		[SecuritySafeCritical]
		get
		{
			Marshal.ThrowExceptionForHR(pGetWFHOption(pInterface, out var Option));
			return Option;
		}
		[SecuritySafeCritical]
		set
		{
			Marshal.ThrowExceptionForHR(pSetWFHOption(pInterface, value));
		}
	}
	
	/// <summary>
	/// Gets or sets the window handle for sending window message notification.
	/// </summary>
	public IntPtr WindowHandle
	{
		// The handle is returned as the raw native value, with no wrapping or ownership attached.
		[SecuritySafeCritical]
		get
		{
			Marshal.ThrowExceptionForHR(pGetWindowHandle(pInterface, out var Handle));
			return Handle;
		}
		// Stores the window handle on the native side. The summary says it is used for window
		// message notification.
		[SecuritySafeCritical]
		set
		{
			Marshal.ThrowExceptionForHR(pSetWindowHandle(pInterface, value));
		}
	}
	
	/// <summary>
	/// Shared callback used by every event accessor. Dispose and the finalizer set it to null after
	/// detaching it.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IWFHandlerEvents pIWFHandlerEvents;
	
	/// <summary>
	/// An event that fires every time that the workflow begins to work.]
	/// </summary>
	public event WorkflowBeginHandler OnWorkflowBegin
	{
		// The subscriber is added to the list before Advise is called, so a notification arriving
		// right after advising already sees it.
		add
		{
			pWorkflowBegin = (WorkflowBeginHandler)Delegate.Combine(pWorkflowBegin, value);
			// Advise is called on every add, including for a second event on the same handler.
			// What repeated calls do is up to the Callback base class.
			pIWFHandlerEvents.Advise(this);
		}
		// The subscriber is taken out of the list first and then Unadvise is called, on every
		// remove.
		remove
		{
			pWorkflowBegin = (WorkflowBeginHandler)Delegate.Remove(pWorkflowBegin, value);
			pIWFHandlerEvents.Unadvise(this);
		}
	}
	
	/// <summary>
	/// An event that fires every time that the workflow terminates.]
	/// </summary>
	public event WorkflowEndHandler OnWorkflowEnd
	{
		// Same accessor pattern as OnWorkflowBegin: combine into pWorkflowEnd, then Advise, and on
		// remove, Remove followed by Unadvise.
		add
		{
			pWorkflowEnd = (WorkflowEndHandler)Delegate.Combine(pWorkflowEnd, value);
			pIWFHandlerEvents.Advise(this);
		}
		remove
		{
			pWorkflowEnd = (WorkflowEndHandler)Delegate.Remove(pWorkflowEnd, value);
			pIWFHandlerEvents.Unadvise(this);
		}
	}
	
	/// <summary>
	/// An event that fires every time that some workflow information is to be passed
	/// to the host.]
	/// </summary>
	public event WorkflowInfoHandler OnWorkflowInfo
	{
		// Same accessor pattern. Subscribers also receive the severity and an info tag wrapped
		// with its own reference.
		add
		{
			pWorkflowInfo = (WorkflowInfoHandler)Delegate.Combine(pWorkflowInfo, value);
			pIWFHandlerEvents.Advise(this);
		}
		remove
		{
			pWorkflowInfo = (WorkflowInfoHandler)Delegate.Remove(pWorkflowInfo, value);
			pIWFHandlerEvents.Unadvise(this);
		}
	}
	
	/// <summary>
	/// An event that fires every time that the workflow enters the interactive mode,
	/// mainly for windowed UI operations and only for synchronous execution.]
	/// </summary>
	public event EnterInteractiveModeHandler OnEnterInteractiveMode
	{
		// Same accessor pattern, over pEnterInteractiveMode.
		add
		{
			pEnterInteractiveMode = (EnterInteractiveModeHandler)Delegate.Combine(pEnterInteractiveMode, value);
			pIWFHandlerEvents.Advise(this);
		}
		remove
		{
			pEnterInteractiveMode = (EnterInteractiveModeHandler)Delegate.Remove(pEnterInteractiveMode, value);
			pIWFHandlerEvents.Unadvise(this);
		}
	}
	
	/// <summary>
	/// An event that fires the time the workflow leaves the interactive mode,
	/// mainly for windowed UI operations and for synchronous execution.]
	/// </summary>
	public event LeaveInteractiveModeHandler OnLeaveInteractiveMode
	{
		// Same accessor pattern, over pLeaveInteractiveMode.
		add
		{
			pLeaveInteractiveMode = (LeaveInteractiveModeHandler)Delegate.Combine(pLeaveInteractiveMode, value);
			pIWFHandlerEvents.Advise(this);
		}
		remove
		{
			pLeaveInteractiveMode = (LeaveInteractiveModeHandler)Delegate.Remove(pLeaveInteractiveMode, value);
			pIWFHandlerEvents.Unadvise(this);
		}
	}
	
	/// <summary>
	/// An event that is notified every time that a new WF object (that is, a workflow unit)
	/// is created by the workflow - The application could then furhter configure this object if needed.]
	/// </summary>
	public event NewWorkflowObjectHandler OnNewWorkflowObject
	{
		// Same accessor pattern, over pNewWorkflowObject.
		add
		{
			pNewWorkflowObject = (NewWorkflowObjectHandler)Delegate.Combine(pNewWorkflowObject, value);
			pIWFHandlerEvents.Advise(this);
		}
		remove
		{
			pNewWorkflowObject = (NewWorkflowObjectHandler)Delegate.Remove(pNewWorkflowObject, value);
			pIWFHandlerEvents.Unadvise(this);
		}
	}
	
	/// <summary>
	/// An event that is notified every time the workflow state has changed.
	/// </summary>
	public event WorkflowStateChangedHandler OnWorkflowStateChanged
	{
		// Same accessor pattern, over pWorkflowStateChanged.
		add
		{
			pWorkflowStateChanged = (WorkflowStateChangedHandler)Delegate.Combine(pWorkflowStateChanged, value);
			pIWFHandlerEvents.Advise(this);
		}
		remove
		{
			pWorkflowStateChanged = (WorkflowStateChangedHandler)Delegate.Remove(pWorkflowStateChanged, value);
			pIWFHandlerEvents.Unadvise(this);
		}
	}
	
	/// <summary>
	/// Dispose()
	/// This function is used for releasing interface
	/// </summary>
	[SecuritySafeCritical]
	public override void Dispose()
	{
		// The null check and the reset below let Dispose, a second Dispose and the finalizer each
		// run UnadviseAll at most once.
		if (pIWFHandlerEvents != null)
		{
			pIWFHandlerEvents.UnadviseAll(this);
			pIWFHandlerEvents = null;
		}
		// Subscriptions are detached before base.Dispose runs, so the callback is unhooked while
		// the interface is still held.
		base.Dispose();
	}
	
	/// <summary>
	/// Finalizer path. It detaches the callback in the same way as Dispose but does not call
	/// base.Dispose.
	/// </summary>
	[SecuritySafeCritical]
	~WFHandler()
	{
		if (pIWFHandlerEvents != null)
		{
			pIWFHandlerEvents.UnadviseAll(this);
			pIWFHandlerEvents = null;
		}
	}
	
	/// <summary>
	/// Managed implementation of the native event sink. It builds a function table from its own
	/// methods and forwards each native notification to the owning WFHandler's subscriber lists.
	/// </summary>
	[Guid("9C9816D9-4520-4912-9AD3-2C24932C851B")]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class IWFHandlerEvents : Callback
	{
		/// <summary>
		/// Native table layout: three IUnknown slots followed by the seven notification slots. A C#
		/// struct is laid out sequentially by default, so the field order here is the order native
		/// code expects.
		/// </summary>
		internal struct VTABLE : IVTable
		{
			/// <summary>
			/// The three IUnknown slots are not set in CreateInterface. The IVTable setters below
			/// expose them so the base class can fill them.
			/// </summary>
			public IntPtr pQueryInterface;
			
			public IntPtr pAddRef;
			
			public IntPtr pRelease;
			
			/// <summary>
			/// Notification slots. Their order must match the native event interface, because
			/// native code calls them by position.
			/// </summary>
			public IntPtr pWorkflowBegin;
			
			public IntPtr pWorkflowEnd;
			
			public IntPtr pWorkflowInfo;
			
			public IntPtr pEnterInteractiveMode;
			
			public IntPtr pLeaveInteractiveMode;
			
			public IntPtr pNewWorkflowObject;
			
			public IntPtr pWorkflowStateChanged;
			
			/// <summary>
			/// These setters are the only way the IVTable contract lets outside code write the
			/// IUnknown slots of this struct.
			/// </summary>
			public void SetQueryInterface(IntPtr ptr)
			{
				pQueryInterface = ptr;
			}
			
			public void SetAddRef(IntPtr ptr)
			{
				pAddRef = ptr;
			}
			
			public void SetRelease(IntPtr ptr)
			{
				pRelease = ptr;
			}
		}
		
		/// <summary>
		/// Native callback signatures. Each receives the sink pointer, the raw handler pointer and
		/// the event data, and returns an HRESULT.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal delegate int EnterInteractiveModeDelegate([In] IntPtr pInterface, [In] IntPtr Handler, [In] int StepIndex);
		
		[SuppressUnmanagedCodeSecurity]
		internal delegate int LeaveInteractiveModeDelegate([In] IntPtr pInterface, [In] IntPtr Handler, [In] int StepIndex);
		
		[SuppressUnmanagedCodeSecurity]
		internal delegate int NewWorkflowObjectDelegate([In] IntPtr pInterface, [In] IntPtr Handler, [In] IntPtr Object, [In] int StepIndex);
		
		[SuppressUnmanagedCodeSecurity]
		internal delegate int WorkflowBeginDelegate([In] IntPtr pInterface, [In] IntPtr Handler);
		
		[SuppressUnmanagedCodeSecurity]
		internal delegate int WorkflowEndDelegate([In] IntPtr pInterface, [In] IntPtr Handler);
		
		[SuppressUnmanagedCodeSecurity]
		internal delegate int WorkflowInfoDelegate([In] IntPtr pInterface, [In] IntPtr Handler, [In] WFSEVERITY Severity, [In] IntPtr Info);
		
		[SuppressUnmanagedCodeSecurity]
		internal delegate int WorkflowStateChangedDelegate([In] IntPtr pInterface, [In] IntPtr Handler, [In] WFEXEC_STATE State);
		
		/// <summary>
		/// These fields keep the delegates that were turned into function pointers reachable.
		/// Without them the garbage collector could collect a delegate while native code still
		/// holds its pointer.
		/// </summary>
		internal WorkflowBeginDelegate pWorkflowBegin;
		
		internal WorkflowEndDelegate pWorkflowEnd;
		
		internal WorkflowInfoDelegate pWorkflowInfo;
		
		internal EnterInteractiveModeDelegate pEnterInteractiveMode;
		
		internal LeaveInteractiveModeDelegate pLeaveInteractiveMode;
		
		internal NewWorkflowObjectDelegate pNewWorkflowObject;
		
		internal WorkflowStateChangedDelegate pWorkflowStateChanged;
		
		/// <summary>
		/// A weak reference, so that the sink does not keep its WFHandler alive. Once the handler
		/// is collected, notifications are dropped.
		/// </summary>
		internal WeakReference<WFHandler> pParent;
		
		/// <summary>
		/// Callback for workflow begin. It looks up the owning handler, runs each subscriber in
		/// turn, and always reports success to the native caller.
		/// </summary>
		internal int WorkflowBegin([In] IntPtr pInterface, [In] IntPtr Handler)
		{
			// If the parent has been collected, target stays null and the method returns 0 without
			// calling anyone.
			pParent.TryGetTarget(out var target);
			if (target != null)
			{
				WorkflowBeginHandler workflowBeginHandler = target.pWorkflowBegin;
				if (workflowBeginHandler != null)
				{
					// Subscribers are called one at a time from a copy of the list, so a
					// subscriber that adds or removes a handler does not disturb this pass.
					Delegate[] invocationList = workflowBeginHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						WorkflowBeginHandler workflowBeginHandler2 = (WorkflowBeginHandler)invocationList[i];
						// A defensive skip. Entries taken from GetInvocationList are not expected
						// to be null.
						if (workflowBeginHandler2 == null)
						{
							continue;
						}
						// Each subscriber has its own try block, so an exception from one neither
						// stops the later ones nor reaches the native caller.
						try
						{
							// Each subscriber gets a separate new wrapper with its own reference
							// over the passed pointer. Three subscribers mean three wrappers. A
							// zero pointer is passed on as null.
							workflowBeginHandler2((!(Handler == IntPtr.Zero)) ? new WFHandler(Handler, addref: true) : null);
						}
						catch
						{
						}
					}
				}
			}
			// Always returns 0, the success HRESULT, whether or not any subscriber ran or failed.
			return 0;
		}
		
		/// <summary>
		/// Same dispatch as WorkflowBegin, reading the parent's pWorkflowEnd list.
		/// </summary>
		internal int WorkflowEnd([In] IntPtr pInterface, [In] IntPtr Handler)
		{
			pParent.TryGetTarget(out var target);
			if (target != null)
			{
				WorkflowEndHandler workflowEndHandler = target.pWorkflowEnd;
				if (workflowEndHandler != null)
				{
					Delegate[] invocationList = workflowEndHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						WorkflowEndHandler workflowEndHandler2 = (WorkflowEndHandler)invocationList[i];
						if (workflowEndHandler2 == null)
						{
							continue;
						}
						try
						{
							workflowEndHandler2((!(Handler == IntPtr.Zero)) ? new WFHandler(Handler, addref: true) : null);
						}
						catch
						{
						}
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Same dispatch, but the info pointer is also wrapped with its own reference for each
		/// subscriber, or passed as null when it is zero.
		/// </summary>
		internal int WorkflowInfo([In] IntPtr pInterface, [In] IntPtr Handler, [In] WFSEVERITY Severity, [In] IntPtr Info)
		{
			pParent.TryGetTarget(out var target);
			if (target != null)
			{
				WorkflowInfoHandler workflowInfoHandler = target.pWorkflowInfo;
				if (workflowInfoHandler != null)
				{
					Delegate[] invocationList = workflowInfoHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						WorkflowInfoHandler workflowInfoHandler2 = (WorkflowInfoHandler)invocationList[i];
						if (workflowInfoHandler2 == null)
						{
							continue;
						}
						try
						{
							// The handler and info wrappers are rebuilt for each subscriber, so
							// with two subscribers there are two WFHandler and two WFInfoTag
							// wrappers. Severity is passed through unchanged.
							workflowInfoHandler2((!(Handler == IntPtr.Zero)) ? new WFHandler(Handler, addref: true) : null, Severity, (!(Info == IntPtr.Zero)) ? new WFInfoTag(Info, addref: true) : null);
						}
						catch
						{
						}
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Same dispatch over pEnterInteractiveMode. StepIndex is forwarded as received.
		/// </summary>
		internal int EnterInteractiveMode([In] IntPtr pInterface, [In] IntPtr Handler, [In] int StepIndex)
		{
			pParent.TryGetTarget(out var target);
			if (target != null)
			{
				EnterInteractiveModeHandler enterInteractiveModeHandler = target.pEnterInteractiveMode;
				if (enterInteractiveModeHandler != null)
				{
					Delegate[] invocationList = enterInteractiveModeHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						EnterInteractiveModeHandler enterInteractiveModeHandler2 = (EnterInteractiveModeHandler)invocationList[i];
						if (enterInteractiveModeHandler2 == null)
						{
							continue;
						}
						try
						{
							enterInteractiveModeHandler2((!(Handler == IntPtr.Zero)) ? new WFHandler(Handler, addref: true) : null, StepIndex);
						}
						catch
						{
						}
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Same dispatch over pLeaveInteractiveMode. StepIndex is forwarded as received.
		/// </summary>
		internal int LeaveInteractiveMode([In] IntPtr pInterface, [In] IntPtr Handler, [In] int StepIndex)
		{
			pParent.TryGetTarget(out var target);
			if (target != null)
			{
				LeaveInteractiveModeHandler leaveInteractiveModeHandler = target.pLeaveInteractiveMode;
				if (leaveInteractiveModeHandler != null)
				{
					Delegate[] invocationList = leaveInteractiveModeHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						LeaveInteractiveModeHandler leaveInteractiveModeHandler2 = (LeaveInteractiveModeHandler)invocationList[i];
						if (leaveInteractiveModeHandler2 == null)
						{
							continue;
						}
						try
						{
							leaveInteractiveModeHandler2((!(Handler == IntPtr.Zero)) ? new WFHandler(Handler, addref: true) : null, StepIndex);
						}
						catch
						{
						}
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Same dispatch over pNewWorkflowObject. The object pointer is wrapped with its own
		/// reference for each subscriber.
		/// </summary>
		internal int NewWorkflowObject([In] IntPtr pInterface, [In] IntPtr Handler, [In] IntPtr Object, [In] int StepIndex)
		{
			pParent.TryGetTarget(out var target);
			if (target != null)
			{
				NewWorkflowObjectHandler newWorkflowObjectHandler = target.pNewWorkflowObject;
				if (newWorkflowObjectHandler != null)
				{
					Delegate[] invocationList = newWorkflowObjectHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						NewWorkflowObjectHandler newWorkflowObjectHandler2 = (NewWorkflowObjectHandler)invocationList[i];
						if (newWorkflowObjectHandler2 == null)
						{
							continue;
						}
						try
						{
							// Both the handler and the new object are wrapped with addref true. A
							// zero pointer for either becomes null for that argument only.
							newWorkflowObjectHandler2((!(Handler == IntPtr.Zero)) ? new WFHandler(Handler, addref: true) : null, (!(Object == IntPtr.Zero)) ? new WFObject(Object, addref: true) : null, StepIndex);
						}
						catch
						{
						}
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Same dispatch over pWorkflowStateChanged. The State value is passed through unchanged.
		/// </summary>
		internal int WorkflowStateChanged([In] IntPtr pInterface, [In] IntPtr Handler, [In] WFEXEC_STATE State)
		{
			pParent.TryGetTarget(out var target);
			if (target != null)
			{
				WorkflowStateChangedHandler workflowStateChangedHandler = target.pWorkflowStateChanged;
				if (workflowStateChangedHandler != null)
				{
					Delegate[] invocationList = workflowStateChangedHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						WorkflowStateChangedHandler workflowStateChangedHandler2 = (WorkflowStateChangedHandler)invocationList[i];
						if (workflowStateChangedHandler2 == null)
						{
							continue;
						}
						try
						{
							workflowStateChangedHandler2((!(Handler == IntPtr.Zero)) ? new WFHandler(Handler, addref: true) : null, State);
						}
						catch
						{
						}
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Only records the parent weakly. The function table is built later, in CreateInterface.
		/// </summary>
		[SecuritySafeCritical]
		internal IWFHandlerEvents(WFHandler parent)
		{
			pParent = new WeakReference<WFHandler>(parent);
		}
		
		/// <summary>
		/// Builds the native function table from this object's instance methods and hands it to the
		/// base class through CreateInterface(vTable).
		/// </summary>
		[SecuritySafeCritical]
		internal override void CreateInterface()
		{
			// Starts from default, so every slot not assigned below, including the three IUnknown
			// slots, begins as a zero pointer.
			VTABLE vTable = default(VTABLE);
			// Each assignment stores the delegate in its field and takes its function pointer in
			// one step, so the stored delegate is the same one the pointer was made from.
			vTable.pWorkflowBegin = Marshal.GetFunctionPointerForDelegate(pWorkflowBegin = WorkflowBegin);
			vTable.pWorkflowEnd = Marshal.GetFunctionPointerForDelegate(pWorkflowEnd = WorkflowEnd);
			vTable.pWorkflowInfo = Marshal.GetFunctionPointerForDelegate(pWorkflowInfo = WorkflowInfo);
			vTable.pEnterInteractiveMode = Marshal.GetFunctionPointerForDelegate(pEnterInteractiveMode = EnterInteractiveMode);
			vTable.pLeaveInteractiveMode = Marshal.GetFunctionPointerForDelegate(pLeaveInteractiveMode = LeaveInteractiveMode);
			vTable.pNewWorkflowObject = Marshal.GetFunctionPointerForDelegate(pNewWorkflowObject = NewWorkflowObject);
			vTable.pWorkflowStateChanged = Marshal.GetFunctionPointerForDelegate(pWorkflowStateChanged = WorkflowStateChanged);
			// Passes the filled table to the Callback base overload, which receives both the
			// IUnknown and notification slots in one struct.
			CreateInterface(vTable);
		}
	}
}
}
