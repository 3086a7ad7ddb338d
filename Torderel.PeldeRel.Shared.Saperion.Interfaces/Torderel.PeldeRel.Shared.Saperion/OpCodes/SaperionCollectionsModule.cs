/*
 * Op codes of the collections of the archive client and server.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for the members of the client and server collections, numbered 1 to 5 under
    /// the SaperionCollections module: Add, Remove, GetEnumerator, Count and Item. No code tells
    /// one kind of collection from another.
    /// </summary>
    public sealed class SaperionCollectionsModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.SaperionCollections, code); }

        public static readonly OPCode Add = Create(1);
        public static readonly OPCode Remove = Create(2);
        public static readonly OPCode GetEnumerator = Create(3);
        public static readonly OPCode Count = Create(4);
        public static readonly OPCode Item = Create(5);
    }
}
