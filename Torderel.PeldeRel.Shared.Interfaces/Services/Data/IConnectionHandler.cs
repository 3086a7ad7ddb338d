/*
 * The DMS database connection of the calling thread and its transaction: BeginTransaction starts
 * the transaction, or a savepoint within one already begun; commit and rollback act on what this
 * handler began; disposing rolls back what is left open.
 */
using System;
using System.Data.SqlClient;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IConnectionHandler : IDisposable
    {
        SqlConnection SqlConnection { get; }

        SqlTransaction SqlTransaction { get; }

        void BeginTransaction();

        void CommitTransaction();

        void RollbackTransaction();
    }
}
