/*
 * A window's rectangle in screen coordinates, as GetWindowRect fills it.
 */
using System.Runtime.InteropServices;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Services
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct Rect
    {
        public int Left;

        public int Top;

        public int Right;

        public int Bottom;
    }
}
