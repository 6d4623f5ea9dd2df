/*
 * Declares a COM dual interface for one workflow object. It exposes a name, ID, hidden flag, class
 * ID, a parameter list, and named values that are read and written through a string indexer.
 * IWFDescInfo.AddWFObject, IWFInfoTag.WFObject and the FireNewWorkflowObject callback all hand out
 * this type.
 */
namespace DormeTra.RendaVan
{
   using System;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   
   
   /// <summary>
   /// The TypeLibrary version of COM Interface IWFObject.
   /// </summary>
   [Guid("71213527-6B3A-4C9D-A558-9F68825E1266")]
   [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [ComImport]
   internal interface IWFObject
   {
      
      string Name
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }
      
      int UniqueID
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(2)]
         get;
      }
      
      bool Hidden
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(3)]
         [return: MarshalAs(UnmanagedType.VariantBool)]
         get;
      }
      
      /// <summary>
      /// The SAFEARRAY of WFPARAMETER records is marshaled into a new managed array on each read,
      /// so editing its elements changes only that copy.
      /// </summary>
      WFPARAMETER[] Parameters
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(4)]
         [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD)]
         get;
      }
      
      /// <summary>
      /// A string-keyed indexer on DispId 0, the default member, whose getter and setter both use
      /// that DispId and pass values as VARIANTs in both directions.
      /// </summary>
      object this[[In()] [MarshalAs(UnmanagedType.BStr)] string __unnamed000]
      {
         [DispId(0)]
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
         [param: In()]
         [param: MarshalAs(UnmanagedType.Struct)]
         [DispId(0)]
         [MethodImpl(MethodImplOptions.InternalCall)]
         set;
      }
      
      string ClassID
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(5)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }
   }
}
