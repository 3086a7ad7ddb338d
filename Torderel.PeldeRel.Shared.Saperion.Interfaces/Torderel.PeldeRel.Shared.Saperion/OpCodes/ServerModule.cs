/*
 * Op codes of the archive server.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for the archive server object, numbered 1 to 13 under the Server module:
    /// default server, media directory, protocols and problems, connecting and setting the
    /// password, then the entry points to drives, caches and server and global pools, whose own
    /// members have codes in their own modules.
    /// </summary>
    public sealed class ServerModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.Server, code); }

        public static readonly OPCode DefaultServer = Create(1);
        public static readonly OPCode MediaDirectory = Create(2);
        public static readonly OPCode Protocols = Create(3);
        public static readonly OPCode ServerProblems = Create(4);
        public static readonly OPCode Connect = Create(5);
        public static readonly OPCode Connected = Create(6);
        public static readonly OPCode SetPassword = Create(7);
        public static readonly OPCode Drives = Create(8);
        public static readonly OPCode GetDrive = Create(9);
        public static readonly OPCode Shutdown = Create(10);
        public static readonly OPCode Caches = Create(11);
        public static readonly OPCode ServerPools = Create(12);
        public static readonly OPCode GlobalPools = Create(13);
    }
}
