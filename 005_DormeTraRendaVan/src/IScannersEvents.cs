/*
 * Declares an IUnknown-based callback interface. Each of its three methods passes the IScanners
 * collection involved, plus either a wizard error code or an IScanner.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// This interface is IUnknown-only, so managed calls go through the vtable in declaration order
    /// and the DispIds do not steer them.
    /// </summary>
    [ComImport]
    [Guid("EBB66052-B7D1-4B62-A49F-B48F539A6AC7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    internal interface IScannersEvents
    {
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireScanWizardFinished([In] IScanners Scanners, [In] int ErrorCode);

        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireSettingsLoaded([In] IScanners Scanners);

        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireSelectionChanged([In] IScanners Scanners, [In] IScanner Scanner);
    }
}
