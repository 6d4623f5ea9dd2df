/*
 * Declares a read-only COM dual interface for one info record. It holds text, token, numeric code,
 * severity and ID, plus links to an IWFObject and an IWFStep. Instances come from IWFInfoTags and
 * from the FireWorkflowInfo callback. No member has a setter, so the record cannot be changed
 * through this interface.
 */
namespace DormeTra.RendaVan
{
   using System;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   
   
   /// <summary>
   /// The TypeLibrary version of COM Interface IWFInfoTag.
   /// </summary>
   [Guid("40AEDCC1-D30F-4CDC-BD02-120BF8FFD2B3")]
   [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [ComImport]
   internal interface IWFInfoTag
   {
      
      /// <summary>
      /// DispId 0 makes the text the default value, so late-bound callers that use the object as a
      /// value get this string.
      /// </summary>
      string InfoText
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(0)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }
      
      string InfoToken
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }
      
      int Code
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(2)]
         get;
      }
      
      WFSEVERITY Severity
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(3)]
         get;
      }
      
      int UniqueID
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(4)]
         get;
      }
      
      IWFObject WFObject
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(5)]
         get;
      }
      
      IWFStep WFStep
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(6)]
         get;
      }
   }
}
