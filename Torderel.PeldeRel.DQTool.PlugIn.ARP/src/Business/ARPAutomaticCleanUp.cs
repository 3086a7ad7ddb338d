/*
 * Proposes corrected filing locations (area, folder and register IDs and names) for flagged
 * document groups and applies each group's result to all of its documents. Each public Find method
 * selects groups by an issue key, or by the UserInput validation type for FindLastIncorrectEntry.
 * It judges the first document of each group against lookups from ARPSharedLayerAccess. It then
 * either fills ProposedData and sets SingleSelection, or sets UserInput with an error text for
 * manual review. SynchronizeGroupDocuments then copies that outcome to the rest of the group.
 * ProposedData is shared state across passes: a value written by one pass is never overwritten by
 * a later one, and GetTemporryField reads it in preference to the incorrect value.
 */
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Data;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.WorkItemModel;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.Business
{
    /// <summary>
    /// Holds no results of its own; every outcome is written into the Validation objects of
    /// documents owned by the issue document holder service.
    /// </summary>
    public class ARPAutomaticCleanUp
    {
        /// <summary>
        /// Used only to resolve the issue document holder service on first use.
        /// </summary>
        private WorkItem WorkItem { get; set; }
        /// <summary>
        /// Fetched from the service on every access, so each group query sees the service's current
        /// list. Throws if the plug-in id resource does not parse as an integer.
        /// </summary>
        private IList<DQToolFailureGroup> Groups => DQToolIssueDocumentHolderService.GetIssueGroups(int.Parse(Resources.PlugInId));
        
        private IDQToolIssueDocumentHolderService _dQToolIssueDocumentHolderService;
        /// <summary>
        /// Resolved lazily and cached, so the service is looked up through the work item at most
        /// once per instance, on the first Groups access.
        /// </summary>
        private IDQToolIssueDocumentHolderService DQToolIssueDocumentHolderService =>
            _dQToolIssueDocumentHolderService ?? (_dQToolIssueDocumentHolderService = WorkItem.Services.Get<IDQToolIssueDocumentHolderService>());

        /// <summary>
        /// Source of every existence, validity and name/ID lookup used by the passes below.
        /// </summary>
        private ARPSharedLayerAccess SharedLayerAccess { get; set; }
        public ARPAutomaticCleanUp(ARPSharedLayerAccess sharedLayerAccess, WorkItem workItem)
        {
            SharedLayerAccess = sharedLayerAccess;
            WorkItem = workItem;
        }

        /// <summary>
        /// Prüfen auf falsche IDs aber gültige register Bezeichnung.
        /// </summary>
        public void FindValuesForIncorrectRegisterIdDescriptionConnection()
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.FindValuesForIncorrectRegisterIdDescriptionConnection,
    args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // Only groups whose IssueKeys contain this key are processed; a group carrying
                // several keys is visited by each matching pass.
                foreach (var g in GetGroupsByIssueKey(Resources.IssueKeyFindIncorrectRegisterIdDescriptionConnection))
                {
                    // The first document stands for the whole group; the code assumes every group
                    // has at least one document.
                    var document = g.Documents[0];
                    // int.Parse throws on an empty or non-numeric ID, which ends the whole pass
                    // for all remaining groups.
                    var IdStatus = SharedLayerAccess.ExistsOrdnerByRegisterId(int.Parse(document.Validation.IncorrectData["ARP_REGISTER_ID"].Value));
                    var bezStatus = SharedLayerAccess.ExistsOrdnerByRegisterBez(document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value);
                    // All four stored values (folder ID and name, register ID and name) must form
                    // a valid combination; both proposal branches below require this.
                    var connectionStatus = SharedLayerAccess.IsOrdnerRegisterValid(int.Parse(document.Validation.IncorrectData["ARP_ORDNER_ID"].Value), document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value, int.Parse(document.Validation.IncorrectData["ARP_REGISTER_ID"].Value), document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value);
                    // Trusting the register name wins over trusting the register ID when both are
                    // valid. The ID path is taken only when the name finds no folder.
                    if (bezStatus && connectionStatus)
                    {
                        SetRegisterProposedDataByFolderDescription(document: document);
                    }
                    else if (IdStatus && connectionStatus)
                    {
                        SetRegisterProposedDataByFolderId(document: document);
                    }
                    else
                    {
                        // Neither the name nor the ID leads to a valid combination, so the group
                        // is left for manual entry, with the register and folder names in the
                        // message.
                        document.Validation.ValidationType = DQToolValidationType.UserInput;
                        document.Validation.ErrorText = string.Format(format: Resources.DocumentErrorTextRegister, arg0: document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value, arg1: document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value);
                    }
                    // Runs for every branch, so other documents in the group always receive the
                    // same type, error text and proposals as the first one.
                    SynchronizeGroupDocuments(document: document, group: g);
                }
            }
        }

        /// <summary>
        /// Prüfen auf falsche IDs aber gültige ordner Bezeichnung.
        /// </summary>
        public void FindValuesForIncorrectOrdnerIdDescriptionConnection()
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.FindValuesForIncorrectOrdnerIdDescriptionConnection,
                args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // Same pattern as the register pass one level up: the folder is checked against
                // its area instead of the register against its folder.
                foreach (var g in GetGroupsByIssueKey(Resources.IssueKeyFindIncorrectFolderIdDescriptionConnection))
                {
                    var document = g.Documents[0];
                    var IdStatus = SharedLayerAccess.ExistsBereichByOrdnerId(int.Parse(document.Validation.IncorrectData["ARP_ORDNER_ID"].Value));
                    var bezStatus = SharedLayerAccess.ExistsBereichByOrdnerBez(document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value);
                    var connectionStatus = SharedLayerAccess.IsBereichOrdnerValid(int.Parse(document.Validation.IncorrectData["ARP_BEREICH_ID"].Value), document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value, int.Parse(document.Validation.IncorrectData["ARP_ORDNER_ID"].Value), document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value);
                    // Kept for the third branch, which tries to infer the folder from the area and
                    // register names together.
                    var bereichBez = document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value;
                    var registerBez = document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value;
                    // The name-based branch has priority over the ID-based one, and both require a
                    // valid area–folder combination.
                    if (bezStatus && connectionStatus)
                    {
                        SetFolderProposedDataByAreaDescription(document: document);
                    }
                    else if (IdStatus && connectionStatus)
                    {
                        SetFolderProposedDataByAreaId(document: document);
                    }
                    else if (SharedLayerAccess.GetRegisterDescriptionsRelatedByBereich(bereichBez).Contains(value: registerBez))
                    {
                        int ordnerId = SharedLayerAccess.GetOrdnerIdByBereichBezAndRegisterBez(bereichBez: bereichBez, registerBez: registerBez);
                        // A folder ID of 0 means no folder was found. The document is then left
                        // unchanged: no proposal, no UserInput and no error text.
                        if (ordnerId != default)
                        {
                            SetFolderProposedDataByAreaDescriptionAndRegisterDescription(document: document, ordnerId: ordnerId);
                        }
                    }
                    else
                    {
                        // The error text names the folder, area and register from the incorrect
                        // data.
                        document.Validation.ValidationType = DQToolValidationType.UserInput;
                        document.Validation.ErrorText = string.Format(format: Resources.DocumentErrorTextOrdner, arg0: document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value, arg1: document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value, arg2: document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value);
                    }
                    SynchronizeGroupDocuments(document: document, group: g);
                }
            }

        }

        /// <summary>
        /// Prüfen auf falsche IDs aber gültige bereich Bezeichnung.
        /// </summary>
        public void FindValuesForIncorrectBereichIdDescriptionConnection()
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.FindValuesForIncorrectBereichIdDescriptionConnection,
                args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // Unlike the register and folder passes, the area is checked on its own, with no
                // connection check against a parent level.
                foreach (var g in GetGroupsByIssueKey(Resources.IssueKeyFindIncorrectAreaIdDescriptionConnection))
                {
                    var document = g.Documents[0];
                    var idStatus = SharedLayerAccess.ExistBereichId(int.Parse(document.Validation.IncorrectData["ARP_BEREICH_ID"].Value));
                    var bezStatus = SharedLayerAccess.ExistsBereichBez(document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value);
                    var ordnerBez = document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value;
                    var registerBez = document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value;
                    // A known area name takes precedence over a known area ID.
                    if (bezStatus)
                    {
                        SetAreaProposedDataByAreaDescription(document: document);
                    }
                    else if (idStatus)
                    {
                        SetAreaProposedDataByAreaId(document: document);
                    }
                    else if (SharedLayerAccess.ExistBereichByOrdnerBezAndRegisterBez(ordnerBez: ordnerBez, registerBez: registerBez))
                    {
                        // SingleSelection is set before the ID lookup. If the lookup then returns
                        // 0, the group keeps SingleSelection but gets no area proposal.
                        document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                        int bereichId = SharedLayerAccess.GetBereichIdByOrdnerBezAndRegisterBez(ordnerBez: ordnerBez, registerBez: registerBez);
                        if (bereichId != default)
                        {
                            // This setter does not set the validation type itself; it relies on it
                            // having been set just above.
                            SetAreaProposedDataByFolderDescriptionAndRegisterDescription(document: document, bereichId: bereichId);
                        }
                    }
                    else
                    {
                        document.Validation.ValidationType = DQToolValidationType.UserInput;
                        document.Validation.ErrorText = string.Format(format: Resources.DocumentErrorTextBereich, arg0: document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value);
                    }
                    SynchronizeGroupDocuments(document: document, group: g);
                }
            }
        }

        /// <summary>
        /// Prüfen auf tote Register-IDs.
        /// </summary>
        public void FindValuesForDeadRegister()
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.FindValuesForDeadRegister,
                args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // Handles register IDs that no longer resolve. It only escalates to UserInput; it
                // never proposes values.
                foreach (var g in GetGroupsByIssueKey(Resources.IssueKeyFindDeadRegister))
                {
                    var document = g.Documents[0];
                    // GetTemporryField returns a value proposed by an earlier pass when one
                    // exists, so this check judges the corrected folder and register rather than
                    // the stored ones.
                    var ordnerId = int.Parse(GetTemporryField("ARP_ORDNER_ID", document));
                    var registerId = int.Parse(GetTemporryField("ARP_REGISTER_ID", document));
                    // Escalates when the folder ID or register ID does not exist, or no folder is
                    // found for the register ID. Example: folder 12 and register 7 both exist but
                    // no folder is found for register 7, so the document goes to UserInput. If all
                    // checks pass, the document is left as it is.
                    if (!(SharedLayerAccess.ExistOrdnerId(ordnerId) && SharedLayerAccess.ExistRegisterId(registerId)) || !SharedLayerAccess.ExistsOrdnerByRegisterId(registerId))
                    {
                        document.Validation.ValidationType = DQToolValidationType.UserInput;
                        // The message uses the original incorrect names even when the IDs checked
                        // above came from proposals.
                        document.Validation.ErrorText = string.Format(format: Resources.DocumentErrorTextOrdner, arg0: document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value, arg1: document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value, arg2: document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value);
                    }
                    SynchronizeGroupDocuments(document: document, group: g);
                }
            }
        }

        /// <summary>
        /// Prüfen auf tote Ordner-IDs.
        /// </summary>
        public void FindValuesForDeadOrdner()
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.FindValuesForDeadOrdner,
                args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // Same structure as the dead-register pass one level up: it checks the area ID and
                // the folder ID, together with the folder's area link.
                foreach (var g in GetGroupsByIssueKey(Resources.IssueKeyFindDeadFolder))
                {
                    var document = g.Documents[0];
                    var bereichId = int.Parse(GetTemporryField("ARP_BEREICH_ID", document));
                    var ordnerId = int.Parse(GetTemporryField("ARP_ORDNER_ID", document));
                    if (!(SharedLayerAccess.ExistBereichId(bereichId) && SharedLayerAccess.ExistOrdnerId(ordnerId)) || !SharedLayerAccess.ExistsBereichByOrdnerId(ordnerId))
                    {
                        document.Validation.ValidationType = DQToolValidationType.UserInput;
                        document.Validation.ErrorText = string.Format(format: Resources.DocumentErrorTextOrdner, arg0: document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value, arg1: document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value, arg2: document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value);
                    }
                    SynchronizeGroupDocuments(document: document, group: g);
                }
            }
        }

        /// <summary>
        /// Prüfen ob tmp-Register, -Ordner und -Bereich Bezeichnungen existieren und Vorschlagswerte setzen.
        /// </summary>
        public void FindLastIncorrectEntry()
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.FindLastIncorrectEntry,
                args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // Selects the groups whose first document is currently UserInput. This includes
                // groups that earlier passes in this class escalated, so running this pass last
                // lets it retry them.
                foreach (var g in GetGroupsByUserInteraction())
                {
                    var document = g.Documents[0];
                    // Each value is the proposed one if an earlier pass set it, else the incorrect
                    // value. A non-numeric ID makes int.Parse throw and ends the pass.
                    var tmpRegisterId = int.Parse(GetTemporryField("ARP_REGISTER_ID", document));
                    var tmpRegisterBez = GetTemporryField("ARP_REGISTER_BEZ", document);
                    var tmpOrdnerId = int.Parse(GetTemporryField("ARP_ORDNER_ID", document));
                    var tmpOrdnerBez = GetTemporryField("ARP_ORDNER_BEZ", document);
                    var tmpBereichId = int.Parse(GetTemporryField("ARP_BEREICH_ID", document));
                    var tmpBereichBez = GetTemporryField("ARP_BEREICH_BEZ", document);
                    // The area ID and area name are each checked for existence separately, not as
                    // a pair. Groups that fail this check are neither changed nor synchronized.
                    if (SharedLayerAccess.ExistBereichId(tmpBereichId) && SharedLayerAccess.ExistsBereichBez(tmpBereichBez))
                    {
                        // ContainsKey guards keep any value an earlier pass proposed. Only missing
                        // keys are filled from the temporary values.
                        if (!document.Validation.ProposedData.ContainsKey("ARP_BEREICH_ID")) document.Validation.ProposedData["ARP_BEREICH_ID"] = tmpBereichId.ToString();
                        if (!document.Validation.ProposedData.ContainsKey("ARP_BEREICH_BEZ")) document.Validation.ProposedData["ARP_BEREICH_BEZ"] = tmpBereichBez;

                        // Case 1: no register at all (empty name and ID 0) and a folder known only
                        // by name (ID 0). The folder ID is then looked up from its name within the
                        // area.
                        if (string.IsNullOrWhiteSpace(tmpRegisterBez) && tmpRegisterId == 0 && !string.IsNullOrWhiteSpace(tmpOrdnerBez) && tmpOrdnerId == 0)
                        {
                            var ordnerBezList = SharedLayerAccess.GetOrdnerDescriptionsRelatedByBereich(tmpBereichBez);
                            // Counts exact name matches among the area's folders. Example: list
                            // [A, B, A] and name A gives 2, so no proposal is made; only exactly
                            // one match is unambiguous.
                            var ordnerStatus = ordnerBezList.Where(c => c == tmpOrdnerBez).Count();
                            if (ordnerStatus == 1)
                            {
                                var ordnerProposedId = SharedLayerAccess.GetOrdnerIdByBez(tmpOrdnerBez, tmpBereichId);
                                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                                if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_ID")) document.Validation.ProposedData["ARP_ORDNER_ID"] = ordnerProposedId.ToString();
                                if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_BEZ")) document.Validation.ProposedData["ARP_ORDNER_BEZ"] = tmpOrdnerBez;
                                // The register is proposed as empty (ID 0, empty name), matching
                                // the empty register the document already has.
                                if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_ID")) document.Validation.ProposedData["ARP_REGISTER_ID"] = "0";
                                if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_BEZ")) document.Validation.ProposedData["ARP_REGISTER_BEZ"] = "";
                            }
                        }
                        else if (tmpRegisterId == 0 && SharedLayerAccess.IsOrdnerValid(tmpOrdnerId, tmpOrdnerBez))
                        {
                            if (string.IsNullOrWhiteSpace(tmpRegisterBez))
                            {
                                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                                if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_BEZ")) document.Validation.ProposedData["ARP_REGISTER_BEZ"] = "";
                                if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_ID")) document.Validation.ProposedData["ARP_REGISTER_ID"] = "0";
                            }
                            else
                            {
                                // Register names are looked up within both the area and the
                                // folder. Duplicates raise the count above 1, and then nothing is
                                // proposed for the register.
                                var registerBEzList = SharedLayerAccess.GetRegisterDescriptionsRelatedByBereichAndOrdner(tmpBereichBez, tmpOrdnerBez);
                                var registerStatus = registerBEzList.Where(r => r == tmpRegisterBez).Count();
                                if (registerStatus == 1)
                                {
                                    // Exactly one match, so the register ID is looked up from its
                                    // name and the folder ID, and the folder values are confirmed
                                    // as they are.
                                    var registerId = SharedLayerAccess.GetRegisterIdByBezAndFolderLink(tmpRegisterBez, tmpOrdnerId);
                                    document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                                    if(!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_ID")) document.Validation.ProposedData["ARP_ORDNER_ID"] = tmpOrdnerId.ToString();
                                    if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_BEZ")) document.Validation.ProposedData["ARP_ORDNER_BEZ"] = tmpOrdnerBez;
                                    if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_ID")) document.Validation.ProposedData["ARP_REGISTER_ID"] = registerId.ToString();
                                    if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_BEZ")) document.Validation.ProposedData["ARP_REGISTER_BEZ"] = tmpRegisterBez;
                                }
                                else if (registerStatus == 0)
                                {
                                    document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                                    if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_ID")) document.Validation.ProposedData["ARP_ORDNER_ID"] = tmpOrdnerId.ToString();
                                    if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_BEZ")) document.Validation.ProposedData["ARP_ORDNER_BEZ"] = tmpOrdnerBez;
                                    if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_ID")) document.Validation.ProposedData["ARP_REGISTER_ID"] = "0";
                                    if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_BEZ")) document.Validation.ProposedData["ARP_REGISTER_BEZ"] = string.Empty;
                                }
                            }
                        }
                        else if (tmpRegisterId != 0 && SharedLayerAccess.IsOrdnerValid(tmpOrdnerId, tmpOrdnerBez) && string.IsNullOrWhiteSpace(tmpRegisterBez))
                        {
                            bool registerStatus = SharedLayerAccess.ExistRegisterId(tmpRegisterId);
                            // Together with the folder checks below, this ensures the register
                            // ID exists, has a folder linked to it, and sits under the document's
                            // folder.
                            bool registerLinkStatus = SharedLayerAccess.ExistsOrdnerByRegisterId(tmpRegisterId);
                            string ordnerBez = SharedLayerAccess.GetOrdnerBezById(tmpOrdnerId.ToString());
                            // Every outcome of this case is a proposal, so SingleSelection is set
                            // before branching.
                            document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                            if (registerStatus && registerLinkStatus && ordnerBez == tmpOrdnerBez
                                && SharedLayerAccess.GetOrdnerIdByRegisterId(tmpRegisterId.ToString()) == tmpOrdnerId)
                            {
                                string registerBez = SharedLayerAccess.GetRegisterBezById(tmpRegisterId.ToString());
                                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                                if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_ID")) document.Validation.ProposedData["ARP_ORDNER_ID"] = tmpOrdnerId.ToString();
                                if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_BEZ")) document.Validation.ProposedData["ARP_ORDNER_BEZ"] = tmpOrdnerBez;
                                if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_ID")) document.Validation.ProposedData["ARP_REGISTER_ID"] = tmpRegisterId.ToString();
                                if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_BEZ")) document.Validation.ProposedData["ARP_REGISTER_BEZ"] = registerBez;
                            }
                            else
                            {
                                // Any mismatch clears the register to ID 0 and an empty name while
                                // keeping the validated folder.
                                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                                if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_ID")) document.Validation.ProposedData["ARP_ORDNER_ID"] = tmpOrdnerId.ToString();
                                if (!document.Validation.ProposedData.ContainsKey("ARP_ORDNER_BEZ")) document.Validation.ProposedData["ARP_ORDNER_BEZ"] = tmpOrdnerBez;
                                if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_ID")) document.Validation.ProposedData["ARP_REGISTER_ID"] = "0";
                                if (!document.Validation.ProposedData.ContainsKey("ARP_REGISTER_BEZ")) document.Validation.ProposedData["ARP_REGISTER_BEZ"] = "";
                            }
                        }
                        // Inside the area check, so only groups with a valid area are
                        // synchronized. Groups matching none of the three cases still pass on the
                        // added area proposals while keeping UserInput.
                        SynchronizeGroupDocuments(document: document, group: g);
                    }
                }
            }
        }

        /// <summary>
        /// Proposes a register ID found from the register name and a folder link, keeping the
        /// incorrect register name as the proposed name.
        /// </summary>
        private void SetRegisterProposedDataByFolderDescription(DQToolDocumentResult document)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SetRegisterProposedDataByFolderDescription,
                args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // The link lookup runs before the guard below, so it is performed even when the
                // method then returns without writing anything.
                int ordnerLinkId = SharedLayerAccess.GetOrdnerLinkByRegisterIdRegisterDescriptionAndFolderDescription(int.Parse(document.Validation.IncorrectData["ARP_REGISTER_ID"].Value), document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value, document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value);
                // If either register key is already proposed, the method returns, keeping the
                // earlier proposal. This also keeps the Add calls below from meeting an existing
                // key.
                if (document.Validation.ProposedData.ContainsKey("ARP_REGISTER_ID") || document.Validation.ProposedData.ContainsKey("ARP_REGISTER_BEZ")) return;
                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                document.Validation.ProposedData.Add("ARP_REGISTER_ID", SharedLayerAccess.GetRegisterIdByBezAndFolderLink(document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value, ordnerLinkId).ToString());
                document.Validation.ProposedData.Add("ARP_REGISTER_BEZ", document.Validation.IncorrectData["ARP_REGISTER_BEZ"].Value);
            }
        }

        /// <summary>
        /// Trusts the stored register ID and proposes the name that the shared layer returns for
        /// it.
        /// </summary>
        private void SetRegisterProposedDataByFolderId(DQToolDocumentResult document)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SetRegisterProposedDataByFolderId,
                args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                if (document.Validation.ProposedData.ContainsKey("ARP_REGISTER_ID") || document.Validation.ProposedData.ContainsKey("ARP_REGISTER_BEZ")) return;
                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                document.Validation.ProposedData.Add("ARP_REGISTER_ID", document.Validation.IncorrectData["ARP_REGISTER_ID"].Value);
                document.Validation.ProposedData.Add("ARP_REGISTER_BEZ", SharedLayerAccess.GetRegisterBezById(document.Validation.IncorrectData["ARP_REGISTER_ID"].Value));
            }
        }

        /// <summary>
        /// Proposes a folder ID resolved from the folder name and an area link, keeping the
        /// incorrect folder name.
        /// </summary>
        private void SetFolderProposedDataByAreaDescription(DQToolDocumentResult document)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SetFolderProposedDataByAreaDescription,
           args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                int bereichLinkId = SharedLayerAccess.GetBereichLinkByOrdnerIdAndDescription(int.Parse(document.Validation.IncorrectData["ARP_ORDNER_ID"].Value), document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value);
                // Leaves existing folder proposals untouched and keeps Add from meeting a
                // duplicate key.
                if (document.Validation.ProposedData.ContainsKey("ARP_ORDNER_ID") || document.Validation.ProposedData.ContainsKey("ARP_ORDNER_BEZ")) return;
                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                document.Validation.ProposedData.Add("ARP_ORDNER_ID", SharedLayerAccess.GetOrdnerIdByBez(document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value, bereichLinkId).ToString());
                document.Validation.ProposedData.Add("ARP_ORDNER_BEZ", document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value);
            }
        }

        /// <summary>
        /// Trusts the stored folder ID and proposes the name looked up for it.
        /// </summary>
        private void SetFolderProposedDataByAreaId(DQToolDocumentResult document)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SetFolderProposedDataByAreaId,
           args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                if (document.Validation.ProposedData.ContainsKey("ARP_ORDNER_ID") || document.Validation.ProposedData.ContainsKey("ARP_ORDNER_BEZ")) return;
                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                document.Validation.ProposedData.Add("ARP_ORDNER_ID", document.Validation.IncorrectData["ARP_ORDNER_ID"].Value);
                document.Validation.ProposedData.Add("ARP_ORDNER_BEZ", SharedLayerAccess.GetOrdnerBezById(document.Validation.IncorrectData["ARP_ORDNER_ID"].Value));
            }
        }

        /// <summary>
        /// Receives a folder ID that the caller has already checked is non-zero, and proposes it
        /// with the name looked up for that ID.
        /// </summary>
        private void SetFolderProposedDataByAreaDescriptionAndRegisterDescription(DQToolDocumentResult document, int ordnerId)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SetFolderProposedDataByAreaDescriptionAndRegisterDescription,
           args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                if (document.Validation.ProposedData.ContainsKey("ARP_ORDNER_ID") || document.Validation.ProposedData.ContainsKey("ARP_ORDNER_BEZ")) return;
                var ordnerBez = SharedLayerAccess.GetOrdnerBezById(ordnerId.ToString());
                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                document.Validation.ProposedData.Add("ARP_ORDNER_ID", ordnerId.ToString());
                document.Validation.ProposedData.Add("ARP_ORDNER_BEZ", ordnerBez);
            }
        }

        /// <summary>
        /// Trusts the stored area name and proposes the area ID looked up from it.
        /// </summary>
        private void SetAreaProposedDataByAreaDescription(DQToolDocumentResult document)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SetAreaProposedDataByAreaDescription,
                  args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                if (document.Validation.ProposedData.ContainsKey("ARP_BEREICH_ID") || document.Validation.ProposedData.ContainsKey("ARP_BEREICH_BEZ")) return;
                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                document.Validation.ProposedData.Add("ARP_BEREICH_ID", SharedLayerAccess.GetBereichIdByBez(document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value).ToString());
                document.Validation.ProposedData.Add("ARP_BEREICH_BEZ", document.Validation.IncorrectData["ARP_BEREICH_BEZ"].Value);
            }
        }

        /// <summary>
        /// Trusts the stored area ID and proposes the name looked up for it.
        /// </summary>
        private void SetAreaProposedDataByAreaId(DQToolDocumentResult document)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SetAreaProposedDataByAreaId,
                args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                if (document.Validation.ProposedData.ContainsKey("ARP_BEREICH_ID") || document.Validation.ProposedData.ContainsKey("ARP_BEREICH_BEZ")) return;
                document.Validation.ValidationType = DQToolValidationType.SingleSelection;
                document.Validation.ProposedData.Add("ARP_BEREICH_ID", document.Validation.IncorrectData["ARP_BEREICH_ID"].Value);
                document.Validation.ProposedData.Add("ARP_BEREICH_BEZ", SharedLayerAccess.GetBereichBezById(document.Validation.IncorrectData["ARP_BEREICH_ID"].Value));
            }
        }

        /// <summary>
        /// Unlike the other setters, it leaves ValidationType to the caller.
        /// </summary>
        private void SetAreaProposedDataByFolderDescriptionAndRegisterDescription(DQToolDocumentResult document, int bereichId)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SetAreaProposedDataByFolderDescriptionAndRegisterDescription,
               args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                if (document.Validation.ProposedData.ContainsKey("ARP_BEREICH_ID") || document.Validation.ProposedData.ContainsKey("ARP_BEREICH_BEZ")) return;
                document.Validation.ProposedData.Add("ARP_BEREICH_ID", bereichId.ToString());
                document.Validation.ProposedData.Add("ARP_BEREICH_BEZ", SharedLayerAccess.GetBereichBezById(bereichId.ToString()));
            }
        }

        private IList<DQToolFailureGroup> GetGroupsByIssueKey(string issueKey)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.GetGroupsByIssueKey,
                args: issueKey ?? "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // Materialized with ToList, so the caller iterates a snapshot filtered from one
                // fetch of the groups.
                return Groups.Where(predicate: g => g.IssueKeys.Contains(issueKey)).ToList();
            }
        }

        private IList<DQToolFailureGroup> GetGroupsByUserInteraction()
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.GetGroupsByUserInteraction,
               args: "", "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                // Only the first document's type is checked, since synchronization keeps the rest
                // of a group in step with it.
                return Groups.Where(predicate: g => g.Documents[0].Validation.ValidationType == DQToolValidationType.UserInput).ToList();
            }
        }

        /// <summary>
        /// Copies the representative document's outcome to every other document in the group.
        /// </summary>
        private void SynchronizeGroupDocuments(DQToolDocumentResult document, DQToolFailureGroup group)
        {
            using (DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.SynchronizeGroupDocuments,
                args: string.Format("{0} - {1}", document, group), "Torderel.PeldeRel.DQTool.PlugIn", arg1: this))
            {
                foreach (DQToolDocumentResult r in group.Documents)
                {
                    // Skips the source document by Guid. Otherwise the Clear call below would
                    // empty its own proposals before they could be copied.
                    if (r.Guid != document.Guid)
                    {
                        r.Validation.ValidationType = document.Validation.ValidationType;
                        // UserInput results copy only the type and error text, so other documents
                        // keep whatever proposals they already had.
                        if (document.Validation.ValidationType != DQToolValidationType.UserInput)
                        {
                            // Proposals are replaced, not merged, so every document ends up with
                            // exactly the source's key set.
                            r.Validation.ProposedData.Clear();
                            foreach (KeyValuePair<string, string> p in document.Validation.ProposedData)
                            {
                                r.Validation.ProposedData.Add(p.Key, p.Value);
                            }
                        }
                        r.Validation.ErrorText = document.Validation.ErrorText;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the working value of a field: the proposed value if any pass set one, otherwise
        /// the incorrect value. Example: with ProposedData holding ARP_ORDNER_ID = "42", it returns
        /// "42" whatever the incorrect data says.
        /// </summary>
        private string GetTemporryField(string fieldName, DQToolDocumentResult document)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(currentReason: Reasons.FailureDetection, opUid: AutomaticCleanUpModule.GetTemporryField,
                args: string.Format("{0} - {1}", fieldName, document), "Torderel.PeldeRel.DQTool.PlugIn", arg1: this, fieldName, document))
            {
                string returnValue;
                if (document.Validation.ProposedData.ContainsKey(fieldName)) returnValue = document.Validation.ProposedData[fieldName];
                else returnValue = document.Validation.IncorrectData[fieldName].Value;
                // The chosen value is recorded as the scope's return value before being returned.
                recorderScope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }
    }
}
