/*
 * Stand-in for the archive client: window handles of its forms and controls. There are no windows
 * here; each form and control gets a number of its own, unique in the process, and a control is
 * made the child of its form through user32's SetParent (see stubs/Win32Native), so that the
 * program finds a form from the handle of one of its controls.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Saperion
{
    internal static class Handles
    {
        private static int last = 0x10000;

        /// <summary>A new handle; with a parent, the new window is that window's child.</summary>
        public static int Next(int parent = 0)
        {
            var handle = Interlocked.Add(ref last, 4);
            if (parent != 0)
                SetParent(new IntPtr(handle), new IntPtr(parent));
            return handle;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
    }
}
