/*
 * Runs the filing-structure (ARP) check and owns the status object reported to the host.
 * Initialize registers each existing table with a filing structure (I_ARCHIV, I_KAMMER) as an
 * archive setup and asks the host to run the check package by package. For the current window of
 * document numbers Execute selects the suspect documents by SQL, checks them against the filing
 * structure with the principles, which file them and build the issue groups, and then lets the
 * automatic clean-up propose the corrections group by group. The shared-layer access, data access,
 * providers and custom grid fields are created on first use and reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Business;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Data;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP
{
    public class ValidationStrategy
    {
        private DQToolPlugInStatus _plugInStatus;
        private IDQToolSystemManager _systemManager;
        private IList<DQToolCustomField> _customFields;
        private ARPSharedLayerAccess _sharedLayerAccess;
        private ARPDataAccess _dataAccess;
        private ARPDataProvider _dataProvider;
        private ARPProposedDataProvider _proposedDataProvider;

        #region properties

        private WorkItem WorkItem { get; set; }

        private DQToolPlugInStatus Status => _plugInStatus ?? (_plugInStatus = new DQToolPlugInStatus());

        private IDQToolSystemManager SystemManager => _systemManager ?? (_systemManager = WorkItem.Services.Get<IDQToolSystemManager>());

        private ARPSharedLayerAccess SharedLayerAccess => _sharedLayerAccess ?? (_sharedLayerAccess = new ARPSharedLayerAccess(WorkItem));

        private ARPDataAccess DataAccess => _dataAccess ?? (_dataAccess = new ARPDataAccess(WorkItem));

        public ARPDataProvider DataProvider => _dataProvider ?? (_dataProvider = new ARPDataProvider(SharedLayerAccess));

        public ARPProposedDataProvider ProposedDataProvider => _proposedDataProvider ?? (_proposedDataProvider = new ARPProposedDataProvider(SharedLayerAccess));

        public IList<DQToolCustomField> CustomGridFields => _customFields ?? (_customFields = CreateCustomGridFields());

        #endregion

        #region public methods

        public void Initialize(WorkItem workItem)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.Initialize, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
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
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.Execute, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                try
                {
                    var queryResult = FindIssueDocumentsBySql(GetExistingTables());
                    FindPrinciples(queryResult);
                    FindValuesForAutomaticCleanUp();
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
                    throw new DQPlugInException(Resources.Exc00002, ex);
                }

                scope.SetScopeReturnValue(Status);
                return Status;
            }
        }

        public DQToolPlugInStatus GetStatus()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.GetStatus, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                scope.SetScopeReturnValue(Status);
                return Status;
            }
        }

        #endregion

        #region private methods

        private void InitPlugInStatus()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.InitPlugInStatus, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                foreach (var table in GetExistingTables())
                    Status.ArchiveSetup.Add(new DQToolArchivSetup(table));

                Status.ExecuteByPackage = true;
                Status.PackageSize = 250000;
                Status.PlugInId = int.Parse(Resources.PlugInId);
            }
        }

        /// <summary>
        /// The existing document tables that carry a filing structure; receipts (I_BELEG) have none.
        /// </summary>
        private IList<string> GetExistingTables()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.GetExistingTables, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                IList<string> tables = new List<string>();
                if (SystemManager.ExistsTable("I_ARCHIV"))
                    tables.Add("I_ARCHIV");
                if (SystemManager.ExistsTable("I_KAMMER"))
                    tables.Add("I_KAMMER");

                scope.SetScopeReturnValue(tables);
                return tables;
            }
        }

        private IList<ARPQueryResult> FindIssueDocumentsBySql(IList<string> tables)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.FindIssueDocumentsBySql, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                IList<ARPQueryResult> queryResult = DataAccess.ExecuteArpValidationQuery(tables, Status).ToList();
                scope.SetScopeReturnValue(queryResult);
                return queryResult;
            }
        }

        /// <summary>
        /// Runs every rule over the suspect documents, which files each failing document once with
        /// all its issue keys, and then builds the issue groups.
        /// </summary>
        private void FindPrinciples(IList<ARPQueryResult> queryResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.FindPrinciples, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var principles = new ARPPrinciples(SharedLayerAccess, queryResult, ProposedDataProvider, WorkItem);
                principles.FindIncorrectAreaIdDescriptionConnection();
                principles.FindIncorrectFolderIdDescriptionConnection();
                principles.FindIncorrectRegisterIdDescriptionConnection();
                principles.FindDeadRegister();
                principles.FindDeadOrdner();
                principles.CreateIssueGroups();
            }
        }

        /// <summary>
        /// Proposes the corrections of the groups: the id-name passes of register, folder and area,
        /// the dead register and folder passes, and last the pass over the groups left to the user.
        /// </summary>
        private void FindValuesForAutomaticCleanUp()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.FindValuesForAutomaticCleanUp, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var cleanUp = new ARPAutomaticCleanUp(SharedLayerAccess, WorkItem);
                cleanUp.FindValuesForIncorrectRegisterIdDescriptionConnection();
                cleanUp.FindValuesForIncorrectOrdnerIdDescriptionConnection();
                cleanUp.FindValuesForIncorrectBereichIdDescriptionConnection();
                cleanUp.FindValuesForDeadRegister();
                cleanUp.FindValuesForDeadOrdner();
                cleanUp.FindLastIncorrectEntry();
            }
        }

        private IList<DQToolCustomField> CreateCustomGridFields()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, ValidationStrategyModule.CreateCustomGridFields, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                return new List<DQToolCustomField>
                {
                    DQToolCustomField.CreateNewDQToolCustomField("Dokumentnummer", "DOKU_NR", DQToolArchiveType.Document, typeof(int)),
                    DQToolCustomField.CreateNewDQToolCustomField("Mandantennummer", "MANDANT_NR"),
                    DQToolCustomField.CreateNewDQToolCustomField("Mandantenbezeichnung", "MANDANT_BEZ"),
                    DQToolCustomField.CreateNewDQToolCustomField("Bereich", "ARP_BEREICH_BEZ", DQToolArchiveType.Document),
                    DQToolCustomField.CreateNewDQToolCustomField("Ordner", "ARP_ORDNER_BEZ", DQToolArchiveType.Document),
                    DQToolCustomField.CreateNewDQToolCustomField("Register", "ARP_REGISTER_BEZ", DQToolArchiveType.Document)
                };
            }
        }

        #endregion
    }
}
