/*
 * Stand-in for the host framework's window management (Torderel.Framework.Interop.WinApi
 * .WindowsMgt.Windowing): a window's parent is set through user32 (stubs/Win32Native keeps the
 * parents of windows); bringing a window to the foreground is left to the window system here, and
 * GetLastError gives the last error of a platform call; SendMessage only answers the wait cursor's
 * message.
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

        /// <summary>Hands a window a message; here only the wait cursor's message (WM_SETCURSOR, 32) is
        /// sent, and the window system sets the cursor itself, so it is answered as handled.</summary>
        public static IntPtr SendMessage(IntPtr window, int message, IntPtr wParam, IntPtr lParam)
        {
            return window != IntPtr.Zero && message == 32 ? new IntPtr(1) : IntPtr.Zero;
        }

        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }

        [DllImport("user32.dll", EntryPoint = "SetParent", SetLastError = true)]
        private static extern IntPtr NativeSetParent(IntPtr child, IntPtr newParent);
    }
}
