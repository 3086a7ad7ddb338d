/*
 * Op codes of the server pools of the archive server.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for a server pool, numbered 1 to 6 under the ServerPool module; MaxUse and
    /// MaxUsePercent are apart, matching the max and inPercent arguments of
    /// IServerPoolCollection.Add.
    /// </summary>
    public sealed class ServerPoolModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.ServerPool, code); }

        public static readonly OPCode MaxUse = Create(1);
        public static readonly OPCode MaxUsePercent = Create(2);
        public static readonly OPCode Name = Create(3);
        public static readonly OPCode Medium = Create(4);
        public static readonly OPCode Refresh = Create(5);
        public static readonly OPCode Delete = Create(6);
    }
}
