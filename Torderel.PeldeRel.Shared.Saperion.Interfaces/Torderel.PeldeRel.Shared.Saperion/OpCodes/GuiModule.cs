/*
 * Op codes of the windows of the archive client application.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for the client's windows, numbered 1 to 5 under the Gui module: the top-level
    /// window and form collections, ShowWindow, and reading the title and status line.
    /// </summary>
    public sealed class GuiModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.Gui, code); }

        public static readonly OPCode TopLevelWindows = Create(1);
        public static readonly OPCode Forms = Create(2);
        public static readonly OPCode ShowWindow = Create(3);
        public static readonly OPCode Title = Create(4);
        public static readonly OPCode StatusLine = Create(5);
    }
}
