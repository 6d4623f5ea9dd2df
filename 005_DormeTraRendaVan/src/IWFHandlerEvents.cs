/*
 * Declares a callback interface that a sink implements so the COM side can report workflow
 * activity, and each call passes back the IWFHandler that raised it. The interface derives from
 * IUnknown rather than being dual, so calls go through vtable slots in declaration order. Its
 * DispIds take no part in dispatch, which means the method order must match the native interface
 * exactly.
 */
namespace DormeTra.RendaVan
{
   using System;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   
   
   /// <summary>
   /// The TypeLibrary version of COM Interface IWFHandlerEvents.
   /// </summary>
   [Guid("9C9816D9-4520-4912-9AD3-2C24932C851B")]
   [TypeLibType(((short)(TypeLibTypeFlags.FOleAutomation)))]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport]
   internal interface IWFHandlerEvents
   {
      
      [DispId(1)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void FireWorkflowBegin([In()] IWFHandler Handler);
      
      [DispId(2)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void FireWorkflowEnd([In()] IWFHandler Handler);
      
      /// <summary>
      /// Besides the handler, this callback carries a severity value and an IWFInfoTag, the same
      /// type that IWFDescInfo.WFInfoTags holds.
      /// </summary>
      [DispId(3)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void FireWorkflowInfo([In()] IWFHandler Handler, [In()] WFSEVERITY Severity, [In()] IWFInfoTag Info);
      
      [DispId(4)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void FireEnterInteractiveMode([In()] IWFHandler Handler, [In()] int StepIndex);
      
      [DispId(5)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void FireLeaveInteractiveMode([In()] IWFHandler Handler, [In()] int StepIndex);
      
      [DispId(6)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void FireNewWorkflowObject([In()] IWFHandler Handler, [In()] IWFObject Object, [In()] int StepIndex);
      
      [DispId(7)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void FireWorkflowStateChanged([In()] IWFHandler Handler, [In()] WFEXEC_STATE State);
   }
}
