/*
 * Wraps a Windows activation context built from the side-by-side manifest SxSRendaVan.manifest, so
 * that code running on the same thread while it is active resolves through that manifest, and
 * offers a CoCreateInstance that sends non-Windows calls elsewhere. The constructor has
 * PrepareContext fill an ACTCTX with the manifest path and directory, then calls CreateActCtx and
 * ActivateActCtx, keeping the handle and cookie in public fields. Dispose deactivates with that
 * cookie and then releases the handle. ActivateActCtx acts on the calling thread, so Dispose
 * belongs on the thread that constructed the object.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan;

internal class CActivationContext : IDisposable
{
    /// <summary>
    /// Mirrors the Win32 ACTCTXW layout field for field; CharSet.Unicode marshals the string fields
    /// as wide strings, matching the Unicode CreateActCtx import.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ACTCTX
    {
        /// <summary>
        /// CreateActCtx needs the marshaled size of this struct here; the constructor sets it only
        /// when a manifest was found.
        /// </summary>
        public uint cbSize;
        /// <summary>
        /// Tells CreateActCtx which optional fields are valid; PrepareContext sets it together with
        /// lpAssemblyDirectory.
        /// </summary>
        public uint dwFlags;
        public string lpSource;
        public ushort wProcessorArchitecture;
        public ushort wLangId;
        public string lpAssemblyDirectory;
        public string lpResourceName;
        public string lpApplicationName;
        public IntPtr hModule;
    }

    [DllImport("Kernel32.dll", EntryPoint = "ActivateActCtx")]
    public static extern int ActivateActCtx(IntPtr hActCtx, out IntPtr lpCookie);

    [DllImport("Kernel32.dll", EntryPoint = "DeactivateActCtx")]
    public static extern int DeactivateActCtx(uint dwFlags, IntPtr lpCookie);

    [DllImport("Kernel32.dll", EntryPoint = "ReleaseActCtx")]
    public static extern void ReleaseActCtx(IntPtr hActCtx);

    /// <summary>
    /// On failure the returned handle is -1, which the constructor checks before activating.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "CreateActCtx", CharSet = CharSet.Unicode)]
    public static extern IntPtr CreateActCtx(ref ACTCTX pActCtx);

    /// <summary>
    /// Returns the HRESULT as a uint, and pv receives a runtime wrapper for the created object.
    /// </summary>
    [DllImport("ole32.Dll", EntryPoint = "CoCreateInstance")]
    static extern uint OleCoCreateInstance([In] ref Guid rclsid, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter,
                                               uint dwClsContext, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] 
        out object pv);

    /// <summary>
    /// Off Windows there is no ole32 to create the engine's COM objects: the engine's stand-in
    /// (stubs/DormeTra.RendaVan) creates them.
    /// </summary>
    public static uint CoCreateInstance([In] ref Guid rclsid, object pUnkOuter, uint dwClsContext, [In] ref Guid riid, out object pv)
    {
        // On any platform other than Win32NT only the class id reaches
        // StandInEngine.CoCreateInstance; pUnkOuter, dwClsContext and riid are not passed on.
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            return DormeTra.RendaVan.StandInEngine.CoCreateInstance(rclsid, out pv);
        // On Windows the arguments go unchanged to ole32 and its HRESULT is returned, 0 meaning
        // success.
        return OleCoCreateInstance(ref rclsid, pUnkOuter, dwClsContext, ref riid, out pv);
    }

    /// <summary>
    /// Creates and activates the context of the side-by-side manifest that PrepareContext finds;
    /// without a manifest nothing is activated.
    /// </summary>
    [SecuritySafeCritical]
    public CActivationContext()
    {
        ACTCTX actx = new ACTCTX();
        PrepareContext(ref actx);
        // lpSource stays null when no manifest is found, so no context is created and m_hActCtx
        // keeps its initial -1.
        if (actx.lpSource != null)
        {
            // cbSize has to be set before the call, and only at this point is the struct complete.
            actx.cbSize = (uint)Marshal.SizeOf(typeof(ACTCTX));
            m_hActCtx = CreateActCtx(ref actx);
            // When creation fails activation is skipped, and m_ulActivationCookie keeps its
            // default of zero.
            if (m_hActCtx != new IntPtr(-1))
                ActivateActCtx(m_hActCtx, out m_ulActivationCookie);
        }
    }

    [SecuritySafeCritical]
    private void ReleaseContext()
    {
        // A handle of -1 means nothing was created, either because no manifest was found or
        // because CreateActCtx failed, so there is nothing to deactivate or release.
        IntPtr ptr = new IntPtr(-1);
        if (((IntPtr) this.m_hActCtx) != ptr)
        {
            // Deactivation has to come before release, and it uses the cookie that ActivateActCtx
            // returned in the constructor.
            DeactivateActCtx(0, this.m_ulActivationCookie);
            ReleaseActCtx(this.m_hActCtx);
        }
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void PrepareContext(ref ACTCTX actx)
    {
        string manifestPath;
        // The first candidate is the directory from AssemblyDirectory.Path; a null or empty path
        // skips straight to the fallback.
        string assemblyDirectory = AssemblyDirectory.Path;
        manifestPath = null;
        if (!string.IsNullOrEmpty(assemblyDirectory))
        {
            manifestPath = System.IO.Path.Combine(assemblyDirectory, "SxSRendaVan.manifest");
        }
        if (string.IsNullOrEmpty(manifestPath) || !System.IO.File.Exists(manifestPath))
        {
            // The fallback is the directory of the assembly whose method called PrepareContext.
            assemblyDirectory = System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
            manifestPath = System.IO.Path.Combine(assemblyDirectory, "SxSRendaVan.manifest");
            // When neither location has the manifest, actx is left untouched, so lpSource stays
            // null and the constructor creates nothing.
            if (!System.IO.File.Exists(manifestPath))
            {
                GC.KeepAlive(this);
                return;
            }
        }
        // The directory stored here is the one where the manifest was found, so the two fields
        // always agree.
        actx.lpAssemblyDirectory = assemblyDirectory;
        actx.lpSource = manifestPath;
        actx.dwFlags = 4;
    }

    /// <summary>
    /// Only the disposing path releases the context; a call with false does nothing.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.ReleaseContext();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// -1 is the "no context" marker that ReleaseContext compares against.
    /// </summary>
    public IntPtr m_hActCtx = new IntPtr(-1);
    /// <summary>
    /// Filled by ActivateActCtx and needed again by DeactivateActCtx.
    /// </summary>
    public IntPtr m_ulActivationCookie;
}
