/*
 * Op codes of the caches of the archive server.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for a cache of the archive server, numbered 1 to 8 under the SaperionCaches
    /// module: Name, ObjectCount, SpaceUsed, Default and MediaList, then the Commit, Delete and
    /// Refresh actions.
    /// </summary>
    public sealed class SaperionCachesModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.SaperionCaches, code); }

        public static readonly OPCode Name = Create(1);
        public static readonly OPCode ObjectCount = Create(2);
        public static readonly OPCode SpaceUsed = Create(3);
        public static readonly OPCode Default = Create(4);
        public static readonly OPCode MediaList = Create(5);
        public static readonly OPCode Commit = Create(6);
        public static readonly OPCode Delete = Create(7);
        public static readonly OPCode Refresh = Create(8);
    }
}
