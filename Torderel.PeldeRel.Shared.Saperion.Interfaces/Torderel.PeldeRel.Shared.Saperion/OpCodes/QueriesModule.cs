/*
 * Op codes of the queries of the archive client application.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for the queries of the client application, numbered 1 to 4 under the Queries
    /// module; SelectQuery and SelectDoc each stand for both of their overloads.
    /// </summary>
    public sealed class QueriesModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.Queries, code); }

        public static readonly OPCode SelectQuery = Create(1);
        public static readonly OPCode SelectSql = Create(2);
        public static readonly OPCode SelectFolder = Create(3);
        public static readonly OPCode SelectDoc = Create(4);
    }
}
