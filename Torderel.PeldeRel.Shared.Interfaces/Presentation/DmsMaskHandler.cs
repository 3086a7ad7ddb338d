/*
 * Finds the top-level window of an archive mask from the handle of one of its controls: the root
 * ancestor of the control's window (user32 GetAncestor).
 */
using System;
using System.Runtime.InteropServices;

namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    [DmsService(typeof(IDmsMaskHandler))]
    public sealed class DmsMaskHandler : IDmsMaskHandler
    {
        private const uint GA_ROOT = 2;

        public IntPtr GetViaChildControl(int hwndChildControl)
        {
            return GetAncestor(new IntPtr(hwndChildControl), GA_ROOT);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetAncestor(IntPtr hwnd, uint gaFlags);
    }
}
