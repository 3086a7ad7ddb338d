/*
 * Copies each client's number from N_MANDANT into the redundant MANDANT_NR column of N_PERSONAL,
 * either for all employees or for the employees of one client. Both methods take a connection
 * handler from the lazily resolved connection manager. Each runs one UPDATE joined on MANDANT_ID
 * inside the handler's transaction, logs the affected row count, and wraps any failure in a
 * DmsDataAccessException. Only rows whose stored number is missing or differs are touched, so
 * running either method again on consistent data changes nothing and logs a count of zero.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    using System;
    using System.Data.SqlClient;
    using System.Threading;

    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    /// <summary>
    /// Konsistenzmanager für den Mitarbeiter-Datenbestand
    /// </summary>
    [Service(typeof(IEmployeeDataConsistencyManager))]
    public class EmployeeDataConsistencyManager : IEmployeeDataConsistencyManager
    {
        /// <summary>The work item</summary>
        private readonly WorkItem _workItem;

        /// <summary>
        /// The data model connection manager.
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;

        /// <summary>
        /// Initialisierung der Mitarbeiter-Daten-Konsistenz-Verwaltung
        /// </summary>
        /// <param name="workItem">The work item to use</param>
        public EmployeeDataConsistencyManager([ServiceDependency] WorkItem workItem)
        {
            // Only stored here; the connection manager is taken from its services on first use.
            this._workItem = workItem;
        }

        /// <summary>
        /// Gets the data model connection manager.
        /// </summary>
        private IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                if (this._dataModelConnectionManager == null)
                {
                    using (DmsRecorder.RecordScope(Reasons.Verbose, EmployeeDataConsistencyManagerModule.DataModelConnectionManager, null))
                    {
                        // Resolved once from the work item's services; the surrounding recorder
                        // scope runs only on this first access.
                        this._dataModelConnectionManager = LazyInitializer.EnsureInitialized(ref this._dataModelConnectionManager, () => this._workItem.Services.Get<IDmsDataModelConnectionManager>());
                    }
                }

                return this._dataModelConnectionManager;
            }
        }

        /// <summary>
        /// Aktualisierung der redundant gespeicherten Mandanten-Informationen
        /// </summary>
        public void RefreshRedundantRelationClients()
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, EmployeeDataConsistencyManagerModule.RefreshRedundantRelationClients, null))
            {
                try
                {
                    using (IConnectionHandler connection = this.DataModelConnectionManager.GetConnectionHandler())
                    {
                        // The INNER JOIN leaves untouched any employee whose MANDANT_ID has no
                        // N_MANDANT row. An employee with MANDANT_NR null whose client has number
                        // 12 gets 12 and adds one to the count, while one already holding 12 is
                        // skipped. Where the client's number is NULL and the employee's is not,
                        // the != comparison is not true in SQL, so that row stays as it is.
                        using (SqlCommand command = new SqlCommand(@"
                            -- Alle Mitarbeiter mit abweichender Mandantennummer korrigieren
                            UPDATE [dbo].[N_PERSONAL] 
	                            SET [MANDANT_NR] = mdt.[MANDANT_NR]
	                            FROM [dbo].[N_PERSONAL] per
	                            INNER JOIN [dbo].[N_MANDANT] mdt
	                            ON per.[MANDANT_ID] = mdt.[MANDANT_ID]
                            WHERE (per.[MANDANT_NR] IS NULL OR per.[MANDANT_NR] != mdt.[MANDANT_NR]);
                            ", connection.SqlConnection, connection.SqlTransaction))
                        {
                            // 600 seconds, twenty times the SqlCommand default of 30; this update
                            // runs over the whole employee table.
                            command.CommandTimeout = 600;
                            int count = command.ExecuteNonQuery();
                            DmsRecorder.RecordInformation(Reasons.Production, EmployeeDataConsistencyManagerModule.RefreshRedundantRelationClients, "RefreshRedundantRelationClients Count: {0}", count);
                        }
                    }
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(EmployeeDataConsistencyManagerModule.RefreshRedundantRelationClients, exc);
                    throw new DmsDataAccessException("Error while refreshing redundant employee data - clients.", exc);
                }
            }
        }

        /// <summary>
        /// Aktualisierung der redundant gespeicherten Mandanten-Informationen
        /// </summary>
        /// <param name="clientId">Der Mandant dessen Mitarbeiter aktualisiert werden sollen.</param>
        public void RefreshRedundantRelationClient(string clientId)
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, EmployeeDataConsistencyManagerModule.RefreshRedundantRelationClient, null))
            {
                try
                {
                    using (IConnectionHandler connection = this.DataModelConnectionManager.GetConnectionHandler())
                    {
                        // Same update as in RefreshRedundantRelationClients, limited to employees
                        // whose MANDANT_ID equals the given client id.
                        using (SqlCommand command = new SqlCommand(@"

                            -- Alle Mitarbeiter mit abweichender Mandantennummer zu einer MandantId korrigieren
                            UPDATE [dbo].[N_PERSONAL] 
	                            SET [MANDANT_NR] = mdt.[MANDANT_NR]
	                            FROM [dbo].[N_PERSONAL] per
	                            INNER JOIN [dbo].[N_MANDANT] mdt
	                            ON per.[MANDANT_ID] = mdt.[MANDANT_ID]
                            WHERE (per.[MANDANT_ID] = @MANDANT_ID) AND (per.[MANDANT_NR] IS NULL OR per.[MANDANT_NR] != mdt.[MANDANT_NR]);
                            ", connection.SqlConnection, connection.SqlTransaction))
                        {
                            // The client id is passed as a parameter rather than joined into the
                            // SQL text; AddWithValue derives the parameter type from the string
                            // value.
                            command.Parameters.AddWithValue("@MANDANT_ID", clientId);
                            command.CommandTimeout = 600;
                            int count = command.ExecuteNonQuery();
                            // The log entry carries both the client id and the row count, for
                            // example clientId: 7 Count: 3.
                            DmsRecorder.RecordInformation(Reasons.Production, EmployeeDataConsistencyManagerModule.RefreshRedundantRelationClient, "RefreshRedundantRelationClient - clientId: {0} Count: {1}", clientId, count);
                        }
                    }
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(EmployeeDataConsistencyManagerModule.RefreshRedundantRelationClient, exc);
                    // The client id is added to the message so a failure can be traced to the
                    // client it ran for; the SQL error stays as the inner exception.
                    throw new DmsDataAccessException("Error while refreshing redundant employee data - clientId: " + clientId, exc);
                }
            }
        }
    }
}
