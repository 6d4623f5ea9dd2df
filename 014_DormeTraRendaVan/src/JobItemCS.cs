using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection.Emit;
using System.Security.Permissions;
using System.Security;
using System.Xml.Linq;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Event sink for the task. The vtable is IUnknown-based, so slot order follows declaration
    /// order; reordering or inserting members breaks native callers.
    /// </summary>
    [ComImport]
    [Guid("F363611E-2CBB-40FB-AC99-ABD4B00A2B53")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOCRJobItemEvents
    {
        /// <summary>
        /// Fired even when the task fails, so completion handling must not assume success.
        /// </summary>
        void Done();
        void NewObject();
        void Progress();
        /// <summary>
        /// Strings cross as BSTRs through the custom marshaler. The out Result carries the parent
        /// job item's result as XML.
        /// </summary>
        void NeedResult([In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string JobItemID, [Out][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string Result);
        /// <summary>
        /// Given this job item's ID, the handler returns the parent job item's ID.
        /// </summary>
        void NeedParent([In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string JobItemID, [Out][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string ParentJobItemID);
        /// <summary>
        /// The out delegate is built by a custom marshaler rather than the runtime's default
        /// interface marshaling.
        /// </summary>
        void NeedDelegate([In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string JobItemCLSID, [Out][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DelegateJobItemMarshaler")] out DelegateJobItem JobItem);
        /// <summary>
        /// Returns the text decrypted according to the current profile.
        /// </summary>
        void DecryptText([In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Text, [Out][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string Result);
        /// <summary>
        /// Takes no input; the handler returns the profile's file name.
        /// </summary>
        void NeedProfile([Out][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string Profile);
    }

    /// <summary>
    /// Dual interface: the vtable order of methods and the property getter must match the native
    /// definition, so members cannot be reordered.
    /// </summary>
    [ComImport]
    [Guid("79A74CA5-1087-4FE1-A0E7-8279D9B73505")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOCRJobItem
    {
        /// <summary>
        /// Sets the start point for the input document. The XElement is converted by a custom
        /// marshaler.
        /// </summary>
        void SetXML([In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.XElementMarshaler")] XElement XMLNode);
        /// <summary>
        /// Error is the total error count. HRESULTs and Errors come from SAFEARRAYs; Errors is
        /// declared two-dimensional. ResponseFile is trigger output XML that can feed the next job
        /// item.
        /// </summary>
        void GetResult(out int Error, [Out][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out int[] HRESULTs, [Out][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string[,] Errors, [Out][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string ResponseFile);
        /// <summary>
        /// Read-only document from which the outcome is retrieved.
        /// </summary>
        Document Document
        {
            // The return value is marshaled through the document marshaler in a separate assembly,
            // so that assembly must be resolvable at call time.
            [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DocumentMarshaler, DormeTra.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]
            get;
        }
        /// <summary>
        /// Starts the task manually with the given engine and document, as for re-engine. The
        /// caller still releases the document after this call. CleanUp must follow every Run.
        /// </summary>
        void Run([In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.EngineMarshaler, DormeTra.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] Engine Engine,
                 [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DocumentMarshaler, DormeTra.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] Document Document);
        /// <summary>
        /// Parent job items must be pinged repeatedly instead of loop-waiting, which would block
        /// the UI. If KickIdle is false, the bridge suspends idle processing. Going longer than
        /// TimeOutMilSec without a kick counts as unresponsive.
        /// </summary>
        void Ping([In][MarshalAs(UnmanagedType.VariantBool)] bool KickIdle, [In] int TimeOutMilSec);
        /// <summary>
        /// Frees memory that otherwise stays held until the engine self-destructs, so repeated runs
        /// keep growing. The object destroys itself here, so no further calls on it are allowed.
        /// </summary>
        void CleanUp();
    }

    // Comments transferred from idl to csharp
    #region Comments transferred from idl to csharp
    // OCRJobItem Events

    // <summary>
    // This event is fired when the task has been finished.
    // NOTE: this event is always fired even if the task fails.
    // </summary>
    // <remarks>
    // void Done();

    //<summary>
    //This event is fired when the task has been created.
    //Any COM object can be created, but its operation is limited.
    //</summary>
    //<remarks>
    //void NewObject();

    //<summary>
    //This event is fired as a progress indication of the task.
    //</summary>
    //<remarks>
    //void Progress();

    //<summary>
    //This event is fired that the delegate need a result from the parent job item.
    //The delegate should provide the corresponding parent job item's ID.
    //</summary>
    //<remarks>
    //void NeedResult([in] BSTR* JobItemID, [out] BSTR* Result) 
    //[in] BSTR* JobItemID: The ID of the job item.
    //[out] BSTR* Result: The result is returned in XML.

    //<summary>
    //This event is fired that the delegate need the parent job item's ID.
    //The delegate should provide its self job item's ID.
    //</summary>
    //<remarks>
    //void NeedParent([in] BSTR* JobItemID, [out] BSTR* ParentJobItemID) 
    //[in] BSTR* JobItemID: The ID of the job item.
    //[out] BSTR* ParentJobItemID: The parent ID is returned.

    //<summary>
    //This event is fired that the delegate need the parent engine delegate to create a corresponding delegate.
    //The delegate must be passed to the parent.
    //</summary>
    //<remarks>
    //void NeedDelegate([in] BSTR* JobItemCLSID, [out] IOCRDelegateJobItem** JobItem)
    //[in] BSTR* JobItemCLSID: The CLSID of the corresponding delegate.
    //[out] IOCRDelegateJobItem** JobItem: The corresponding delegate.

    //<summary>
    //This event is fired that the delegate need to decrypt the text according the current profile. 
    //</summary>
    //<remarks>
    //void DecryptText([in] BSTR* Text, [out] BSTR* Result)
    //[in] BSTR* Text: The text to be decrypted.
    //[out] BSTR* Result: The result is returned.

    //<summary>
    //This event is fired that the delegate need to acquire the current profile. 
    //</summary>
    //<remarks>
    //void NeedProfile([out] BSTR* Profile)
    //[out] BSTR* Profile: The file name of the profile.

    // OCRJobItem Interface

    // <summary>
    // Set the start point. 
    // </summary>
    // <param name="v"> [in] V_XMLNODE* v: The start point for the input document. </param>
    // <remarks>
    // void SetXML([in] V_XMLNODE* v);

    // <summary>
    // The outcome of the task can be retrieved through this method. 
    // </summary>
    // <param name="Error"> [out] long* Error: The total count of errors. </param>
    // <param name="HRESULTs"> [out] SAFEARRAY(long)* HRESULTs: The array of returned errors. </param>
    // <param name="Errors"> [out] SAFEARRAY(BSTR)* Errors: The array of returned error messages. </param>
    // <param name="ResponseFile"> [out] BSTR* ResponseFile: The Trigger output XML which can be used as a input for next job item. </param>
    //
    // <remarks>
    // void GetResult([out] long* Error, [out] SAFEARRAY(long)* HRESULTs, [out] SAFEARRAY(BSTR)* Errors, [out] BSTR* ResponseFile) 

    // <summary>
    // This property gets the document to be retrieved outcome. 
    // </summary>
    // <param name="v"> [out, retval] IOCRDocument** v: This document interface is obtained. </param>
    // <remarks>
    // IOCRDocument* Document

    // <summary>
    // This method activates this task manually with a document.
    // This method is used to do re-engine etc.
    // </summary>
    // <param name="Engine"> [in] IOCREngine* Engine: Pass the engine object as input. </param>
    // <param name="Document"> [in] IOCRDocument** Document: Pass the document object as input.
    // Please note that you should release this object outside yourself after invoking this method.</param>
    // <remarks>
    // void Run([in] IOCREngine* Engine, [in] IOCRDocument* Document)

    // <summary>
    // The ping mechanism is necessary, since the delegate jobitems in this COM server are
    // actually actors on the bridge (also in-process) COM server and the COM will never
    // know when those actors have finished their work.
    // The obvious loop-wait is not nice because it will block all UI and proceeding.
    // If you do have any parent jobitem, you need to inform your parent jobitem via Ping()
    // all the time - you can just set the KickIdle to be true.
    // </summary>
    // <param name="KickIdle"> [in] VARIANT_BOOL* KickIdle: If this parameter is reset, the bridge COM will suspend
    //                         the idle operation. </param>
    // <param name="TimeOutMilSec"> [in] long* TimeOutMilSec: If you doesn't kick the idle for the time-out period,
    //                              system decides you are playing the sick game. </param>
    //
    // <remarks>
    // void Ping([in] VARIANT_BOOL* KickIdle, [in] long* TimeOutMilSec)

    // <summary>
    // This method is used to clean up memory taken by an OCR Delegate
    // This methods must be called after every Run().
    // Since the internal engine hails reference counting we are cleaning up
    // in OLE release function, which will only be fired when engine is self-destructed.
    // If you are running a loop and do it repeatly, memory runs high and high.
    // there has no way for engine to guess you are done.
    // and there often exists a resource issue.
    // Besides, this task object will destroy itself in this method, so you cannot do anything
    // on it after invoking this method.
    // </summary>
    // <remarks>
    // void CleanUp();
    #endregion
}
