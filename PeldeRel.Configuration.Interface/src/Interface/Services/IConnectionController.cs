/*
 * Exposes the documents connection together with the current SqlTransaction, so callers can run
 * commands on that connection inside the same transaction.
 */
namespace PeldeRel.Configuration.Interface.Services
{
  using System.Data.SqlClient;
  using Torderel.Framework.Data;

  public interface IConnectionController
  {
    ITorderelSqlConnection DocumentsConnection { get; }

    SqlTransaction GetSqlTransaction { get; }
  }
}
