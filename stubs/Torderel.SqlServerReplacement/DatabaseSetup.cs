/*
 * Stand-in for SQL Server (part of the SQL Server replacement): prepares the PostgreSQL database
 * at start. The SQL Server built-ins that the translated SQL calls (SqlServerBuiltins.sql: LIKE
 * with [..] classes, PATINDEX, OBJECT_ID and sys.columns) are created or replaced on every start;
 * the DMS database's schema files (paths relative to the program's folder) are run once, when the
 * database holds no schema dbo yet.
 */
using System;
using System.IO;
using Npgsql;

namespace Torderel.SqlServerReplacement
{
    public static class DatabaseSetup
    {
        public static void Prepare(ReplacementSettings settings)
        {
            using (var connection = new NpgsqlConnection(settings.PostgreSql))
            {
                connection.Open();
                Run(connection, Path.Combine(AppContext.BaseDirectory, "SqlServerBuiltins.sql"));
                bool hasSchema;
                using (var check = new NpgsqlCommand("SELECT EXISTS (SELECT 1 FROM information_schema.schemata WHERE schema_name = 'dbo')", connection))
                    hasSchema = (bool)check.ExecuteScalar();
                if (hasSchema)
                    return;
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var file in settings.SchemaFiles)
                        Run(connection, Path.IsPathRooted(file) ? file : Path.Combine(AppContext.BaseDirectory, file));
                    transaction.Commit();
                }
                Console.WriteLine("DMS database schema created.");
            }
        }

        private static void Run(NpgsqlConnection connection, string file)
        {
            using (var command = new NpgsqlCommand(File.ReadAllText(file), connection))
                command.ExecuteNonQuery();
        }
    }
}
