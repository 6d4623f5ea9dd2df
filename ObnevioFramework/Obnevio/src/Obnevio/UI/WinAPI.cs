using System;
using System.Runtime.InteropServices;

namespace Obnevio.UI
{
    /// <summary>
    /// The few window functions of user32 the program calls (under Mono, stubs/user32's libuser32.so
    /// beside the program). Where user32 is not there, no other window is found and messages go nowhere.
    /// </summary>
    public static class WinAPI
    {
        public const int WM_NULL = 0x0000;
        public const int WM_ACTIVATE = 0x0006;
        public const int WM_CLOSE = 0x0010;

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        private static extern IntPtr NativeFindWindowByCaption(IntPtr className, string caption);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Finds a top-level window by its caption; className 0 matches any window class.
        /// </summary>
        public static IntPtr FindWindowByCaption(int className, string caption)
        {
            try
            {
                return NativeFindWindowByCaption(new IntPtr(className), caption);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                return NativeSendMessage(hWnd, msg, wParam, lParam);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }
    }
}
