/*
 * Stand-in for SQL Server (part of the SQL Server replacement): a column of a result set, with the
 * name the client sees and its SQL Server type.
 */
namespace Torderel.SqlServerReplacement
{
    public sealed class ResultColumn
    {
        public ResultColumn(string name, SqlType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }
        public SqlType Type { get; set; }
    }
}
