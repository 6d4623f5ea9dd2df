/*
 * Declares a COM dual collection of IWFInfoTag entries, which callers can read by enumeration, by
 * position through the indexer, or by Count. The collection has no add or remove members, so it
 * can only be read through this interface.
 */
namespace DormeTra.RendaVan
{
   using System;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   
   
   /// <summary>
   /// The TypeLibrary version of COM Interface IWFInfoTags.
   /// </summary>
   [Guid("75E97FD9-A9F6-4195-A08B-781403565E78")]
   [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [ComImport]
   internal interface IWFInfoTags
   {
      
      /// <summary>
      /// DispId -4 plus the custom marshaler let foreach walk the collection as an IEnumerator over
      /// the native IEnumVARIANT.
      /// </summary>
      [DispId(-4)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler"+
          ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50" +
          "a3a")]
      System.Collections.IEnumerator GetEnumerator();
      
      /// <summary>
      /// The indexer uses DispId 0, the default member, so late-bound code can index the collection
      /// directly with an int position.
      /// </summary>
      IWFInfoTag this[[In()] int __unnamed000]
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(0)]
         get;
      }
      
      int Count
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1)]
         get;
      }
   }
}
