/*
 * Clears the branch GUID column in N_KZL_NL for every branch that has no company link, and logs
 * how many rows changed. The connection manager is resolved from the work item's services on first
 * use and kept for later calls. The update runs on a connection handler taken from that manager,
 * enlisted in the handler's transaction. Any failure is recorded and rethrown as a
 * DmsDataAccessException, with the original exception as its inner exception.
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
    /// Konsistenzmanager für den Branchen-Datenbestand
    /// </summary>
    [Service(typeof(IBranchDataConsistencyManager))]
    public class BranchDataConsistencyManager : IBranchDataConsistencyManager
    {
        /// <summary>The work item</summary>
        private readonly WorkItem _workItem;

        /// <summary>
        /// The data model connection manager.
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;

        /// <summary>
        /// Initialisierung der Branchen-Daten-Konsistenz-Verwaltung
        /// </summary>
        /// <param name="workItem">The work item to use</param>
        public BranchDataConsistencyManager([ServiceDependency] WorkItem workItem)
        {
            // Only stored here; its services are read lazily through DataModelConnectionManager.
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
                    // The recorder scope wraps only the first resolution; later reads return the
                    // stored manager directly.
                    using (DmsRecorder.RecordScope(Reasons.Verbose, BranchDataConsistencyManagerModule.DataModelConnectionManager, null))
                    {
                        // If two threads get past the null check together, EnsureInitialized keeps
                        // the first manager stored.
                        this._dataModelConnectionManager = LazyInitializer.EnsureInitialized(ref this._dataModelConnectionManager, () => this._workItem.Services.Get<IDmsDataModelConnectionManager>());
                    }
                }

                return this._dataModelConnectionManager;
            }
        }
        
        /// <summary>
        /// Löscht für alle Branchen (N_KZL_NL) die Einträge in der Spalte KZL_NL_GUID, wo keine KZL_UNT_LINK Beziehung (Branchen muss einem Mandanten zugeordnet sein) besteht.
        /// </summary>
        public void DeleteGuidForBranchMissingCompany()
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, BranchDataConsistencyManagerModule.DeleteGuidForBranchMissingCompany, null))
            {
                try
                {
                    using (IConnectionHandler connection = this.DataModelConnectionManager.GetConnectionHandler())
                    {
                        // The IS NOT NULL condition leaves out rows whose GUID is already null, so
                        // the count below covers only rows actually cleared. The command gets the
                        // handler's transaction because SqlClient refuses to run a command on a
                        // connection with a pending transaction unless the command is enlisted in
                        // it.
                        using (SqlCommand command = new SqlCommand(@"
                            Update [dbo].[N_KZL_NL] SET [KZL_NL_GUID] = null WHERE [KZL_UNT_LINK] IS NULL AND KZL_NL_GUID IS NOT NULL;
                            ", connection.SqlConnection, connection.SqlTransaction))
                        {
                            int count = command.ExecuteNonQuery();
                            DmsRecorder.RecordInformation(Reasons.Production, BranchDataConsistencyManagerModule.DeleteGuidForBranchMissingCompany, "DeleteGuidForBranchMissingCompany Count: {0}", count);
                        }
                    }
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(BranchDataConsistencyManagerModule.DeleteGuidForBranchMissingCompany, exc);
                    // The original exception stays as the inner exception, so callers can see the
                    // SQL error behind the wrapper.
                    throw new DmsDataAccessException("Error while deleting the guids for branches with missing company.", exc);
                }
            }
        }
    }
}
