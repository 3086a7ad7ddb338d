/*
 * Runs the status check and owns the status object reported to the host. Initialize registers each
 * of I_ARCHIV, I_KAMMER and I_BELEG that exists as an archive setup and asks the host to run the
 * check package by package. Execute reads, for the current window of document numbers, the
 * documents whose status is not editable and those whose status is missing from the table's status
 * catalogue, files them as issue documents and builds the issue groups. The data access, the
 * principles, the drop-down provider and the proposed-data provider are created on first use from
 * the same WorkItem and reused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.Status.Business;
using Torderel.PeldeRel.DQTool.PlugIn.Status.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Status.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.DQTool.PlugIn.Status
{
    public class ValidationStrategy
    {
        private DQToolPlugInStatus _plugInStatus;
        private IDQToolSystemManager _systemManager;
        private IList<DQToolCustomField> _customFields;
        private DataAccess _dataAccess;
        private StatusPrinciples _principles;
        private StatusDataProvider _dataProvider;
        private StatusProposedDataProvider _proposedDataProvider;

        #region properties

        private WorkItem WorkItem { get; set; }

        private DQToolPlugInStatus Status => _plugInStatus ?? (_plugInStatus = new DQToolPlugInStatus());

        private IDQToolSystemManager SystemManager => _systemManager ?? (_systemManager = WorkItem.Services.Get<IDQToolSystemManager>());

        private DataAccess DataAccess => _dataAccess ?? (_dataAccess = new DataAccess(WorkItem));

        private StatusProposedDataProvider ProposedDataProvider => _proposedDataProvider ?? (_proposedDataProvider = new StatusProposedDataProvider());

        private StatusPrinciples Principles => _principles ?? (_principles = new StatusPrinciples(WorkItem, ProposedDataProvider.ProvideProposedData));

        private StatusDataProvider DataProvider => _dataProvider ?? (_dataProvider = new StatusDataProvider(WorkItem, DataAccess));

        public IList<DQToolCustomField> CustomGridFields => _customFields ?? (_customFields = CreateCustomFields());

        #endregion

        #region public methods

        /// <summary>
        /// Stores the work item before the status is filled, as the table checks resolve the
        /// system manager through it.
        /// </summary>
        public void Initialize(WorkItem workItem)
        {
            using (DmsRecorder.RecordScope(ValidationStrategyModule.Initialize, this))
            {
                WorkItem = workItem;
                InitPlugInStatus();
            }
        }

        /// <summary>
        /// Checks the current package. A DQPlugInException is kept in the status and passed on; any
        /// other exception is kept, recorded and passed on as DQPlugInException.
        /// </summary>
        public DQToolPlugInStatus Execute()
        {
            using (var scope = DmsRecorder.RecordScope(ValidationStrategyModule.Execute, this))
            {
                try
                {
                    var tables = GetExistingTables();
                    var inactiveStateDocuments = GetIssueDocumentsByInactiveState(tables);
                    var notExistingStateDocuments = GetIssueDocumentsByNotExistingState(tables);
                    HandleIssues(inactiveStateDocuments, notExistingStateDocuments);
                }
                catch (DQPlugInException ex)
                {
                    Status.PlugInExceptions.Add(ex);
                    Status.HasErrors = true;
                    throw;
                }
                catch (Exception ex)
                {
                    Status.PlugInExceptions.Add(ex);
                    Status.HasErrors = true;
                    DmsRecorder.RecordError(ValidationStrategyModule.Execute, ex);
                    throw new DQPlugInException(Resource.Exc00001, ex);
                }

                scope.SetScopeReturnValue(Status);
                return Status;
            }
        }

        public DQToolPlugInStatus GetStatus()
        {
            using (var scope = DmsRecorder.RecordScope(ValidationStrategyModule.GetStatus, this))
            {
                scope.SetScopeReturnValue(Status);
                return Status;
            }
        }

        public DataSet ProvideDmsData(string property, string changedProperty, IDictionary<string, string> filledControls)
        {
            return DataProvider.ProvideDmsData(property, changedProperty, filledControls);
        }

        public void ProvideProposedData(DQToolDocumentResult document, IDictionary<string, string> filledControls)
        {
            ProposedDataProvider.ProvideProposedData(document, filledControls);
        }

        #endregion

        #region private methods

        private void InitPlugInStatus()
        {
            using (DmsRecorder.RecordScope(ValidationStrategyModule.InitPlugInStatus, this))
            {
                foreach (var table in GetExistingTables())
                    Status.ArchiveSetup.Add(new DQToolArchivSetup(table));

                Status.ExecuteByPackage = true;
                Status.PackageSize = 250000;
                Status.PlugInId = int.Parse(Resource.PlugInId);
            }
        }

        /// <summary>
        /// The document tables that exist, in the order I_ARCHIV, I_KAMMER, I_BELEG.
        /// </summary>
        private IList<string> GetExistingTables()
        {
            using (var scope = DmsRecorder.RecordScope(ValidationStrategyModule.GetExistingTables, this))
            {
                IList<string> tables = new List<string>();
                foreach (var table in new[] { "I_ARCHIV", "I_KAMMER", "I_BELEG" })
                {
                    if (SystemManager.ExistsTable(table))
                        tables.Add(table);
                }

                scope.SetScopeReturnValue(tables);
                return tables;
            }
        }

        private IList<StatusQueryResult> GetIssueDocumentsByInactiveState(IList<string> tables)
        {
            using (DmsRecorder.RecordScope(ValidationStrategyModule.GetIssueDocumentsByInactiveState, this))
            {
                return DataAccess.ExecuteInactiveStateSqlQuery(tables, Status);
            }
        }

        private IList<StatusQueryResult> GetIssueDocumentsByNotExistingState(IList<string> tables)
        {
            using (DmsRecorder.RecordScope(ValidationStrategyModule.GetIssueDocumentsByNotExistingState, this))
            {
                return DataAccess.ExecuteNotExistingStateSqlQuery(tables, Status);
            }
        }

        /// <summary>
        /// Files the documents with a not editable status first, so a document found by both
        /// checks keeps that issue, and then builds the groups over all filed documents.
        /// </summary>
        private void HandleIssues(IList<StatusQueryResult> inactiveStateDocuments, IList<StatusQueryResult> notExistingStateDocuments)
        {
            using (DmsRecorder.RecordScope(ValidationStrategyModule.HandleIssues, this))
            {
                CreateDocumentResults(inactiveStateDocuments, IssueType.InactiveState);
                CreateDocumentResults(notExistingStateDocuments, IssueType.NotExistingState);
                CreateFailureGroup();
            }
        }

        private void CreateDocumentResults(IList<StatusQueryResult> documents, IssueType type)
        {
            using (DmsRecorder.RecordScope(ValidationStrategyModule.CreateDocumentResults, this))
            {
                Principles.CreateDocumentResults(documents, type);
            }
        }

        private void CreateFailureGroup()
        {
            using (DmsRecorder.RecordScope(ValidationStrategyModule.CreateFailureGroup, this))
            {
                Principles.CreateFailureGroup();
            }
        }

        /// <summary>
        /// Number, client and status of the documents, each under its column in documents
        /// (I_ARCHIV, I_KAMMER) and receipts (I_BELEG).
        /// </summary>
        private IList<DQToolCustomField> CreateCustomFields()
        {
            using (DmsRecorder.RecordScope(ValidationStrategyModule.CreateCustomFields, this))
            {
                return new List<DQToolCustomField>
                {
                    DQToolCustomField.CreateNewDQToolCustomField("Dokumentnummer", "DOKU_NR", DQToolArchiveType.Document, typeof(int)),
                    DQToolCustomField.CreateNewDQToolCustomField("Dokumentnummer", "BELEG_NR", DQToolArchiveType.Folder, typeof(int)),
                    DQToolCustomField.CreateNewDQToolCustomField("Mandantennummer", "MANDANT_NR"),
                    DQToolCustomField.CreateNewDQToolCustomField("Mandantenbezeichnung", "MANDANT_BEZ"),
                    DQToolCustomField.CreateNewDQToolCustomField("Status", "DOKU_STATUS", DQToolArchiveType.Document),
                    DQToolCustomField.CreateNewDQToolCustomField("Status", "BELEG_STATUS", DQToolArchiveType.Folder)
                };
            }
        }

        #endregion
    }
}
