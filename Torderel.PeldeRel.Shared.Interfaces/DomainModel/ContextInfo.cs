/*
 * The document contexts of the archive: the context infos that select the data access of a
 * document index table ("CtxtDocument" names the table), and the column that numbers the documents
 * of each table.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public static class ContextInfo
    {
        public const string DocumentContextKey = "CtxtDocument";

        public static IDictionary<string, string> ArchiveDefaultContext => Context("I_ARCHIV");

        public static IDictionary<string, string> RecordDefaultContext => Context("I_BELEG");

        public static IDictionary<string, string> AssociationDefaultContext => Context("I_KAMMER");

        public static IDictionary<string, string> UniqueNumberColumnForContext =>
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "I_ARCHIV", "DOKU_NR" }, { "I_BELEG", "BELEG_NR" }, { "I_KAMMER", "DOKU_NR" } };

        private static IDictionary<string, string> Context(string documentTable)
        {
            return new Dictionary<string, string> { { DocumentContextKey, documentTable } };
        }
    }
}
