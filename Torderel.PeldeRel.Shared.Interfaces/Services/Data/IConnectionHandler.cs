/*
 * One use of the DMS database connection: the open connection and the transaction running on it
 * (null when none runs), which a SqlCommand takes as it is.
 */
using System.Data.SqlClient;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IConnectionHandler
    {
        SqlConnection SqlConnection { get; }

        SqlTransaction SqlTransaction { get; }
    }
}
