/*
 * Op codes of the media of the archive server.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for a medium of the archive server, numbered 1 to 22 under the SaperionMedia
    /// module. Codes 1 to 13 read properties such as name, object count, sizes, type, uid and
    /// creation date and time, and 14 to 22 are actions from Copy and Delete through Eject, Hash,
    /// Scan and Unmount.
    /// </summary>
    public sealed class SaperionMediaModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.SaperionMedia, code); }

        public static readonly OPCode Name = Create(1);
        public static readonly OPCode ObjectCount = Create(2);
        public static readonly OPCode ReadOnly = Create(3);
        public static readonly OPCode Removable = Create(4);
        /// <summary>
        /// SizeMb, FreeMb and UsedMb are three codes, so each size read is traced on its own;
        /// drives have a SizeMb of their own under a different module number.
        /// </summary>
        public static readonly OPCode SizeMb = Create(5);
        public static readonly OPCode Type = Create(6);
        public static readonly OPCode Uid = Create(7);
        public static readonly OPCode Buffered = Create(8);
        public static readonly OPCode ClusterSize = Create(9);
        public static readonly OPCode CreationDate = Create(10);
        public static readonly OPCode CreationTime = Create(11);
        public static readonly OPCode FreeMb = Create(12);
        public static readonly OPCode UsedMb = Create(13);
        public static readonly OPCode Copy = Create(14);
        public static readonly OPCode Delete = Create(15);
        public static readonly OPCode Dump = Create(16);
        public static readonly OPCode Eject = Create(17);
        public static readonly OPCode Hash = Create(18);
        public static readonly OPCode Paste = Create(19);
        public static readonly OPCode Reorganize = Create(20);
        public static readonly OPCode Scan = Create(21);
        public static readonly OPCode Unmount = Create(22);
    }
}
