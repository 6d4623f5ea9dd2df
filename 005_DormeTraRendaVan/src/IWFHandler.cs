/*
 * Declares the managed view of a COM dual interface that creates, loads, saves, finalizes and runs
 * workflow descriptions, and that hands out the related interfaces. IWFDescInfo comes from
 * WFDescInfo, FinalizeWF, LoadWF and CreateNewWF, IWFProcInfo from WFProcInfo and StartWorkflow,
 * and IWFProgress from its own property. Parameters sit at two levels: temporary ones
 * (SetTempParam, GetTempParam, ClearTempParams) and workflow ones (SetWFParam, GetWFParam). Both
 * levels are keyed by a BSTR name and hold VARIANT values. Member order fixes the vtable layout,
 * so inserting or reordering entries would send calls to the wrong native method.
 */
namespace DormeTra.RendaVan
{
   using System;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   
   
   /// <summary>
   /// The TypeLibrary version of COM Interface IWFHandler.
   /// </summary>
   [Guid("12649BF1-5BBC-434D-A2F5-C6195D2909C3")]
   [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [ComImport]
   internal interface IWFHandler
   {
      
      bool Running
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(0)]
         [return: MarshalAs(UnmanagedType.VariantBool)]
         get;
      }
      
      IWFDescInfo WFDescInfo
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1)]
         get;
      }
      
      IWFProcInfo WFProcInfo
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(2)]
         get;
      }
      
      /// <summary>
      /// A plain 32-bit integer that is read and written through one DispId, and the interface
      /// defines no named values for it.
      /// </summary>
      int WFHOption
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(3)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(3)]
         [param: In()]
         set;
      }
      
      /// <summary>
      /// ForceUse passes as a VARIANT_BOOL, and Value travels as a VARIANT like the other parameter
      /// setters, so a null reference arrives as VT_EMPTY.
      /// </summary>
      [DispId(4)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void SetTempParam([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Struct)] object Value, [In()] [MarshalAs(UnmanagedType.VariantBool)] bool ForceUse);
      
      [DispId(5)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Struct)]
      object GetTempParam([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
      
      [DispId(6)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void ClearTempParams();
      
      [DispId(7)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void SetWFParam([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Struct)] object Value);
      
      [DispId(8)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Struct)]
      object GetWFParam([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
      
      /// <summary>
      /// WFType is a bare int, while both link type arguments are passed as BSTR strings.
      /// </summary>
      [DispId(9)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void CreateWF([In()] int WFType, [In()] [MarshalAs(UnmanagedType.BStr)] string InLinkTypeIID, [In()] [MarshalAs(UnmanagedType.BStr)] string OutLinkTypeIID);
      
      /// <summary>
      /// Takes a VARIANT_BOOL flag and returns the same description interface type that LoadWF and
      /// CreateNewWF return.
      /// </summary>
      [DispId(10)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      IWFDescInfo FinalizeWF([In()] [MarshalAs(UnmanagedType.VariantBool)] bool ApplyTempParams);
      
      [DispId(11)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      IWFDescInfo LoadWF([In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
      
      [DispId(12)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void SaveWF([In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
      
      /// <summary>
      /// Returns the same IWFProcInfo type the WFProcInfo property exposes, with SyncMode as a
      /// VARIANT_BOOL and procMode as an enum passed by value.
      /// </summary>
      [DispId(13)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      IWFProcInfo StartWorkflow([In()] [MarshalAs(UnmanagedType.VariantBool)] bool SyncMode, [In()] WFPROCMODE procMode);
      
      [DispId(14)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void StopWorkflow();
      
      [DispId(15)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void PauseWorkflow([In()] [MarshalAs(UnmanagedType.VariantBool)] bool SyncMode);
      
      [DispId(16)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void UIStepIntervention([In()] int StepIndex, [In()] UISTEP_IVMODE Mode);
      
      /// <summary>
      /// Both flag sets are plain ints, so callers that build them from enum flags must cast them
      /// to int first.
      /// </summary>
      [DispId(17)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void AddPagesByState([In()] int PageStateFlagSet, [In()] int PageStateFlagNotSet);
      
      [DispId(18)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void AddPageByIndex([In()] int PageIndex);
      
      /// <summary>
      /// ImgPageList carries OptionalAttribute. When a C# caller leaves it out, Type.Missing is
      /// passed, which reaches COM as the standard missing-argument VARIANT.
      /// </summary>
      [DispId(19)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void AddWFInput([In()] [MarshalAs(UnmanagedType.Struct)] object InputObj, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object ImgPageList);
      
      [DispId(20)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void AddWFOutput([In()] [MarshalAs(UnmanagedType.BStr)] string FileName, [In()] [MarshalAs(UnmanagedType.BStr)] string ConverterName);
      
      [DispId(21)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.VariantBool)]
      bool QueryStepSupport([In()] [MarshalAs(UnmanagedType.BStr)] string clsid, [In()] [MarshalAs(UnmanagedType.BStr)] string IID);
      
      [DispId(22)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void RemoveAllWFObjects();
      
      IWFProgress WFProgress
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(23)]
         get;
      }
      
      /// <summary>
      /// IntPtr keeps the handle pointer-sized, so one declaration fits both 32-bit and 64-bit
      /// processes.
      /// </summary>
      System.IntPtr WindowHandle
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(24)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(24)]
         [param: In()]
         set;
      }
      
      [DispId(25)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      IWFDescInfo CreateNewWF();
      
      /// <summary>
      /// This is the same standard enumerator member as on IWFDescInfo: DispId -4, with a marshaler
      /// that turns IEnumVARIANT into an IEnumerator for foreach.
      /// </summary>
      [DispId(-4)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler"+
          ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50" +
          "a3a")]
      System.Collections.IEnumerator GetEnumerator();
   }
}
