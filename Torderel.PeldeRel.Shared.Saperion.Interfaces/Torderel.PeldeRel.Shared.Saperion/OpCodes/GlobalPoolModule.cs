/*
 * Op codes of the global pools of the archive server.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for a global pool of the archive server, numbered 1 to 7 under the GlobalPool
    /// module: Condition, Default, Name, Pool and Server, then the Refresh and Delete actions.
    /// </summary>
    public sealed class GlobalPoolModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.GlobalPool, code); }

        public static readonly OPCode Condition = Create(1);
        public static readonly OPCode Default = Create(2);
        public static readonly OPCode Name = Create(3);
        public static readonly OPCode Pool = Create(4);
        public static readonly OPCode Server = Create(5);
        public static readonly OPCode Refresh = Create(6);
        public static readonly OPCode Delete = Create(7);
    }
}
