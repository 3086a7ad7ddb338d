/*
 * Stand-in for the host framework's window management (Torderel.Framework.Interop.WinApi
 * .WindowsMgt.Windowing): a window's parent is set through user32 (stubs/Win32Native keeps the
 * parents of windows); bringing a window to the foreground is left to the window system here, and
 * GetLastError gives the last error of a platform call.
 */
using System;
using System.Runtime.InteropServices;

namespace Torderel.Framework.Interop.WinApi.WindowsMgt
{
    public static class Windowing
    {
        public static IntPtr SetParent(IntPtr child, IntPtr newParent)
        {
            return NativeSetParent(child, newParent);
        }

        public static bool SetForegroundWindow(IntPtr window)
        {
            return window != IntPtr.Zero;
        }

        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }

        [DllImport("user32.dll", EntryPoint = "SetParent", SetLastError = true)]
        private static extern IntPtr NativeSetParent(IntPtr child, IntPtr newParent);
    }
}
