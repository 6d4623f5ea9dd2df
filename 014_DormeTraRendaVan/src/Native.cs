using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// This class provides methods that PowerBuilder uses to implement a JobItem,
    /// abstracting COM intricacies a bit.
    /// </summary>
    internal static class Native
    {
        #region Method delegate definitions

        /// <summary>
        /// AddRef method for IUnknown
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate uint AddRefReleaseDelegate(
            [In]IntPtr ptr);

        /// <summary>
        /// Advise method for IConnectionPoint
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int AdviseDelegate(
            [In] IntPtr ptr,            // this
            [In] IntPtr pUnkSink,       // IUnknown
            out UInt32 pdwCookie);      // callback

        /// <summary>
        /// CleanUp method 
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int CleanUpDelegate(
            [In] IntPtr ptr);          // this

        /// <summary>
        /// DecryptText method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int DecryptTextDelegate(
            [In] IntPtr ptr,               // this
            [In,
             MarshalAs(UnmanagedType.CustomMarshaler,
             MarshalTypeRef = typeof(NativeMarshalers.NativeBstrMarshaler))] string Text,
            [MarshalAs(UnmanagedType.CustomMarshaler,
             MarshalTypeRef = typeof(NativeMarshalers.NativeBstrMarshaler))] out string Result);

        /// <summary>
        /// Document method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int DocumentDelegate(
            [In] IntPtr ptr,            // this
            [MarshalAs(
             UnmanagedType.CustomMarshaler,
             MarshalTypeRef=typeof(DocumentMarshaler))]out Document document);

        /// <summary>
        /// Done method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int DoneDelegate(
            [In] IntPtr ptr);          // this

        /// <summary>
        /// EnumConnectionPoints method for IConnectionPointContainer
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int EnumConnectionPointsDelegate(
            [In]IntPtr ptr,             // this
            [In]IntPtr ppEnum);         // enumerator

        /// <summary>
        /// EnumConnections method for IConnectionPoint
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int EnumConnectionsDelegate(
            [In]IntPtr ptr,             // this
            [In]IntPtr ppEnum);        // enumerator

        /// <summary>
        /// FindConnectionPoint method for IConnectionPointContainer
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int FindConnectionPointDelegate(
            [In]IntPtr ptr,             // this
            [In]ref Guid riid,          // IID
            out IntPtr ppCP);           // IConnectionPoint
        
        /// <summary>
        /// GetConnectionInterface method for IConnectionPoint
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int GetConnectionInterfaceDelegate(
            [In]IntPtr ptr,             // this
             [In]IntPtr pIID);          // IID

        /// <summary>
        /// GetConnectionPointContainer method for IConnectionPoint
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int GetConnectionPointContainerDelegate(
            [In]IntPtr ptr,             // this
             [In]IntPtr ppCPC);         // connection point container

        /// <summary>
        /// GetIDsOfNames method for IDispatch
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int GetIDsOfNamesDelegate(
            [In]IntPtr ptr, 
            [In]ref Guid riid, 
            [In]String rgszNames, 
            [In]UInt32 cNames,
            [In]UInt32 lcid, 
            [In]IntPtr rgDispId);

        /// <summary>
        /// GetResult method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int GetResultDelegate(
            [In]IntPtr ptr,             // this
            out Int32 Error,
            [MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(NativeMarshalers.NativeSafeArrayMarshaler))]
            out Int32[] HRESULTs,	// array of all HRESULTs extracted
            [MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(NativeMarshalers.NativeSafeArrayMarshaler))]
            out String[,] Errors,	// array of all Error DescriptionStrings
            [MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]
            out String ResponseFile);	// response file name

        /// <summary>
        /// GetTypeInfoCount method for IDispatch
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int GetTypeInfoCountDelegate(
            [In]IntPtr ptr, 
            [In]IntPtr count);

        /// <summary>
        /// GetTypeInfo method for IDispatch
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int GetTypeInfoDelegate(
            [In]IntPtr ptr, 
            [In]UInt32 iTInfo, 
            [In]UInt32 lcid, 
            [In]IntPtr ppTInfo);

        /// <summary>
        /// Invoke method for IDispatch
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int InvokeDelegate(
            [In]IntPtr ptr, 
            [In]UInt32 dispIdMember, 
            [In]ref Guid riid,
            [In]UInt32 lcid, 
            [In]UInt16 wFlags, 
            [In]IntPtr pDispParams,
            [In]IntPtr pVarResult, 
            [In]IntPtr pExcepInfo, 
            [In]IntPtr uArgErr);

        /// <summary>
        /// NeedDelegate method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int NeedDelegateDelegate(
            [In]IntPtr ptr,             // this
            [In,
              MarshalAs(UnmanagedType.CustomMarshaler,
                MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]
            string JobItemCLSID, 	    // job item CLSID requested
            [MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(DelegateJobItemMarshaler))]
            out DelegateJobItem JobItem); // delegate job item

        /// <summary>
        /// NeedParent method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int NeedParentDelegate(
            [In]IntPtr ptr,             // this
            [In,
              MarshalAs(UnmanagedType.CustomMarshaler,
                MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]
            string JobItemID,           // Job ID requested
            [MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]
         out string ParentJobItemID);   // inherited job ID

        /// <summary>
        /// NeedProfile method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int NeedProfileDelegate(
            [In]IntPtr ptr,             // this
            [MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]
        out string Profile);            // this item's OCR Profile
        
        /// <summary>
        /// NeedResult method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int NeedResultDelegate(
            [In]IntPtr ptr,		// this
            [In,
              MarshalAs(UnmanagedType.CustomMarshaler,
                MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]
            string JobItemID,           // job ID requested
            [MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]
        out string Result);		// result of NEED condition

        /// <summary>
        /// NewObject method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int NewObjectDelegate(
            [In]IntPtr ptr);            // this

        /// <summary>
        /// Ping method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int PingDelegate(
            [In]IntPtr ptr,             // this
            [In]Int16 KickIdle,         // Should engine kick idle
            [In]Int32 TimeOutMilSec);  // How long to wait

        /// <summary>
        /// Progress method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int ProgressDelegate(
            [In]IntPtr ptr);          // this

        /// <summary>
        /// QueryInterface method for IUnknown - normally supplied, 
        /// but can't be for this interface
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int QueryInterfaceDelegate(
            [In]IntPtr ptr,
            [In]ref Guid guid,
            out IntPtr pvObject);

        /// <summary>
        /// Run method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int RunDelegate(
            [In]IntPtr ptr,            // this
            [In,
              MarshalAs(UnmanagedType.CustomMarshaler,
                MarshalTypeRef=typeof(EngineMarshaler))]
            Engine Engine,	       // IEngine
            [In,
              MarshalAs(UnmanagedType.CustomMarshaler,
                MarshalTypeRef=typeof(DocumentMarshaler))]
            Document Document);	       // Document to convert
        
        /// <summary>
        /// SetXML method
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int SetXMLDelegate(
            [In]IntPtr ptr,            // this
            [In,
              MarshalAs(UnmanagedType.CustomMarshaler,
                MarshalTypeRef=typeof(XElementMarshaler)) ]
            System.Xml.Linq.XElement XMLNode);

        /// <summary>
        /// Unadvise method for IConnectionPoint
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int UnadviseDelegate(
            [In]IntPtr ptr,             // this
             [In]uint dwCookie);        // callback
        #endregion

        #region Delegate instances

        // Instantiate (AddRef) Delegates so that the memory stays allocated 
        // that PowerBuilder uses to call the IConnectionPointContainer method.

        /// <summary>
        /// Connection Point Layer Delegate: IConnectionPointContainer.EnumConnectionPoints
        /// </summary>
        internal static Delegate delegateEnumConnectionPoints =
            new EnumConnectionPointsDelegate(EnumConnectionPoints);

        /// <summary>
        /// Connection Point Layer Delegate: IConnectionPointContainer.EnumConnectionPoints - Function pointer
        /// </summary>
        internal static IntPtr pEnumConnectionPoints =
            Marshal.GetFunctionPointerForDelegate(delegateEnumConnectionPoints);

        /// <summary>
        /// Connection Point Layer Delegate: IConnectionPoint.GetConnectionInterface
        /// </summary>
        internal static Delegate delegateGetConnectionInterface =
            new GetConnectionInterfaceDelegate(GetConnectionInterface);

        /// <summary>
        /// Connection Point Layer Delegate: IConnectionPoint.GetConnectionInterface - Function pointer
        /// </summary>
        internal static IntPtr pGetConnectionInterface =
            Marshal.GetFunctionPointerForDelegate(delegateGetConnectionInterface);

        /// <summary>
        /// Connection Point Layer Delegate: IConnectionPoint.GetConnectionPointContainer
        /// method for IConnectionPoint
        /// </summary>
        internal static Delegate delegateGetConnectionPointContainer =
            new GetConnectionPointContainerDelegate(GetConnectionPointContainer);

       /// <summary>
        /// Connection Point Layer Delegate: IConnectionPoint.GetConnectionPointContainer - Function pointer
        /// </summary>
        internal static IntPtr pGetConnectionPointContainer =
            Marshal.GetFunctionPointerForDelegate(delegateGetConnectionPointContainer);

        /// <summary>
        /// Connection Point Layer Delegate: IConnectionPoint.EnumConnections
        /// </summary>
        internal static Delegate delegateEnumConnections =
            new EnumConnectionsDelegate(EnumConnections);

        /// <summary>
        /// Connection Point Layer Delegate: IConnectionPoint.EnumConnections - Function pointer
        /// </summary>
        internal static IntPtr pEnumConnections =
            Marshal.GetFunctionPointerForDelegate(delegateEnumConnections);

        // IDispatch Stubs
        
        // Instantiate (AddRef) Delegates so that the memory stays allocated 
        // that PowerBuilder uses to call the IDispatch methods.

        /// <summary>
        /// Dispatch Layer Delegate: IDispatch.GetTypeInfoCount
        /// </summary>
        internal static Delegate delegateGetTypeInfoCount =
            new GetTypeInfoCountDelegate(GetTypeInfoCount);

        /// <summary>
        /// Dispatch Layer Delegate: IDispatch.GetTypeInfoCount - Function pointer
        /// </summary>
        internal static IntPtr pGetTypeInfoCount =
            Marshal.GetFunctionPointerForDelegate(delegateGetTypeInfoCount);

        /// <summary>
        /// Dispatch Layer Delegate: IDispatch.GetTypeInfo
        /// </summary>
        internal static Delegate delegateGetTypeInfo =
            new GetTypeInfoDelegate(GetTypeInfo);

        /// <summary>
        /// Dispatch Layer Delegate: IDispatch.GetTypeInfo - Function pointer
        /// </summary>
        internal static IntPtr pGetTypeInfo =
            Marshal.GetFunctionPointerForDelegate(delegateGetTypeInfo);

        /// <summary>
        /// Dispatch Layer Delegate: IDispatch.GetIDsOfNames
        /// </summary>
        internal static Delegate delegateGetIDsOfNames =
            new GetIDsOfNamesDelegate(GetIDsOfNames);

        /// <summary>
        /// Dispatch Layer Delegate: IDispatch.GetIDsOfNames - Function pointer
        /// </summary>
        internal static IntPtr pGetIDsOfNames =
            Marshal.GetFunctionPointerForDelegate(delegateGetIDsOfNames);

        /// <summary>
        /// Dispatch Layer Delegate: IDispatch.Invoke
        /// </summary>
        internal static Delegate delegateInvoke =
            new InvokeDelegate(Invoke);

        /// <summary>
        /// Dispatch Layer Delegate: IDispatch.Invoke - Function pointer
        /// </summary>
        internal static IntPtr pInvoke =
            Marshal.GetFunctionPointerForDelegate(delegateInvoke);

        #endregion

        #region Connection Point Layer

        // These methods supply the functionality that PowerBuilder needs
        // for the Connection Point layer. 

        /// <summary>
        /// DON'T IMPLEMENT - this interface method should not be called.
        /// Signature: IConnectionPointContainer.EnumConnectionPoints
        /// </summary>
        internal static int EnumConnectionPoints(
            [In]IntPtr ptr,             // this
            [In]IntPtr ppEnum)          // enumerator
        {
            // Native callers get an HRESULT rather than an exception, because no managed exception
            // may cross the function pointer back into native code. NotImplementedException
            // carries E_NOTIMPL (0x80004001), so callers see the method as not implemented. This
            // stub only exists so the connection point table has a valid address in this slot;
            // pEnumConnectionPoints keeps the delegate reachable for the life of the process.
            return new NotImplementedException().HResult;
        }

        /// <summary>
        /// DON'T IMPLEMENT - this interface method should not be called.
        /// Signature: IConnectionPoint.GetConnectionInterface
        /// </summary>
        internal static int GetConnectionInterface(
            [In]IntPtr ptr,             // this
            [In]IntPtr pIID)            // IID
        {
            // Same E_NOTIMPL reply as the other connection point stubs. Nothing is written through
            // pIID, so callers must not read it after this returns. The static delegate field
            // behind pGetConnectionInterface is what keeps this callable from native code;
            // dropping the field would let the collector free the thunk.
            return new NotImplementedException().HResult;
        }

        /// <summary>
        /// DON'T IMPLEMENT - this interface method should not be called.
        /// Signature: IConnectionPoint.GetConnectionPointContainer
        /// </summary>
        internal static int GetConnectionPointContainer(
            [In]IntPtr ptr,             // this
            [In]IntPtr ppCPC)           // connection point container
        {
            // E_NOTIMPL, and ppCPC is left untouched. A caller that only checks the pointer and
            // not the HRESULT would read whatever it held before, so callers must test the return
            // code first.
            return new NotImplementedException().HResult;
        }

        /// <summary>
        /// DON'T IMPLEMENT - this interface method should not be called.
        /// Signature: IConnectionPoint.EnumConnections
        /// </summary>
        internal static int EnumConnections(
            [In]IntPtr ptr,             // this
            [In]IntPtr ppEnum)          // enumerator
        {
            // E_NOTIMPL, and no enumerator is produced. This method takes the same parameters as
            // EnumConnectionPoints, but it has its own delegate type, and each static field pair
            // must stay matched to its own slot.
            return new NotImplementedException().HResult;
        }
        #endregion

        #region Dispatch Layer

        /// <summary>
        /// DON'T IMPLEMENT - this interface method should not be called 
        /// Signature: IDispatch.GetTypeInfoCount
        /// </summary>
        internal static int GetTypeInfoCount(
            [In]IntPtr ptr, 
            [In]IntPtr count)
        {
            // IDispatch stub. The pointer from pGetTypeInfoCount goes into every table that
            // CreateInterface builds, so all wrapped objects share this one static thunk.
            // E_NOTIMPL means no type information is offered, and count is not written.
            return new NotImplementedException().HResult;
        }

        /// <summary>
        /// DON'T IMPLEMENT - this interface method should not be called.
        /// Signature: IDispatch.GetTypeInfo
        /// </summary>
        internal static int GetTypeInfo(
            [In]IntPtr ptr, 
            [In]uint iTInfo, 
            [In]uint lcid, 
            [In]IntPtr ppTInfo)
        {
            // Returns E_NOTIMPL without touching ppTInfo. iTInfo and lcid are ignored, so every
            // index and locale gets the same reply.
            return new NotImplementedException().HResult;
        }

        /// <summary>
        /// DON'T IMPLEMENT - this interface method should not be called.
        /// Signature: IDispatch.GetIDsOfNames
        /// </summary>
        internal static int GetIDsOfNames(
            [In]IntPtr ptr, 
            [In]ref Guid riid, 
            [In]String rgszNames, 
            [In]UInt32 cNames,
            [In]UInt32 lcid, 
            [In]IntPtr rgDispId)
        {
            // Returns E_NOTIMPL, so names never resolve to dispatch IDs. Callers that bind late by
            // name therefore cannot reach these objects through IDispatch; only early-bound calls
            // through the table work.
            return new NotImplementedException().HResult;
        }

        /// <summary>
        /// DON'T IMPLEMENT - this interface method should not be called.
        /// Signature: IDispatch.Invoke
        /// </summary>
        internal static int Invoke(
            [In]IntPtr ptr,
            [In]uint dispIdMember, 
            [In]ref Guid riid,
            [In]uint lcid, 
            [In]ushort wFlags, 
            [In]IntPtr pDispParams,
            [In]IntPtr pVarResult, 
            [In]IntPtr pExcepInfo, 
            [In]IntPtr uArgErr)
        {
            // Returns E_NOTIMPL for every dispIdMember and wFlags. pVarResult, pExcepInfo and
            // uArgErr are not written, so no result or exception details are ever returned.
            return new NotImplementedException().HResult;
        }
        #endregion

        #region Unknown Layer

        /// <summary>
        /// Helper-method for IUnknown methods that may be called directly -  Not supplied 
        /// by the Interface class for this interface - calls generic
        /// delegate method
        /// </summary>
        /// <param name="ptr">Instance pointer on which this call occurs.</param>
        internal static uint Release(
            [In]IntPtr ptr)             // this
        {
            // If the interface pointer is NULL return 0
            if (ptr == IntPtr.Zero)
            {
                // A null interface yields a count of 0 and touches no memory. This lets marshalers
                // call Release on a conversion result that never came into being.
                return 0;
            }
            
            // Slot 2 of any COM table is IUnknown.Release, after QueryInterface at 0 and AddRef at
            // 1. The call therefore goes to the object's own implementation, native or one built
            // by NativeInterface.
            AddRefReleaseDelegate releaseDelegate = (AddRefReleaseDelegate)
                VTable.ReadFunction<AddRefReleaseDelegate>(ptr, 2);
            // The count returned is whatever the object reports. Once this call drops the last
            // reference, ptr must not be used again.
            return releaseDelegate(ptr);
        }
        /// <summary>
        /// Helper-method for IUnknown methods that may be called directly -  Not supplied 
        /// by the Interface class for this interface -calls generic
        /// delegate method
        /// </summary>
        /// <param name="ptr">Instance pointer on which this call occurs.</param>
        internal static int QueryInterface(
            [In]IntPtr ptr,
            [In]ref Guid guid,
            out IntPtr pvObject)
        {
            // The out value is cleared first, so every exit path, including the null check, leaves
            // a defined pointer.
            pvObject = IntPtr.Zero;
            // With no instance there is nothing to query. E_NOTIMPL is returned instead of reading
            // through a null pointer.
            if (ptr == IntPtr.Zero)
            {
                // A null pointer gives E_NOTIMPL, not E_POINTER. Callers that test for specific
                // codes should expect E_NOTIMPL here.
                return new NotImplementedException().HResult;
            }
            // Slot 0 of every COM table is QueryInterface, so this dispatches to the object's own
            // implementation.
            QueryInterfaceDelegate queryInterface =
                (QueryInterfaceDelegate)VTable.ReadFunction<QueryInterfaceDelegate>(
                ptr, 0);
            // On success the callee has already AddRef'd pvObject. The caller owns that reference
            // and must balance it with Release.
            int hr = queryInterface(ptr, ref guid, out pvObject);
            return hr;
        }

        #endregion
    }
}
