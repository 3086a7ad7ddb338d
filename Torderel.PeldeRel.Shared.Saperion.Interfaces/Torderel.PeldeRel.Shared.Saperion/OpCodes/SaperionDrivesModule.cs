/*
 * Op codes of the drives of the archive server.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for a drive of the archive server, numbered 1 to 16 under the SaperionDrives
    /// module: codes 1 to 11 read its properties, from name and path to medium, size and type, and
    /// 12 to 16 are actions such as Delete, the two format calls, Refresh and Reorganize.
    /// </summary>
    public sealed class SaperionDrivesModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.SaperionDrives, code); }

        public static readonly OPCode Name = Create(1);
        public static readonly OPCode Path = Create(2);
        public static readonly OPCode HasMedium = Create(3);
        public static readonly OPCode State = Create(4);
        public static readonly OPCode Address = Create(5);
        public static readonly OPCode Formattable = Create(6);
        public static readonly OPCode IsRemovable = Create(7);
        public static readonly OPCode Jukebox = Create(8);
        public static readonly OPCode Medium = Create(9);
        public static readonly OPCode SizeMb = Create(10);
        public static readonly OPCode Type = Create(11);
        public static readonly OPCode Delete = Create(12);
        public static readonly OPCode Format = Create(13);
        /// <summary>
        /// FormatMediumCopy has its own code apart from Format.
        /// </summary>
        public static readonly OPCode FormatMediumCopy = Create(14);
        public static readonly OPCode Refresh = Create(15);
        public static readonly OPCode Reorganize = Create(16);
    }
}
