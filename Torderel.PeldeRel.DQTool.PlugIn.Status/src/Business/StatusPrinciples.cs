/*
 * Turns status query hits into issue documents for the data-quality tool and registers them with a
 * shared document holder. For each hit, CreateDocumentResults copies the identifying fields and
 * builds a WrongData validation item. That item's incorrect "Status" property is keyed
 * BELEG_STATUS for I_BELEG containers and DOKU_STATUS otherwise. It also picks the issue key and
 * error text from the IssueType and attaches the proposed-data callback given at construction. A
 * hit whose sys id and container name are already held is not added again. CreateFailureGroup then
 * asks the holder to build issue groups for this plug-in id.
 */
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.Status.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Status.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.Status.Business
{
    public class StatusPrinciples
    {
        /// <summary>
        /// Property to store the WorkItem for Spare
        /// </summary>
        private WorkItem WorkItem { get; set; }


        private IDQToolIssueDocumentHolderService _dQToolIssueDocumentHolderService;
        /// <summary>
        /// This property provides an access to the IDQToolIssueDocumentHolderService class
        /// </summary>
        private IDQToolIssueDocumentHolderService DocumentHolder
        {
            get
            {
                // Fetched from the WorkItem services once and cached, so every document in a run
                // goes to the same holder instance.
                if (_dQToolIssueDocumentHolderService == null)
                {
                    _dQToolIssueDocumentHolderService = WorkItem.Services.Get<IDQToolIssueDocumentHolderService>();
                }
                return _dQToolIssueDocumentHolderService;
            }
        }


        /// <summary>
        /// Property for the proposed data provider method
        /// </summary>
        private Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider { get; set; }
        
        /// <summary>
        /// The callback is stored unchanged and attached to every validation item this instance
        /// creates, e.g. StatusProposedDataProvider.ProvideProposedData.
        /// </summary>
        public StatusPrinciples(WorkItem workItem, Action<DQToolDocumentResult, IDictionary<string, string>> proposedDataProvider)
        {
            WorkItem = workItem;
            ProposedDataProvider = proposedDataProvider;
        }

        /// <summary>
        /// This method creates the document results
        /// </summary>
        /// <param name="issueDocuments">List with invalid issue documents</param>
        /// <param name="type">Type of the issue</param>
        public void CreateDocumentResults(IList<StatusQueryResult> issueDocuments, IssueType type)
        {
            using IRecorderScope recorderScope = DmsRecorder.RecordScope(
                StatusPrinciplesModule.CreateDocumentResults, this);

            foreach (StatusQueryResult item in issueDocuments)
            {
                DQToolDocumentResult document = new DQToolDocumentResult();

                //Optional
                document.DocumentNumber = item.DocumentNumber;
                document.XXSysId = item.XXSysId;
                document.XHDoc = item.XHDoc;
                document.UniqueDocId = item.UniqueDocId;
                document.DDCName = item.DDCName;
                document.PlugInId = item.PlugInId;

                //Validation items
                DQToolValidationItem validationItem = DQToolValidationItem.CreateNewDQToolValidationItem(String.Empty, DQToolValidationType.WrongData);
                document.Validation = validationItem;

                // The current, faulty state is kept as propertyItem.Value and later formatted into
                // the error text.
                DQToolPropertyItem propertyItem = DQToolPropertyItem.CreatePropertyItem("Status", item.State, true);

                // The key must match the column name ProvideDmsData returns for that property;
                // I_BELEG maps to BELEG_STATUS, and any other container name, null included, falls
                // to DOKU_STATUS.
                switch (item.DDCName)
                {
                    case "I_BELEG":
                        validationItem.IncorrectData.Add("BELEG_STATUS", propertyItem);
                        propertyItem.VisibleColumnsInManualCleansingDropDown.Add("BELEG_STATUS");
                        break;
                    default:
                        validationItem.IncorrectData.Add("DOKU_STATUS", propertyItem);
                        propertyItem.VisibleColumnsInManualCleansingDropDown.Add("DOKU_STATUS");
                        break;
                }

                // For example, InactiveState with state "X" adds IssueKeyInactiveState and formats
                // StatusInActiveErrorText with "X"; None adds no issue key and leaves ErrorText as
                // created.
                switch (type)
                {
                    case IssueType.InactiveState:
                        document.IssueKeys.Add(Resource.IssueKeyInactiveState);
                        document.Validation.ErrorText = String.Format(Resource.StatusInActiveErrorText, propertyItem.Value);
                        break;
                    case IssueType.NotExistingState:
                        document.IssueKeys.Add(Resource.IssueKeyNotExistingState);
                        document.Validation.ErrorText = String.Format(Resource.StatusNotExistErrorText, propertyItem.Value);
                        break;
                }

                validationItem.ProposedDataProvider = ProposedDataProvider;

                // The key is built from XXSysId and DDCName, so a second hit for the same pair,
                // say one listed both as inactive and not existing, keeps only the first document;
                // int.Parse throws FormatException if Resource.PlugInId is not an integer.
                if (!DocumentHolder.ExistsDocument(int.Parse(Resource.PlugInId), DocumentHolder.CreateDocumentKey(document.XXSysId.ToString(), document.DDCName)))
                {
                    DocumentHolder.AddIssueDocument(int.Parse(Resource.PlugInId), document);
                }
            }
        }

        /// <summary>
        /// This method creates the failure group for the Widget
        /// </summary>
        public void CreateFailureGroup()
        {
            using IRecorderScope recorderScope = DmsRecorder.RecordScope(
                StatusPrinciplesModule.CreateFailureGroup, this);

            DocumentHolder.CreateIssueGroups(int.Parse(Resource.PlugInId));
        }
    }
}
