/*
 * Stand-in for the host framework's database connection (Torderel.Framework.Data
 * .ITorderelSqlConnection): a SqlConnection that the connection manager built for a registered
 * configuration. Disposing it disposes the connection.
 */
using System;
using System.Data.SqlClient;

namespace Torderel.Framework.Data
{
    public interface ITorderelSqlConnection : IDisposable
    {
        SqlConnection Connection { get; }
    }
}
