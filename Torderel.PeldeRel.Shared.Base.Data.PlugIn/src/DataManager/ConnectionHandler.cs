/*
 * Shares one SQL connection and one transaction per thread among all handlers created on that
 * thread, using thread-static fields. The first handler on a thread fetches the connection from
 * the connection manager and opens it; only that handler closes and releases it on Dispose. The
 * first BeginTransaction on a thread starts the transaction, and later calls from other handlers
 * only set a savepoint. Commit and rollback therefore act on the whole transaction for its owner
 * and on the savepoint for a nested handler. All calls must stay on the creating thread, because
 * other threads see their own separate fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Data;
using Torderel.Framework.Diagnostics;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    public sealed class ConnectionHandler : IConnectionHandler
    {
        #region Fields

        /// <summary>
        /// The first Dispose call sets this flag to 1 through Interlocked.Exchange, so the cleanup
        /// runs at most once even if Dispose is called again.
        /// </summary>
        private int disposingManagedObjectsFlag = 0;
        private int disposingUnmanagedObjectsFlag = 0;

        /// <summary>
        /// True only for the handler that found the thread's connection not open and opened it.
        /// That handler is the one that closes it.
        /// </summary>
        private readonly bool connectionOpenedByThisHandler;
        /// <summary>
        /// True only for the handler whose BeginTransaction created the thread's transaction.
        /// Nested handlers record a savePoint instead.
        /// </summary>
        private bool transactionBegunByThisHandler;
        /// <summary>
        /// Because the field is thread-static, every handler on the same thread sees this
        /// connection, and other threads have their own.
        /// </summary>
        [ThreadStatic]
        private static ITorderelSqlConnection _torderelSqlConnection;
        /// <summary>
        /// Thread-static like the connection. Null means no transaction is open on this thread.
        /// </summary>
        [ThreadStatic]
        private static SqlTransaction _sqlTransaction;
        /// <summary>
        /// Name of the savepoint this handler set inside another handler's transaction. It is null
        /// or empty when no savepoint was set, and CommitTransaction empties it.
        /// </summary>
        private string savePoint;



        #endregion

        private bool TransactionBegunByThisHandler
        {
            get { return transactionBegunByThisHandler; }
        }

        private bool SavePointExists { get { return !string.IsNullOrEmpty(savePoint); } }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionHandler"/> class.
        /// </summary>
        /// <param name="connectionManager"> The connection manager.</param>
        /// <param name="connectionKey">The connection key.</param>
        public ConnectionHandler(IConnectionManager connectionManager, string connectionKey)
        {
            Guard.ArgumentNotNull(connectionManager, "connectionManager");
            Guard.ArgumentNotNullOrEmptyString(connectionKey, "connectionKey");

            using (DmsRecorder.RecordScope(Reasons.Information, ConnectionHandlerModule.ConnectionHandler, connectionKey))
            {
                // Only the first handler on a thread asks the manager for a connection. Later
                // handlers reuse the existing connection whatever key they pass.
                if (_torderelSqlConnection == null)
                {
                    _torderelSqlConnection = connectionManager.Get(connectionKey);
                }
                // When the connection is already open, this handler does not own it and will not
                // close it.
                if (SqlConnection.State != ConnectionState.Open)
                {
                    DmsRecorder.RecordInformation(Reasons.Information, ConnectionHandlerModule.ConnectionHandler, "Opening Connection.");
                    SqlConnection.Open();

                    connectionOpenedByThisHandler = true;
                }
            }
        }

        #region IDisposable Member

        /// <summary>
        /// Performs a dispose, freeing or releasing resources as necessary.
        /// </summary>
        public void Dispose()
        {
            // Dispose of the managed objects.
            Dispose(true);
        }

        /// <summary>
        /// Rolls back an open transaction and closes the connection if this handler opened it.
        /// </summary>
        private void Dispose(bool disposing)
        {
            using (DmsRecorder.RecordScope(Reasons.Information, ConnectionHandlerModule.Dispose))
            {
                // If you need to clean up managed resources...
                if (disposing)
                {
                    // Exchange returns the old value, so only the first caller sees 0 and runs the
                    // cleanup.
                    if (Interlocked.Exchange(ref disposingManagedObjectsFlag, 1) == 0)
                    {
                        // Uncommitted work still pending at dispose is rolled back. For the owner
                        // this rolls back the whole transaction; for a nested handler it goes back
                        // to its savepoint.
                        if ((TransactionBegunByThisHandler || SavePointExists) && SqlTransaction != null)
                        {
                            RollbackTransaction();
                        }

                        // The thread's connection object is disposed and cleared, so the next
                        // handler on this thread fetches a new one from the manager.
                        if (connectionOpenedByThisHandler)
                        {
                            CloseSqlConnection(SqlConnection);

                            if (_torderelSqlConnection != null)
                            {
                                _torderelSqlConnection.Dispose();
                                _torderelSqlConnection = null;
                            }

                        }

                    }
                }

                // If you need to deallocate/cleanup unmanaged resources...
                Interlocked.Exchange(ref disposingUnmanagedObjectsFlag, 1);
            }
        }

        #endregion

        #region DataReader Members

        /// <summary>
        /// Gets the SqlConnection used for data transfer.
        /// </summary>
        public SqlConnection SqlConnection
        {
            get
            {
                // Reads the thread's shared connection, so it works only while a connection is
                // held on this thread.
                return _torderelSqlConnection.Connection;
            }
        }

        public SqlTransaction SqlTransaction { get { return _sqlTransaction; } }

        #endregion

        #region Public Methods

        #region Public NonVirtual Methods

        #region Transaction Handling

        public void BeginTransaction()
        {
            // BeginTransaction is executetd only once and only in the running thread
            using (DmsRecorder.RecordScope(Reasons.Information, ConnectionHandlerModule.BeginTransaction))
            {
                // Example: handler A calls BeginTransaction and creates the ReadUncommitted
                // transaction. Handler B on the same thread then calls it and only saves a
                // savepoint named by a 32-digit GUID string.
                if (_sqlTransaction == null)
                {
                    _sqlTransaction = SqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                    transactionBegunByThisHandler = true;
                }
                else
                {
                    savePoint = Guid.NewGuid().ToString("N");
                    DmsRecorder.RecordInformation(Reasons.Information, ConnectionHandlerModule.CreatingSavePoint, savePoint);
                    _sqlTransaction.Save(savePoint);
                }
            }
        }

        public void CommitTransaction()
        {
            using (DmsRecorder.RecordScope(Reasons.Information, ConnectionHandlerModule.CommitTransaction))
            {
                // A nested handler does not commit. Clearing its savepoint leaves its work inside
                // the outer transaction, which the owner commits.
                if (TransactionBegunByThisHandler)
                {
                    CommitTransaction(_sqlTransaction);
                    _sqlTransaction.Dispose();
                    _sqlTransaction = null;
                    transactionBegunByThisHandler = false;
                }

                savePoint = string.Empty;
            }
        }

        public void RollbackTransaction()
        {
            using (DmsRecorder.RecordScope(Reasons.Information, ConnectionHandlerModule.RollbackTransaction))
            {
                // The owner has no savepoint, so its call rolls back everything. A nested handler
                // rolls back only to its savepoint, and the transaction stays open.
                if (TransactionBegunByThisHandler || SavePointExists)
                {
                    RollbackTransaction(_sqlTransaction, savePoint);
                }

                // Only the owner disposes and clears the thread's transaction, so the next
                // BeginTransaction on this thread starts a new one.
                if (TransactionBegunByThisHandler)
                {
                    _sqlTransaction.Dispose();
                    _sqlTransaction = null;
                    transactionBegunByThisHandler = false;
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region Non Public Methods

        // Closes a Sql Connection
        private static void CloseSqlConnection(SqlConnection sqlConnection)
        {
            // A null connection is only logged as a warning. Failures while closing are logged and
            // rethrown.
            if (sqlConnection != null)
            {
                try
                {
                    if (sqlConnection.State != ConnectionState.Closed)
                    {
                        sqlConnection.Close();
                    }
                }
                // Catch any SqlExceptions Closing the Connection
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ConnectionHandlerModule.CloseSqlConnection, ex);
                    throw;
                }
            }
            else
            {
                DmsRecorder.RecordWarning("sqlConnection is null", string.Empty);
            }
        }

        // commits a transaction
        private static void CommitTransaction(SqlTransaction transaction)
        {
            // A null transaction is only logged as a warning. Commit failures are logged and
            // rethrown.
            if (transaction != null)
            {
                try
                {
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ConnectionHandlerModule.CommitTransaction, ex);
                    throw;
                }
            }
            else
            {
                DmsRecorder.RecordWarning("transaction is null", string.Empty);
            }
        }

        // rolls back a transaction.
        private static void RollbackTransaction(SqlTransaction transaction, string savePoint)
        {
            if (transaction != null)
            {
                try
                {
                    // An empty or null savepoint name means a full rollback of the transaction.
                    if (string.IsNullOrEmpty(savePoint))
                    {
                        transaction.Rollback();
                    }
                    else
                    {
                        transaction.Rollback(savePoint);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ConnectionHandlerModule.RollbackTransaction, ex);
                    throw;
                }
            }
            else
            {
                DmsRecorder.RecordWarning("transaction is null", string.Empty);
            }
        }

        #endregion

    }
}
