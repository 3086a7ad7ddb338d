/*
 * Stand-in for SQL Server (part of the SQL Server replacement): what one statement of a batch
 * returns to the client: a result set (columns and rows) or none, the command kind and the count
 * of rows it read or changed.
 */
using System.Collections.Generic;

namespace Torderel.SqlServerReplacement
{
    public sealed class QueryOutput
    {
        public List<ResultColumn> Columns { get; set; }
        public List<object[]> Rows { get; } = new List<object[]>();
        public ushort Command { get; set; }
        public long RowCount { get; set; }
    }
}
