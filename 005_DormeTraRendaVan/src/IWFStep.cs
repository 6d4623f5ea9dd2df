/*
 * Declares the imported dual COM interface for one step. It exposes a read-only name, unique ID,
 * image stream, state, parameter array and class ID, plus a string-keyed indexer that reads and
 * writes VARIANT values. Early-bound calls use vtable slots in declaration order, so members must
 * keep their order.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    #region IWFStep

    [ComImport]
    [Guid("CC9D2F3E-E9D8-4749-8FF4-224EA4569BF5")]
    [ComVisible(true)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(4288)]
    internal interface IWFStep
    {
        string Name { [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
  
        int UniqueID { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
  
        /// <summary>
        /// Returned as a COM IStream from System.Runtime.InteropServices.ComTypes, read through its
        /// Read and Seek methods rather than as a .NET Stream.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IStream Image { [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        WFEXEC_STATE State { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// A SAFEARRAY of VT_RECORD entries is converted into a new managed WFPARAMETER array on
        /// each get.
        /// </summary>
        WFPARAMETER[] Parameters { [DispId(5)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] get; }
 
        /// <summary>
        /// The default member (DispId 0) has both accessors. Values cross as VARIANTs, so reads
        /// return boxed objects and writes accept any type the marshaler can convert to a VARIANT.
        /// </summary>
        object this[[In, MarshalAs(UnmanagedType.BStr)] string __unnamed000] { [DispId(0)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In][param: MarshalAs(UnmanagedType.Struct)] set; }
  
        string ClassID { [DispId(6)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    #endregion
}
