/*
 * Declares the managed view of a COM dual interface that describes one workflow: names, step
 * count, page checks, metadata, barcode actions, and collections of steps, objects and info tags.
 * Calls on a reference obtained from COM pass through the runtime's interop layer to the native
 * object, and no managed code runs here. Strings travel as BSTRs, bools as VARIANT_BOOLs and
 * untyped values as VARIANTs. Child collections come back as further COM interfaces (IWFSteps,
 * IWFObjects, IWFInfoTags). Member order fixes the vtable slots of the dual interface, so
 * reordering or inserting members would route calls to the wrong native method.
 */
namespace DormeTra.RendaVan
{
   using System;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   
   
   /// <summary>
   /// The TypeLibrary version of COM Interface IWFDescInfo.
   /// </summary>
   [Guid("9116C619-54EA-4CE2-8AF2-263E919C81E4")]
   [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [ComImport]
   internal interface IWFDescInfo
   {
      
      /// <summary>
      /// DispId 0 makes this the default member for late-bound callers, and the getter and setter
      /// share that DispId, told apart only as property get versus put.
      /// </summary>
      string FriendlyName
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(0)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(0)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         set;
      }
      
      string FileName
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }
      
      WFORIGIN Origin
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(2)]
         get;
      }
      
      int StepCount
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(3)]
         get;
      }
      
      /// <summary>
      /// The result is converted from a COM VARIANT_BOOL to a .NET bool, as it is for every bool
      /// member of this interface.
      /// </summary>
      [DispId(4)]
      [return: MarshalAs(UnmanagedType.VariantBool)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      bool PageInWF([In()] int PageIndex);
      
      bool BarcodeCompatible
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(5)]
         [return: MarshalAs(UnmanagedType.VariantBool)]
         get;
      }
      
      /// <summary>
      /// Value is passed as a VARIANT, so it may be a boxed primitive, a string or a COM object
      /// that interop can convert, and a null reference arrives as VT_EMPTY.
      /// </summary>
      [DispId(6)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void SetMetaData([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Struct)] object Value);
      
      [DispId(7)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Struct)]
      object GetMetaData([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
      
      [DispId(8)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Struct)]
      object QueryWFParam([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
      
      /// <summary>
      /// The step kind is the return value, while the interactive flag, as a VARIANT_BOOL, and the
      /// interface ID text, as a BSTR, come back through out parameters filled by the callee.
      /// </summary>
      [DispId(9)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      WFSTEP_TYPE QueryStepInfo([In()] int StepIndex, [Out()] [MarshalAs(UnmanagedType.VariantBool)] out bool UserInteractive, [Out()] [MarshalAs(UnmanagedType.BStr)] out string StepIID);
      
      [DispId(10)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void PrintBarcode();
      
      /// <summary>
      /// FileName is in/out, so the callee receives the caller's string and may hand back a
      /// different BSTR, which replaces the variable's value after the call.
      /// </summary>
      [DispId(11)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void SaveBarcode([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string FileName);
      
      /// <summary>
      /// Unlike the other read members, the severity comes back through an out parameter rather
      /// than a return value, so the call returns void to managed code.
      /// </summary>
      [DispId(12)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void QueryInfoTagsSeverity(out WFSEVERITY WFISeverity);
      
      [DispId(13)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.VariantBool)]
      bool PageInWFByID([In()] int UniqueID);
      
      IWFSteps WFSteps
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(14)]
         get;
      }
      
      IWFObjects WFObjects
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(15)]
         get;
      }
      
      IWFInfoTags WFInfoTags
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(16)]
         get;
      }
      
      /// <summary>
      /// The SAFEARRAY of BSTRs is marshaled into a new managed string array on each read, so
      /// changing that array does not change the COM object.
      /// </summary>
      string[] AvailableWFStepCLSIDs
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(17)]
         [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)]
         get;
      }
      
      [DispId(18)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      IWFStep AddWFStep([In()] [MarshalAs(UnmanagedType.BStr)] string StepCLSID);
      
      [DispId(19)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      IWFObject AddWFObject([In()] [MarshalAs(UnmanagedType.BStr)] string ObjectCLSID);
      
      [DispId(20)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      void Save([In()] [MarshalAs(UnmanagedType.BStr)] string FileName, [In()] [MarshalAs(UnmanagedType.BStr)] string FriendlyName);
      
      /// <summary>
      /// DispId -4 is the standard enumerator member, and the custom marshaler wraps the returned
      /// IEnumVARIANT as an IEnumerator so foreach can walk the object. The marshaler's assembly
      /// must load at run time or the call fails.
      /// </summary>
      [DispId(-4)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler"+
          ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50" +
          "a3a")]
      System.Collections.IEnumerator GetEnumerator();
   }
}
