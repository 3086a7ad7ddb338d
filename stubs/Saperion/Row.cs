/*
 * Stand-in for the archive client: one row of a table that a query reads, with the document it
 * belongs to (none for the rows of the revision table).
 */
using System.Collections.Generic;

namespace Saperion
{
    internal sealed class Row
    {
        public Row(string table, string hexUid, IDictionary<string, string> values)
        {
            Table = table;
            HexUid = hexUid;
            Values = new Dictionary<string, string>(values, System.StringComparer.OrdinalIgnoreCase);
        }

        public string Table { get; }

        public string HexUid { get; }

        public IDictionary<string, string> Values { get; }

        public string this[string field]
        {
            get
            {
                string value;
                return Values.TryGetValue(field, out value) ? value : null;
            }
        }
    }
}
