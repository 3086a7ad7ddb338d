/*
 * Runs one validation pass. It finds which document tables exist and runs three checks through
 * UIDDataAccess: comma-formatted ids, empty ids and the multiple-id query. It joins their results
 * in that order and turns each pair into an issue item with UIDPrinciples. Each item is then
 * registered with the host's issue document holder. The status object, the data access and the
 * holder are each created or fetched once and reused for every later call on this instance.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.Business;
using Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.Data;
using Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId
{
    public class ValidationStrategy
    {
        #region Private Properties

        private Torderel.Framework.WorkItemModel.WorkItem WorkItem { get; set; }

        private DQToolPlugInStatus _plugInstatus;
        /// <summary>
        /// Execute and GetStatus return this one instance. InitPlugInStatus resets
        /// ExecuteByPackage, PlugInId, HasErrors and PlugInExceptions at the start of each Execute.
        /// </summary>
        private DQToolPlugInStatus PlugInStatus =>
            _plugInstatus ?? (_plugInstatus = new DQToolPlugInStatus());

        private UIDPrinciples _principles;
        private UIDPrinciples UidPrinciples =>
            _principles ?? (_principles = new UIDPrinciples());

        private UIDDataAccess _dataAccess;
        /// <summary>
        /// Creating UIDDataAccess fetches the plug-in transaction, so that lookup happens on the
        /// first check rather than in the constructor.
        /// </summary>
        private UIDDataAccess UidDataAccess =>
            _dataAccess ?? (_dataAccess = new UIDDataAccess(WorkItem));

        private IDQToolIssueDocumentHolderService _documentHolder;
        /// <summary>
        /// The holder service is looked up in the work item once and cached for SetProposedData and
        /// CreateIssueGroups.
        /// </summary>
        private IDQToolIssueDocumentHolderService DocumentHolder
        {
            get
            {
                if (null == _documentHolder)
                {
                    _documentHolder = WorkItem.Services.Get<IDQToolIssueDocumentHolderService>();
                }

                return _documentHolder;
            }
        }

        #endregion

        #region Public Methods

        public void Initialize()
        {
            InitPlugInStatus();
        }

        #endregion

        #region Constructor

        public ValidationStrategy(Torderel.Framework.WorkItemModel.WorkItem workItem)
        {
            WorkItem = workItem;
        }

        #endregion

        /// <summary>
        /// Each check catches its own DQPlugInException and returns an empty list instead, so one
        /// failing query does not stop the others. Any other exception reaches the handlers below.
        /// The final list may hold the same document several times with different issue keys.
        /// </summary>
        public DQToolPlugInStatus Execute()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, ValidationStrategyModule.Execute, $"", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                InitPlugInStatus();
            
                try
                {
                    var existingTables = GetExistingTables();
                
                    var uidResults = CheckCorrectUiD(existingTables);
                    uidResults.AddRange(CheckEmptyUiD(existingTables));
                    uidResults.AddRange(CheckMultipleUiD(existingTables));
                    
                    SetProposedData(uidResults);
                    // Groups are created only after every issue document has been added, so they
                    // cover this run's documents.
                    DocumentHolder.CreateIssueGroups(int.Parse(Resource.PlugInId));
                }
                catch (DQPlugInException dqplugInEx)
                {
                    PlugInStatus.PlugInExceptions.Add(dqplugInEx);
                    PlugInStatus.HasErrors = true;
                    throw;
                }
                catch (System.Exception ex)
                {
                    PlugInStatus.PlugInExceptions.Add(ex);
                    PlugInStatus.HasErrors = true;
                    DmsRecorder.RecordError(ValidationStrategyModule.Execute, ex);
                    throw new DQPlugInException(Resource.EXC00002, ex);
                }

                scope.SetScopeReturnValue(PlugInStatus);
                return PlugInStatus;
            }
        }

        public DQToolPlugInStatus GetStatus()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, ValidationStrategyModule.GetStatus, $"", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                scope.SetScopeReturnValue(PlugInStatus);
                return PlugInStatus;
            }
        }

        private void InitPlugInStatus()
        {
            using (DmsRecorder.RecordScope(Reasons.Job, ValidationStrategyModule.InitPlugInStatus, $"", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                PlugInStatus.ExecuteByPackage = false;
                PlugInStatus.PlugInId = 3;
                PlugInStatus.HasErrors = false;
                PlugInStatus.PlugInExceptions.Clear();
            }
        }

        /// <summary>
        /// Checks three fixed table names in a fixed order and returns only those present. An empty
        /// result makes every check return an empty list.
        /// </summary>
        private IList<string> GetExistingTables()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, ValidationStrategyModule.GetExistingTables, $"", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var tableManager = WorkItem.Services.Get<IDQToolSystemManager>();

                IList<string> tables = new List<string>();
                if (tableManager.ExistsTable("I_ARCHIV"))
                    tables.Add("I_ARCHIV");

                if (tableManager.ExistsTable("I_BELEG"))
                    tables.Add("I_BELEG");

                if (tableManager.ExistsTable("I_KAMMER"))
                    tables.Add("I_KAMMER");

                scope.SetScopeReturnValue(tables);
                return tables;
            }
        }

        /// <summary>
        /// Only a DQPlugInException is caught and logged. It yields an empty list, while other
        /// exceptions propagate to Execute.
        /// </summary>
        private List<KeyValuePair<DQToolDocumentResult, string>> CheckMultipleUiD(IList<string> tableNames)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, ValidationStrategyModule.CheckMultipleUiD, $"", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var resultList = new List<KeyValuePair<DQToolDocumentResult, string>>();

                try
                {
                    resultList = UidDataAccess.ExecuteMultipleUidQuery(tableNames);
                }
                catch (DQPlugInException plugInEx)
                {
                    DmsRecorder.RecordError(ValidationStrategyModule.CheckMultipleUiD, plugInEx.Message);
                }

                scope.SetScopeReturnValue(resultList);
                return resultList;
            }
        }

        /// <summary>
        /// Follows the same pattern as CheckMultipleUiD, but runs the empty-or-null query.
        /// </summary>
        private List<KeyValuePair<DQToolDocumentResult, string>> CheckEmptyUiD(IList<string> tableNames)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, ValidationStrategyModule.CheckEmptyUiD, $"", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var resultList = new List<KeyValuePair<DQToolDocumentResult, string>>();

                try
                {
                    resultList = UidDataAccess.ExecuteEmptyOrNullUidQuery(tableNames);
                }
                catch (DQPlugInException plugInEx)
                {
                    DmsRecorder.RecordError(ValidationStrategyModule.CheckEmptyUiD, plugInEx.Message);
                }

                scope.SetScopeReturnValue(resultList);
                return resultList;
            }
        }
        

        /// <summary>
        /// Follows the same pattern as CheckMultipleUiD, but runs the comma-format query.
        /// </summary>
        private List<KeyValuePair<DQToolDocumentResult, string>> CheckCorrectUiD(IList<string> tableNames)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, ValidationStrategyModule.CheckCorrectUiD, $"", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var resultList = new List<KeyValuePair<DQToolDocumentResult, string>>();

                try
                {
                    resultList = UidDataAccess.ExecuteUidNotCorrectQuery(tableNames);
                }
                catch (DQPlugInException plugInEx)
                {
                    DmsRecorder.RecordError(ValidationStrategyModule.CheckCorrectUiD, plugInEx.Message);
                }

                scope.SetScopeReturnValue(resultList);
                return resultList;
            }

        }

        /// <summary>
        /// A document is added only if the holder does not already have one under the key built
        /// from its sys id and DDC name. A DQPlugInException ends the loop and is only logged, so
        /// documents added before it stay registered.
        /// </summary>
        private void SetProposedData(List<KeyValuePair<DQToolDocumentResult, string>> issueDocuments)
        {
            using (DmsRecorder.RecordScope(Reasons.Job, ValidationStrategyModule.SetProposedData, "", "Torderel.PeldeRel.DQTool.PlugIn", this, issueDocuments))
            {
                try
                {
                    IList<DQToolDocumentResult> validationItems = UidPrinciples.CreateValidationItems(issueDocuments);
                    foreach (var item in validationItems)
                    {
                        if (!DocumentHolder.ExistsDocument(int.Parse(Resource.PlugInId),
                            DocumentHolder.CreateDocumentKey(item.XXSysId.ToString(), item.DDCName)))
                        {
                            DocumentHolder.AddIssueDocument(int.Parse(Resource.PlugInId), item);
                        }
                    }
                }
                catch (DQPlugInException plugInEx)
                {
                    DmsRecorder.RecordError(ValidationStrategyModule.SetProposedData, plugInEx.Message);
                }
            }
        }
    }
}
