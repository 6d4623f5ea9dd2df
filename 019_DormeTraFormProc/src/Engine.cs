/*
 * Exposes static calls into the native formprocengine library for startup, shutdown, page
 * processing, whole-input processing and a rule diagnostic. The two processing wrappers turn a
 * managed string array into a zero-terminated array of unmanaged UTF-16 string pointers, make the
 * native call, then free every pointer they allocated in a finally block. A null array is sent
 * instead as a null pointer through a second overload of the same entry point. Native return codes
 * are handed back to the caller unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.FormProc
{
    /// <summary>
    /// FormProcEngine
    /// </summary>
    public sealed class Engine
    {
        /// <summary>
        /// The runtime resolves this name to the platform's library file when the first imported
        /// function is called, so a missing library shows up as an exception at that call rather
        /// than when the class loads.
        /// </summary>
        const string FORMPROCDLL = "formprocengine";

        /// <summary>
        /// Initialize the FormProcEngine
        /// </summary>
        [DllImport(FORMPROCDLL, EntryPoint = "OPFP_InitW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = false)]
        static extern int _OPFP_Init(
            [In, MarshalAs(UnmanagedType.LPWStr)] string companyName,
            [In, MarshalAs(UnmanagedType.LPWStr)] string productName,
            [In] int log_level);

        /// <summary>
        /// Release the FormProcEngine
        /// </summary>
        [DllImport(FORMPROCDLL, EntryPoint = "OPFP_Quit", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern int OPFP_Quit();

        // Function to process a single page
        [DllImport(FORMPROCDLL, EntryPoint = "OPFP_ProcessPageW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = false)]
        static extern int _OPFP_ProcessPage(
            [In, MarshalAs(UnmanagedType.LPWStr)] string ImgFile, 
            [In] int pageNum, 
            IntPtr[] OpfdFiles,
            [In, MarshalAs(UnmanagedType.LPWStr)] string outputDir,
            [In, MarshalAs(UnmanagedType.LPWStr)] string Locale,
            [In, MarshalAs(UnmanagedType.LPWStr)] string SettingsFile);
        /// <summary>
        /// Same native entry point as the overload above, but taking a raw pointer so
        /// OPFP_ProcessPage can pass IntPtr.Zero when it gets no file list.
        /// </summary>
        [DllImport(FORMPROCDLL, EntryPoint = "OPFP_ProcessPageW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = false)]
        static extern int _OPFP_ProcessPage(
            [In, MarshalAs(UnmanagedType.LPWStr)] string ImgFile,
            [In] int pageNum,
            IntPtr OpfdFiles,
            [In, MarshalAs(UnmanagedType.LPWStr)] string outputDir,
            [In, MarshalAs(UnmanagedType.LPWStr)] string Locale,
            [In, MarshalAs(UnmanagedType.LPWStr)] string SettingsFile);

        [DllImport(FORMPROCDLL, EntryPoint = "OPFP_DiagRuleW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = false)]
        static extern int _OPFP_DiagRule(
            [In, MarshalAs(UnmanagedType.LPWStr)] string fieldId,
            [In] int rowIndex,
            [In] int ruleIndex);

        // Function to process all files in the folder
        [DllImport(FORMPROCDLL, EntryPoint = "OPFP_ProcessW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = false)]
        static extern int _OPFP_Process(
            [In, MarshalAs(UnmanagedType.LPWStr)] string ImgFile, 
            IntPtr[] OpfdFiles,
            [In, MarshalAs(UnmanagedType.LPWStr)] string outputDir,
            [In, MarshalAs(UnmanagedType.LPWStr)] string Locale);
        /// <summary>
        /// Raw-pointer overload used by OPFP_Process to pass IntPtr.Zero for a null file list.
        /// </summary>
        [DllImport(FORMPROCDLL, EntryPoint = "OPFP_ProcessW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = false)]
        static extern int _OPFP_Process(
            [In, MarshalAs(UnmanagedType.LPWStr)] string ImgFile,
            IntPtr OpfdFiles,
            [In, MarshalAs(UnmanagedType.LPWStr)] string outputDir,
            [In, MarshalAs(UnmanagedType.LPWStr)] string Locale);

        public static int OPFP_Init(string companyName, string productName, int LogLevel)
        {
            return _OPFP_Init(companyName, productName, LogLevel);
        }

        public static int OPFP_ProcessPage(string ImgFile, int pageNum, string[] OpfdFiles, string outputDir, string Locale, string SettingsFile)
        {
            // Overwritten in both branches below, so the caller always gets the native code.
            int iret = 1;
            if (OpfdFiles != null)
            {
                // One extra slot holds the terminating zero pointer; for three files the array is
                // four long, three string pointers followed by IntPtr.Zero.
                var len = OpfdFiles.Length + 1;
                IntPtr[] pOpfdFiles = new IntPtr[len];
                try
                {
                    for (int i = 0; i < OpfdFiles.Length; i++)
                    {
                        // Each copy lives in unmanaged memory owned by this method until the
                        // finally block frees it.
                        pOpfdFiles[i] = Marshal.StringToHGlobalUni(OpfdFiles[i]);
                    }
                    // The native side receives no count, only this zero entry marking where the
                    // list ends.
                    pOpfdFiles[OpfdFiles.Length] = IntPtr.Zero;
                    iret = _OPFP_ProcessPage(ImgFile, pageNum, pOpfdFiles, outputDir, Locale, SettingsFile);
                }
                finally
                {
                    // The loop stops before the terminator slot, which was never allocated.
                    for (int i = 0; i < OpfdFiles.Length; i++)
                    {
                        // If an allocation throws partway through, the later slots are still zero,
                        // and this check skips them so only memory that was actually allocated
                        // gets freed.
                        if (pOpfdFiles[i] != IntPtr.Zero)
                            Marshal.FreeHGlobal(pOpfdFiles[i]);
                    }
                }
            }
            else
            {
                // With no list, a null pointer is sent rather than an array holding just a
                // terminator.
                iret = _OPFP_ProcessPage(ImgFile, pageNum, IntPtr.Zero, outputDir, Locale, SettingsFile);
            }
            return iret;
        }

        public static int OPFP_DiagRule(string companyName, int rowIndex, int ruleIndex)
        {
            // The first argument is forwarded as the native fieldId parameter.
            return _OPFP_DiagRule(companyName, rowIndex, ruleIndex);
        }


        /// <summary>
        /// Same marshalling as OPFP_ProcessPage, without page number or settings file; InputFolder
        /// is passed in the native ImgFile position.
        /// </summary>
        public static int OPFP_Process(string InputFolder, string[] OpfdFiles, string outputDir, string Locale)
        {
            int iret = 1;
            if (OpfdFiles != null)
            {
                var len = OpfdFiles.Length + 1;
                IntPtr[] pOpfdFiles = new IntPtr[len];
                try
                {
                    for (int i = 0; i < OpfdFiles.Length; i++)
                    {
                        pOpfdFiles[i] = Marshal.StringToHGlobalUni(OpfdFiles[i]);
                    }
                    // Zero terminator, as in OPFP_ProcessPage, marks the end of the list for the
                    // native call.
                    pOpfdFiles[OpfdFiles.Length] = IntPtr.Zero;
                    iret = _OPFP_Process(InputFolder, pOpfdFiles, outputDir, Locale);
                }
                finally
                {
                    for (int i = 0; i < OpfdFiles.Length; i++)
                    {
                        // Skips slots left zero when an allocation failed before reaching them.
                        if (pOpfdFiles[i] != IntPtr.Zero)
                            Marshal.FreeHGlobal(pOpfdFiles[i]);
                    }
                }
            }
            else
            {
                // A null list again travels as a null pointer through the IntPtr overload.
                iret = _OPFP_Process(InputFolder, IntPtr.Zero, outputDir, Locale);
            }
            return iret;
        }
    }
}
