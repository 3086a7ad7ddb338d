/*
 * Op codes of the documents, files and unique numbers of the archive client application.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    public sealed class ArchivingModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.Archiving, code); }

        public static readonly OPCode CreateDoc = Create(1);
        public static readonly OPCode FileText = Create(2);
        public static readonly OPCode GetUniqueId = Create(3);
    }
}
