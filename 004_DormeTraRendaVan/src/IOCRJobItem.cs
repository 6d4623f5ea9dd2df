/*
 * Declares the COM contracts for driving a job item, plus native-layout helpers. The dual
 * IOCRJobItem interface is the host-to-item side: the host sets an XML element as configuration,
 * passes engine and document objects through Run, checks the item with Ping, reads an error code,
 * per-task codes, messages and a response file name from GetResult, and resets with CleanUp.
 * IOCRJobItemEvents is the item-to-host side, an IUnknown-based callback set that reports
 * completion and progress and asks the host for results, parent IDs, delegate items, decrypted
 * text and a profile through out parameters. Managed types cross the boundary through custom
 * marshalers named by string.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// 任務單元自動化介面
    /// </summary>
    [ComImport]
    [Guid("79A74CA5-1087-4FE1-A0E7-8279D9B73505")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOCRJobItem
    {
        /// <summary>
        /// 設定委派任務單元的設定檔
        /// </summary>
        /// <param name="XMLNode">設定檔元素</param>
        void SetXML([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.XElementMarshaler")] XElement XMLNode);
        /// <summary>
        /// 取得任務處理結果
        /// </summary>
        /// <param name="Error">錯誤代碼(全部正確為0)</param>
        /// <param name="HRESULTs">任務錯誤代碼列表</param>
        /// <param name="Errors">任務錯誤訊息列表</param>
        /// <param name="ResponseFile">回應檔(檔名依設定檔名稱變更)</param>
        void GetResult(out int Error, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out int[] HRESULTs, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out string[,] Errors, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out string ResponseFile);
        /// <summary>
        /// 檔案物件
        /// </summary>
        Document Document
        {
            // When the getter is called, the runtime hands the native pointer it returns to the
            // marshaler named here, and that marshaler turns it into a managed Document. The
            // string is an assembly-qualified type name, so it must match the deployed marshaler
            // assembly's name and public key token exactly. If the type cannot be resolved, the
            // failure shows up when the property is read, not when the interface is loaded.
            [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DocumentMarshaler, DormeTra.NET.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]
            get;
        }
        /// <summary>
        /// 委派執行前置作業
        /// </summary>
        /// <param name="Engine">引擎物件</param>
        /// <param name="Document">檔案物件</param>
        void Run([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.EngineMarshaler, DormeTra.NET.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] Engine Engine, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DocumentMarshaler, DormeTra.NET.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] Document Document);
        /// <summary>
        /// 檢查委派是否正常
        /// </summary>
        /// <param name="KickIdle">是否呼叫Ole32.dll的CoFreeUnusedLibrariesEx</param>
        /// <param name="TimeOutMilSec">逾時毫秒數</param>
        void Ping([In] Int16 KickIdle, [In] Int32 TimeOutMilSec);
        /// <summary>
        /// 清除任務狀態
        /// </summary>
        void CleanUp();
    }
    /// <summary>
    /// 任務單元事件綁定介面
    /// </summary>
    [ComImport]
    [Guid("F363611E-2CBB-40FB-AC99-ABD4B00A2B53")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOCRJobItemEvents
    {
        /// <summary>
        /// 當任務完成時發生的事件
        /// </summary>
        void Done();
        /// <summary>
        /// 產生新功能時發生的事件
        /// </summary>
        void NewObject();
        /// <summary>
        /// 回報作業進度時發生的事件
        /// </summary>
        void Progress();
        /// <summary>
        /// 需要相依功能時發生的事件
        /// </summary>
        /// <param name="JobItemID">任務單元ID</param>
        /// <param name="Result">相依結果</param>
        void NeedResult([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]string JobItemID, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out string Result);
        /// <summary>
        /// 需要父層功能時發生的事件
        /// </summary>
        /// <param name="JobItemID">任務單元ID</param>
        /// <param name="ParentJobItemID">父層功能ID</param>
        void NeedParent([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]string JobItemID, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out string ParentJobItemID);
        /// <summary>
        /// 需要委派依賴時發生的事件
        /// </summary>
        /// <param name="JobItemCLSID">任務單元 CLSID</param>
        /// <param name="JobItem">任務單元物件</param>
        void NeedDelegate([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]string JobItemCLSID, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DelegateJobItemMarshaler")]out DelegateJobItem JobItem);
        /// <summary>
        /// 當取得加密過的密碼時發生的事件
        /// </summary>
        /// <param name="Text">BASE64字串</param>
        /// <param name="Result">解密後結果</param>
        void DecryptText([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]string Text, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out string Result);
        /// <summary>
        /// 當需要引擎初始化設定檔時發生的事件
        /// </summary>
        void NeedProfile([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]out string Profile);
    }
    /// <summary>
    /// An internal copy of the framework's SecurityAction enumeration. Every member is initialised
    /// from the framework member of the same name, so casting between the two types in either
    /// direction keeps the same meaning.
    /// </summary>
    internal enum SecurityAction
    {
        /// <summary>
        /// Each value comes from the framework enum rather than from a literal, so the numbers
        /// always agree with it. A member added here without a framework counterpart would break
        /// that one-to-one pairing for casts.
        /// </summary>
        Demand = System.Security.Permissions.SecurityAction.Demand,
        Assert = System.Security.Permissions.SecurityAction.Assert,
        Deny = System.Security.Permissions.SecurityAction.Deny,
        PermitOnly = System.Security.Permissions.SecurityAction.PermitOnly,
        LinkDemand = System.Security.Permissions.SecurityAction.LinkDemand,
        InheritanceDemand = System.Security.Permissions.SecurityAction.InheritanceDemand,
        /// <summary>
        /// The three Request members are the assembly-level request actions of the framework enum.
        /// They are mirrored like the others, so a value cast from the framework type never falls
        /// outside this enum.
        /// </summary>
        RequestMinimum = System.Security.Permissions.SecurityAction.RequestMinimum,
        RequestOptional = System.Security.Permissions.SecurityAction.RequestOptional,
        RequestRefuse = System.Security.Permissions.SecurityAction.RequestRefuse,
    }
    /// <summary>
    /// Setters for the seven function-pointer slots of an IDispatch vtable, declared in vtable
    /// order: QueryInterface, AddRef and Release from IUnknown, then GetTypeInfoCount, GetTypeInfo,
    /// GetIDsOfNames and Invoke. Native callers find each function by its position in the table, so
    /// an implementation must write every pointer to its matching slot. If the pointers come from
    /// Marshal.GetFunctionPointerForDelegate, the delegates must stay reachable for as long as
    /// native code can call through the table.
    /// </summary>
    internal interface IVTable
    {
        /// <summary>
        /// 設定QueryInterface 的委派函式
        /// </summary>
        /// <param name="ptr">委派函式指標</param>
        void SetQueryInterface(IntPtr ptr);
        /// <summary>
        /// 設定AddRef 的委派函式
        /// </summary>
        /// <param name="ptr">委派函式指標</param>
        void SetAddRef(IntPtr ptr);
        /// <summary>
        /// 設定Release的委派函式
        /// </summary>
        /// <param name="ptr">委派函式指標</param>
        void SetRelease(IntPtr ptr);
        /// <summary>
        /// 設定GetTypeInfoCount 的委派函式
        /// </summary>
        /// <param name="ptr">委派函式指標</param>
        void SetGetTypeInfoCount(IntPtr ptr);
        /// <summary>
        /// 設定GetTypeInfo 的委派函式
        /// </summary>
        /// <param name="ptr">委派函式指標</param>
        void SetGetTypeInfo(IntPtr ptr);
        /// <summary>
        /// 設定GetIDsOfNames 的委派函式
        /// </summary>
        /// <param name="ptr">委派函式指標</param>
        void SetGetIDsOfNames(IntPtr ptr);
        /// <summary>
        /// 設定Invoke 的委派函式
        /// </summary>
        /// <param name="ptr">委派函式指標</param>
        void SetInvoke(IntPtr ptr);
    }
    /// <summary>
    /// Matches the C layout of a COM object as seen from native code: a pointer to the object leads
    /// to this struct, and its first word points to the vtable that IVTable fills.
    /// </summary>
    internal struct CINTERFACE
    {
        /// <summary>
        /// This must remain the first field, because COM reads the vtable pointer at offset zero of
        /// the object. Inserting a field before it would make native callers read the wrong memory
        /// as the function table.
        /// </summary>
        public IntPtr pVTable;
    }
}
