/*
 * Stand-in for SQL Server (part of the SQL Server replacement): an error as SQL Server would
 * report it, with its error number. PostgreSQL errors are mapped onto the numbers SQL Server uses
 * for the same fault (invalid object or column name, duplicate key, NULL into a NOT NULL column,
 * conversion failure); others get 50000.
 */
using System;
using Npgsql;

namespace Torderel.SqlServerReplacement
{
    public sealed class SqlServerException : Exception
    {
        public SqlServerException(int number, string message)
            : base(message)
        {
            Number = number;
        }

        public int Number { get; }

        public static SqlServerException From(Exception exception)
        {
            if (exception is SqlServerException own)
                return own;
            if (exception is PostgresException postgres)
            {
                switch (postgres.SqlState)
                {
                    case "42P01": return new SqlServerException(208, "Invalid object name: " + postgres.MessageText);
                    case "42703": return new SqlServerException(207, "Invalid column name: " + postgres.MessageText);
                    case "42883": return new SqlServerException(195, postgres.MessageText);
                    case "23505": return new SqlServerException(2627, "Violation of UNIQUE KEY constraint: " + postgres.MessageText);
                    case "23502": return new SqlServerException(515, "Cannot insert the value NULL: " + postgres.MessageText);
                    case "22P02":
                    case "22007":
                    case "22008": return new SqlServerException(245, "Conversion failed: " + postgres.MessageText);
                    case "22001": return new SqlServerException(8152, "String or binary data would be truncated: " + postgres.MessageText);
                    case "42601": return new SqlServerException(102, "Incorrect syntax: " + postgres.MessageText);
                    default: return new SqlServerException(50000, postgres.MessageText);
                }
            }
            return new SqlServerException(50000, exception.Message);
        }
    }
}
