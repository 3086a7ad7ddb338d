/*
 * Checks every row of the query result against the current filing structure (area, folder,
 * register) reached through the shared layer access, and records each failing document as an issue
 * in the DQ tool's issue holder service. Each public Find method filters the same QueryResult,
 * builds the same six-entry incorrect-data dictionary for every hit and passes it to
 * HandleIssueDocument. That method keys documents by XXSysId and DdcName, so a document caught by
 * several checks becomes one result that collects several issue keys. Every result gets the
 * proposed-data provider's method as its callback for manual correction.
 */
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Data;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.Business
{
    /// <summary>
    /// Diese Klasse verwaltet alle Validierungsregeln des ARP-Plug-In.
    /// </summary>
    public class ARPPrinciples
    {
        private WorkItem WorkItem { get; set; }

        private IList<ARPQueryResult> QueryResult { get; set; }

        private ARPSharedLayerAccess SharedLayerAccess { get; set; }

        private ARPProposedDataProvider ProposedDataProvider { get; set; }

        /// <summary>
        /// Backing field for the lazily resolved service below.
        /// </summary>
        private IDQToolIssueDocumentHolderService _dqToolIssueDocumentHolderService;

        private IDQToolIssueDocumentHolderService DQToolIssueDocumentHolderService
        {
            get
            {
                // The service is resolved from the work item on first use, not in the constructor,
                // so the work item's services only need to be available once an issue is handled
                // or a group is created.
                if (_dqToolIssueDocumentHolderService == null)
                {
                    _dqToolIssueDocumentHolderService = WorkItem.Services.Get<IDQToolIssueDocumentHolderService>();
                }
                return _dqToolIssueDocumentHolderService;
            }
        }

        public ARPPrinciples(ARPSharedLayerAccess sharedLayerAccessItem,
                             IList<ARPQueryResult> queryResult,
                             ARPProposedDataProvider proposedDataProvider,
                             WorkItem workItem)
        {
            // The list is stored by reference, so every Find method sees the caller's list as it
            // is at the time of the call.
            this.SharedLayerAccess = sharedLayerAccessItem;
            this.QueryResult = queryResult;
            this.WorkItem = workItem;
            this.ProposedDataProvider = proposedDataProvider;
        }

        /// <summary>
        /// Analysiert die gelieferten Ergebnisse darauf, ob die Bereich-Beziehung durch
        /// das DQ-Tool repariert werden muss.
        /// </summary>
        public void FindIncorrectAreaIdDescriptionConnection()
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.FindIncorrectAreaIdDescriptionConnection, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // A row is flagged if its area id no longer exists, or if its stored description
                // differs from the current one. Because of the short-circuit, the description is
                // looked up only for existing ids. The string comparison is exact: BereichId 7
                // stored as "Finance" against a current "Finance " is flagged.
                var falseDocs = this.QueryResult
                                .Where(doc => !this.SharedLayerAccess.ExistBereichId(doc.BereichId)
                                              || doc.BereichBez != this.SharedLayerAccess.GetBereichBezById(doc.BereichId.ToString()))
                                .ToList();

                foreach (var doc in falseDocs)
                {
                    // Mismatch checks pass DQToolPreallocationMode.No. CreateIncorrectData applies
                    // this mode only to the area description item.
                    var incorrectData = CreateIncorrectData(doc, DQToolPreallocationMode.No);
                    HandleIssueDocument(doc, incorrectData, Resources.IssueKeyFindIncorrectAreaIdDescriptionConnection, DQToolValidationType.Automatic);
                }
            }
        }

        /// <summary>
        /// Analysiert die gelieferten Ergebnisse darauf, ob die Ordner-Beziehung durch
        /// das DQ-Tool repariert werden muss.
        /// </summary>
        public void FindIncorrectFolderIdDescriptionConnection()
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.FindIncorrectFolderIdDescriptionConnection, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Same rule as the area check, applied to the folder id and folder description.
                var falseDocs = this.QueryResult
                                .Where(doc => !this.SharedLayerAccess.ExistOrdnerId(doc.OrdnerId)
                                              || doc.OrdnerBez != this.SharedLayerAccess.GetOrdnerBezById(doc.OrdnerId.ToString()))
                                .ToList();

                foreach (var doc in falseDocs)
                {
                    var incorrectData = CreateIncorrectData(doc, DQToolPreallocationMode.No);
                    HandleIssueDocument(doc, incorrectData, Resources.IssueKeyFindIncorrectFolderIdDescriptionConnection, DQToolValidationType.Automatic);
                }
            }
        }

        /// <summary>
        /// Analysiert die gelieferten Ergebnisse darauf, ob die Register-Beziehung durch
        /// das DQ-Tool repariert werden muss.
        /// </summary>
        public void FindIncorrectRegisterIdDescriptionConnection()
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.FindIncorrectRegisterIdDescriptionConnection, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Same rule as the area check, applied to the register id and register
                // description.
                var falseDocs = this.QueryResult
                                .Where(doc => !this.SharedLayerAccess.ExistRegisterId(doc.RegisterId)
                                              || doc.RegisterBez != this.SharedLayerAccess.GetRegisterBezById(doc.RegisterId.ToString()))
                                .ToList();

                foreach (var doc in falseDocs)
                {
                    // Rows with no register can still pass the filter above, for instance when id
                    // 0 has no register entry. Both conditions must hold, so a blank description
                    // with a non-zero id is still reported.
                    if (String.IsNullOrWhiteSpace(doc.RegisterBez) && doc.RegisterId == 0)
                    {
                        // Das Register ist frei in der DQTool_ARP_* View.
                        continue;
                    }

                    var incorrectData = CreateIncorrectData(doc, DQToolPreallocationMode.No);
                    HandleIssueDocument(doc, incorrectData, Resources.IssueKeyFindIncorrectRegisterIdDescriptionConnection, DQToolValidationType.Automatic);
                }
            }
        }

        /// <summary>
        /// Analysiert die gelieferten Ergebnisse darauf, ob das angegebene Register aus der ARP-Datenbank
        /// gelöscht wurde.
        /// </summary>
        public void FindDeadRegister()
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.FindDeadRegister, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Only existence is checked here: a row is reported when no folder is found for
                // its register id. Descriptions are not compared.
                var falseDocs = this.QueryResult.Where(doc => !this.SharedLayerAccess.ExistsOrdnerByRegisterId(doc.RegisterId)).ToList();
                foreach (var doc in falseDocs)
                {
                    if (doc.RegisterId == 0 && String.IsNullOrWhiteSpace(doc.RegisterBez))
                    {
                        // Das Register ist frei in der DQTool_ARP_* View.
                        continue;
                    }
                    // Unlike the mismatch checks, the dead-entry checks pass
                    // DQToolPreallocationMode.All for the area description item.
                    var incorrectData = CreateIncorrectData(doc, DQToolPreallocationMode.All);
                    HandleIssueDocument(doc, incorrectData, Resources.IssueKeyFindDeadRegister, DQToolValidationType.Automatic);
                }
            }
        }

        /// <summary>
        /// Analysiert die gelieferten Ergebnisse darauf, ob der angegebene Ordner aus der ARP-Datenbank
        /// gelöscht wurde.
        /// </summary>
        public void FindDeadOrdner()
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.FindDeadFolder, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // A row is reported when no area is found for its folder id. There is no exemption
                // for an empty folder, so every such row is reported whatever its description.
                var falseDocs = this.QueryResult.Where(doc => !this.SharedLayerAccess.ExistsBereichByOrdnerId(doc.OrdnerId)).ToList();
                foreach (var doc in falseDocs)
                {
                    var incorrectData = CreateIncorrectData(doc, DQToolPreallocationMode.All);
                    HandleIssueDocument(doc, incorrectData, Resources.IssueKeyFindDeadFolder, DQToolValidationType.Automatic);
                }
            }
        }

        /// <summary>
        /// Fügt dem DQTool eine IssueGroup hinzu.
        /// </summary>
        public void CreateIssueGroups()
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.CreateIssueGroups, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // The plug-in id is parsed from the resources on every call. Int32.Parse throws if
                // that resource is not an integer string.
                DQToolIssueDocumentHolderService.CreateIssueGroups(Int32.Parse(Resources.PlugInId));
            }
        }

        #region Utility methods

        private bool ExistsDocumentResult(ARPQueryResult issueDocument)
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.ExistsDocumentResult, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // The key is built from XXSysId and DdcName in the same way as in
                // GetDocumentResult, so the existence test and the fetch address the same entry.
                var isInList = DQToolIssueDocumentHolderService.ExistsDocument(Int32.Parse(Resources.PlugInId), DQToolIssueDocumentHolderService.CreateDocumentKey(issueDocument.XXSysId.ToString(), issueDocument.DdcName));
                recordScope.SetScopeReturnValue(isInList);
                return isInList;
            }
        }

        private DQToolDocumentResult GetDocumentResult(ARPQueryResult issueDocument)
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.GetDocumentResult, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                DQToolDocumentResult result = DQToolIssueDocumentHolderService.GetDocumentResult(Int32.Parse(Resources.PlugInId), DQToolIssueDocumentHolderService.CreateDocumentKey(issueDocument.XXSysId.ToString(), issueDocument.DdcName));
                recordScope.SetScopeReturnValue(result);
                return result;
            }
        }

        private void HandleIssueDocument(ARPQueryResult issueDocument, IDictionary<string, DQToolPropertyItem> incorrectData, string issueKey, DQToolValidationType type)
        {
            // The document, incorrect data and issue key are passed to the record scope as the
            // "{0}-{1}-{2}" format arguments.
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.HandleIssueDocument, "{0}-{1}-{2}", "Torderel.PeldeRel.DQTool.PlugIn", this, issueDocument, incorrectData, issueKey))
            {
                DQToolDocumentResult resultDoc;
                // A document can only be added once, so later checks on the same document merge
                // into the existing result.
                if (ExistsDocumentResult(issueDocument))
                {
                    resultDoc = GetDocumentResult(issueDocument);
                    // Existing entries win. CreateIncorrectData always produces the same six keys,
                    // so on a second hit nothing new is added here and only the issue key is
                    // appended.
                    foreach (KeyValuePair<string, DQToolPropertyItem> pair in incorrectData)
                    {
                        if (!resultDoc.Validation.IncorrectData.ContainsKey(pair.Key))
                            resultDoc.Validation.IncorrectData.Add(pair.Key, pair.Value);
                    }
                    resultDoc.IssueKeys.Add(issueKey);

                    // The validation type only ever moves up in the enum's order. All callers here
                    // pass Automatic, so a result added by these checks keeps that value.
                    if (resultDoc.Validation.ValidationType < type)
                        resultDoc.Validation.ValidationType = type;
                }
                else
                {
                    // A new validation item is built from an empty string and the given type, then
                    // filled with all incorrect entries.
                    var validation = DQToolValidationItem.CreateNewDQToolValidationItem(String.Empty, type);
                    foreach (KeyValuePair<string, DQToolPropertyItem> pair in incorrectData)
                    {
                        validation.IncorrectData.Add(pair.Key, pair.Value);
                    }

                    resultDoc = DQToolDocumentResult.CreateNewDocumentResult(issueDocument.XXSysId, issueDocument.XHDoc, issueDocument.DdcName, issueDocument.UniqueDocId, false, validation, Int32.Parse(Resources.PlugInId), issueKey);
                    // The document number is set after creation because CreateNewDocumentResult
                    // takes no parameter for it.
                    resultDoc.DocumentNumber = issueDocument.DokuNr;
                    this.DQToolIssueDocumentHolderService.AddIssueDocument(Int32.Parse(Resources.PlugInId), resultDoc);
                }
                // This runs in both branches, so merged results also point at the provider.
                // Repeated hits just assign the same callback again.
                resultDoc.Validation.ProposedDataProvider = this.ProposedDataProvider.ProvideProposedData;
            } // using
        }

        /// <summary>
        /// Builds an id item and a description item for each of area, folder and register. Only the
        /// area description item receives the caller's preallocation mode; all the others use No.
        /// </summary>
        private IDictionary<string, DQToolPropertyItem> CreateIncorrectData(ARPQueryResult issueDocument, DQToolPreallocationMode isPreallocateBereich)
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPPrinciplesModule.CreateIncorrectData, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                IDictionary<string, DQToolPropertyItem> incorrectValues = new Dictionary<string, DQToolPropertyItem>();

                DQToolPropertyItem bereichIdValue = DQToolPropertyItem.CreatePropertyItem("ARP_BEREICH_ID", issueDocument.BereichId.ToString(), false, DQToolPreallocationMode.No, false, 0, false, true, false);
                DQToolPropertyItem bereichValue = DQToolPropertyItem.CreatePropertyItem("Bereich:", issueDocument.BereichBez, true, isPreallocateBereich, true, 1, true, true, false);
                DQToolPropertyItem ordnerIdValue = DQToolPropertyItem.CreatePropertyItem("ARP_ORDNER_ID", issueDocument.OrdnerId.ToString(), false, DQToolPreallocationMode.No, false, 0, false, true, false);
                DQToolPropertyItem ordnerValue = DQToolPropertyItem.CreatePropertyItem("Ordner:", issueDocument.OrdnerBez, true, DQToolPreallocationMode.No, true, 2, true, true, false);
                DQToolPropertyItem registerIdValue = DQToolPropertyItem.CreatePropertyItem("ARP_REGISTER_ID", issueDocument.RegisterId.ToString(), false, DQToolPreallocationMode.No, false, 0, false, true, false);
                DQToolPropertyItem registerValue = DQToolPropertyItem.CreatePropertyItem("Register:", issueDocument.RegisterBez, true, DQToolPreallocationMode.No, false, 3, true, true, false);

                // The three id items are taken out of the group key. The description items keep
                // the setting CreatePropertyItem gave them.
                bereichIdValue.IsUsedForGroupKey = false;
                // Each description item lists its description column in the manual-cleansing
                // drop-down and names its id column as ValueColumn. A user who picks a description
                // therefore supplies the matching id, and ARPProposedDataProvider reads that id
                // back.
                bereichValue.VisibleColumnsInManualCleansingDropDown.Add("ARP_BEREICH_BEZ");
                bereichValue.ValueColumn = "ARP_BEREICH_ID";
                ordnerIdValue.IsUsedForGroupKey = false;
                ordnerValue.VisibleColumnsInManualCleansingDropDown.Add("ARP_ORDNER_BEZ");
                ordnerValue.ValueColumn = "ARP_ORDNER_ID";
                registerIdValue.IsUsedForGroupKey = false;
                registerValue.VisibleColumnsInManualCleansingDropDown.Add("ARP_REGISTER_BEZ");
                registerValue.ValueColumn = "ARP_REGISTER_ID";

                // The dictionary keys match the keys ProvideProposedData writes, so incorrect and
                // proposed values line up field by field.
                incorrectValues.Add("ARP_BEREICH_ID", bereichIdValue);
                incorrectValues.Add("ARP_BEREICH_BEZ", bereichValue);
                incorrectValues.Add("ARP_ORDNER_ID", ordnerIdValue);
                incorrectValues.Add("ARP_ORDNER_BEZ", ordnerValue);
                incorrectValues.Add("ARP_REGISTER_ID", registerIdValue);
                incorrectValues.Add("ARP_REGISTER_BEZ", registerValue);

                recordScope.SetScopeReturnValue(incorrectValues);
                return incorrectValues;
            }
        }

        #endregion
    }
}
