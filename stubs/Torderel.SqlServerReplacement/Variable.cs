/*
 * Stand-in for SQL Server (part of the SQL Server replacement): a T-SQL variable or sp_executesql
 * parameter with its name (with or without the leading @), its type and its current value.
 */
namespace Torderel.SqlServerReplacement
{
    public sealed class Variable
    {
        public Variable(string name, SqlType type, object value)
        {
            Name = name.StartsWith("@") ? name : "@" + name;
            Type = type;
            Value = value;
        }

        public string Name { get; }
        public SqlType Type { get; }
        public object Value { get; set; }
    }
}
