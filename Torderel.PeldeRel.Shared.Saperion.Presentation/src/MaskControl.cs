/*
 * Decides, after a field on a filing mask was edited, which linked-entry strategies must run, and
 * then runs them. Execute converts the raw mask, finds the edited control by id, and passes both
 * to GetNecessaryActions. That method fetches the saved state object for the control's window
 * handle and compares its values field by field with the live mask. Each detected change maps a
 * lazily resolved IMaskSemanticBase strategy to a context string, and ExecuteServicesByContext
 * then calls every strategy with its context. Afterwards, if the edited control was the client
 * number or the order id field, Execute copies the current id into its temporary field.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Exposed as the IMaskControl service through the DmsService attribute; the field reading and
    /// conversion helpers it calls come from MaskBaseService.
    /// </summary>
    [DmsService(typeof(IMaskControl))]
    public class MaskControl : MaskBaseService, IMaskControl
    {
        /// <summary>
        /// Backing fields for the strategy properties below; each stays null until its property is
        /// first read.
        /// </summary>
        private IMaskSemanticBase _maskSemanticClient;
        private IMaskSemanticBase _maskSemanticOrder;
        private IMaskSemanticBase _maskSemanticLawfile;
        private IMaskSemanticBase _maskSemanticCompanyStructure;
        private IMaskSemanticBase _maskSemanticExtendedTopic;
        private IMaskSemanticBase _maskSemanticArea;
        private IMaskSemanticBase _maskSemanticFolder;
        private IMaskSemanticBase _maskSemanticRegister;
        private IMaskSemanticBase _maskSemanticFormatRule;

        #region Properties

        /// <summary>
        /// Each property resolves its strategy by a fixed service name on first read and caches it
        /// in the backing field. If GetService returns null, the `??` tries the lookup again on the
        /// next read.
        /// </summary>
        private IMaskSemanticBase MaskSemanticClient => _maskSemanticClient ?? (_maskSemanticClient = DmsServiceProvider.GetService<IMaskSemanticBase>("Client_MaskSemantic"));
        private IMaskSemanticBase MaskSemanticOrder => _maskSemanticOrder ?? (_maskSemanticOrder = DmsServiceProvider.GetService<IMaskSemanticBase>("Order_MaskSemantic"));
        private IMaskSemanticBase MaskSemanticLawfile => _maskSemanticLawfile ?? (_maskSemanticLawfile = DmsServiceProvider.GetService<IMaskSemanticBase>("Lawfile_MaskSemantic"));
        private IMaskSemanticBase MaskSemanticCompanyStructure => _maskSemanticCompanyStructure ?? (_maskSemanticCompanyStructure = DmsServiceProvider.GetService<IMaskSemanticBase>("CompanyStructure_MaskSemantic"));
        private IMaskSemanticBase MaskSemanticExtendedTopic => _maskSemanticExtendedTopic ?? (_maskSemanticExtendedTopic = DmsServiceProvider.GetService<IMaskSemanticBase>("ExtendedTopic_MaskSemantic"));
        private IMaskSemanticBase MaskSemanticArea => _maskSemanticArea ?? (_maskSemanticArea = DmsServiceProvider.GetService<IMaskSemanticBase>("Area_MaskSemantic"));
        private IMaskSemanticBase MaskSemanticFolder => _maskSemanticFolder ?? (_maskSemanticFolder = DmsServiceProvider.GetService<IMaskSemanticBase>("Folder_MaskSemantic"));
        private IMaskSemanticBase MaskSemanticRegister => _maskSemanticRegister ?? (_maskSemanticRegister = DmsServiceProvider.GetService<IMaskSemanticBase>("Register_MaskSemantic"));
        private IMaskSemanticBase MaskSemanticFormatRule => _maskSemanticFormatRule ?? (_maskSemanticFormatRule = DmsServiceProvider.GetService<IMaskSemanticBase>("FormatRule_MaskSemantic"));

        #endregion

        /// <summary>
        /// Builds the map of strategy to context string for one edit by comparing the state object
        /// saved for the control with the live mask. Example: only the order name differs. The law
        /// file check returns empty and the order check returns Order.Name, so Order gets
        /// Order.Name, Company gets Company.Id, Lawfile gets LawFile.Number and Client gets
        /// Client.Id.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> GetNecessaryActions(IMask nativeMask, IControl nativeControl)
        {
            IDictionary<IMaskSemanticBase, string> contextStrategies = new Dictionary<IMaskSemanticBase, string>();

            // Übergebene Hwnd ermittelt den aktuellen IDmsMaskStateObject
            var currentStateObject = GetStateObjectViaControl(nativeControl.HWnd);
            // With no state object there is nothing to compare, so an empty map is returned and
            // Execute runs no strategy.
            if (currentStateObject != null)
            {
                // All three checks run before the branch, but only the first non-empty result is
                // used, in the order law file, order, client. A law file change therefore hides a
                // simultaneous order or client change.
                var lawfileControlChangedResult = LawfileControlChanged(nativeMask, currentStateObject);
                var orderControlChanged = OrderControlChanged(nativeMask, currentStateObject);
                var clientControlChanged = ClientControlChanged(nativeMask, currentStateObject);

                // The changed entity gets the name of the field that differed. The dependent
                // entities get a fixed field name or an empty string as their context.
                if (!string.IsNullOrEmpty(lawfileControlChangedResult))
                {
                    DmsRecorder.Record(Reasons.Engineering, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Lawfile with Context {0}", lawfileControlChangedResult);
                    contextStrategies.SafeAdd(MaskSemanticLawfile, lawfileControlChangedResult);
                    contextStrategies.SafeAdd(MaskSemanticClient, MaskConstants.FieldNames.Client.Id);
                    contextStrategies.SafeAdd(MaskSemanticOrder, MaskConstants.FieldNames.Order.Id);
                    contextStrategies.SafeAdd(MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id);
                }
                else if (!string.IsNullOrEmpty(orderControlChanged))
                {
                    DmsRecorder.Record(Reasons.Engineering, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Order with Context {0}", orderControlChanged);
                    contextStrategies.SafeAdd(MaskSemanticOrder, orderControlChanged);
                    contextStrategies.SafeAdd(MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id);
                    contextStrategies.SafeAdd(MaskSemanticLawfile, MaskConstants.FieldNames.LawFile.Number);
                    contextStrategies.SafeAdd(MaskSemanticClient, MaskConstants.FieldNames.Client.Id);
                }
                else if (!string.IsNullOrEmpty(clientControlChanged))
                {
                    DmsRecorder.Record(Reasons.Engineering, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Order with Context {0}", clientControlChanged);
                    contextStrategies.SafeAdd(MaskSemanticLawfile, string.Empty);
                    contextStrategies.SafeAdd(MaskSemanticOrder, string.Empty);
                    contextStrategies.SafeAdd(MaskSemanticClient, clientControlChanged);
                    contextStrategies.SafeAdd(MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id);
                }
                else
                {
                    // The extended topic is checked only when none of client, order or law file
                    // changed. Its context is the edited control's name rather than the changed
                    // field's name.
                    if (CheckExtendedTopicChanged(nativeMask, currentStateObject))
                    {
                        DmsRecorder.Record(Reasons.Engineering, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for ExtendedTopic with Context {0}", Convert.ToString(nativeControl.Name));
                        contextStrategies.SafeAdd(MaskSemanticExtendedTopic, nativeControl.Name);
                        contextStrategies.SafeAdd(MaskSemanticArea, MaskConstants.FieldNames.FilingSystem.Area.Id);
                        contextStrategies.SafeAdd(MaskSemanticFolder, MaskConstants.FieldNames.FilingSystem.Folder.Id);
                        contextStrategies.SafeAdd(MaskSemanticRegister, MaskConstants.FieldNames.FilingSystem.Register.Id);
                    }

                }

                // The register, folder, area and format rule blocks are independent of the branch
                // above and of each other, so several may fire for one edit. A key may already be
                // present from an earlier block, and what SafeAdd keeps in that case decides which
                // context that strategy receives.
                if (CheckRegisterChanged(nativeMask, currentStateObject))
                {
                    DmsRecorder.Record(Reasons.Engineering, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Register with Context {0}", Convert.ToString(nativeControl.Name));
                    contextStrategies.SafeAdd(MaskSemanticRegister, nativeControl.Name);
                    contextStrategies.SafeAdd(MaskSemanticFolder, MaskConstants.FieldNames.FilingSystem.Folder.Id);
                    contextStrategies.SafeAdd(MaskSemanticArea, MaskConstants.FieldNames.FilingSystem.Area.Id);
                }

                if (CheckFolderChanged(nativeMask, currentStateObject))
                {
                    DmsRecorder.Record(Reasons.Engineering, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Folder with Context {0}", Convert.ToString(nativeControl.Name));
                    contextStrategies.SafeAdd(MaskSemanticFolder, nativeControl.Name);
                    contextStrategies.SafeAdd(MaskSemanticArea, MaskConstants.FieldNames.FilingSystem.Area.Id);
                    contextStrategies.SafeAdd(MaskSemanticRegister, string.Empty);
                }

                if (CheckAreaChanged(nativeMask, currentStateObject))
                {
                    DmsRecorder.Record(Reasons.Engineering, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Area with Context {0}", Convert.ToString(nativeControl.Name));
                    contextStrategies.SafeAdd(MaskSemanticArea, nativeControl.Name);
                    contextStrategies.SafeAdd(MaskSemanticFolder, string.Empty);
                    contextStrategies.SafeAdd(MaskSemanticRegister, string.Empty);
                }
                // The format rule check repeats most of the comparisons above and also watches
                // further fields, so it can fire when no other block did.
                if (CheckExecuteFormatRule(nativeMask, currentStateObject))
                {
                    DmsRecorder.Record(Reasons.Engineering, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Formatrule with Context {0}", Convert.ToString(nativeControl.Name));
                    contextStrategies.SafeAdd(MaskSemanticFormatRule, nativeControl.Name);
                }
            }

            return contextStrategies;
        }

        /// <summary>
        /// Führt die Strategykomponenten in der Reihenfolge ihres Eintreffens aus.
        /// </summary>
        public void ExecuteServicesByContext(IEnumerable<KeyValuePair<IMaskSemanticBase, string>> contextStrategies, object nativeMask)
        {
            var saperionMask = nativeMask as IMask;

            foreach (var strategy in contextStrategies)
            {
                strategy.Key.Execute(strategy.Value, saperionMask);
            }
        }

        /// <summary>
        /// Liefert die HWND eines Controls mit übergebenem CurrentID aus der Maske
        /// </summary>        
        public int GetControlHwndFromId(object saperionMask, int currentControlId)
        {
            // 0 is returned whenever no handle can be found: null mask, id of 0 or below, a failed
            // conversion, or no control with that id.
            var result = 0;

            if (saperionMask != null && currentControlId > 0)
            {
                var nativeMask = ToNative<IMask>(typeof(Mask), saperionMask);

                if (nativeMask != null)
                {
                    var nativeControl = GetControlFromId(nativeMask, currentControlId);

                    if (nativeControl != null)
                    {
                        result = nativeControl.HWnd;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true when the format rule should run. A changed extended topic name wins at
        /// once. Otherwise the temporary topic field and the topic field are both read from the
        /// live mask, and if they differ the method returns false before any other change is
        /// checked. Only when they match does it look for a changed extension, a changed client,
        /// order, law file, area, folder or register, or changed communication, assessment,
        /// document date or worker values.
        /// </summary>
        private bool CheckExecuteFormatRule(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            if (CheckExtendedTopicChanged(nativeMask, maskStateObject))
            {
                return true;
            }

            var topic = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.TemporaryFieldNames.ExtendedTopic, nativeMask);
            var nativeTopic = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Topic, nativeMask);

            // This early false overrides every later check, so none of those changes triggers the
            // rule while the two topic fields differ on the mask.
            if (topic != nativeTopic) { return false; }

            // From here on, each value saved in the state object is compared with the value now on
            // the mask.
            var extension = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.ExtendedTopic.Extension];
            var nativeExtension = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Extension, nativeMask);
            if (extension != nativeExtension)
            {
                return true;
            }

            if (CheckAreaChanged(nativeMask, maskStateObject) ||
                !string.IsNullOrEmpty(ClientControlChanged(nativeMask, maskStateObject)) ||
                CheckFolderChanged(nativeMask, maskStateObject) ||
                !string.IsNullOrEmpty(LawfileControlChanged(nativeMask, maskStateObject)) ||
                !string.IsNullOrEmpty(OrderControlChanged(nativeMask, maskStateObject)) ||
                CheckRegisterChanged(nativeMask, maskStateObject)
               )
            {
                return true;
            }

            var inboundComNumber = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.InboundCommunication.Name];
            var nativeInboundComNumber = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.InboundCommunication.Name, nativeMask);
            var outboundComNumber = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.OutboundCommunication.Name];
            var nativeOutboundComNumber = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.OutboundCommunication.Name, nativeMask);

            if (inboundComNumber != nativeInboundComNumber || outboundComNumber != nativeOutboundComNumber)
            {
                return true;
            }

            var yearOfAssessment = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Order.YearOfAssessment];
            var nativeYearOfAssessment = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Order.YearOfAssessment, nativeMask);
            var monthOfAssessment = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Order.MonthOfAssessment];
            var nativeMonthOfAssessment = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Order.MonthOfAssessment, nativeMask);


            if (yearOfAssessment != nativeYearOfAssessment || monthOfAssessment != nativeMonthOfAssessment)
            {
                return true;
            }

            var documentDate = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Miscellaneous.DocumentDate];
            var nativeDocumentDate = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Miscellaneous.DocumentDate, nativeMask);

            if (documentDate != nativeDocumentDate)
            {
                return true;
            }

            var workNumber = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Miscellaneous.WorkerNumber];
            var nativeWorkNumber = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Miscellaneous.WorkerNumber, nativeMask);
            var workName = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Miscellaneous.WorkerName];
            var nativeWorkName = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Miscellaneous.WorkerName, nativeMask);

            if ((workNumber != nativeWorkNumber) || (workName != nativeWorkName))
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Returns the name of the first law file field whose saved value differs from the mask,
        /// checked in the order number, temporary number, Rumbrum; returns an empty string when all
        /// three match. The returned name becomes the law file strategy's context.
        /// </summary>
        private string LawfileControlChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var controlChanged = string.Empty;

            var lawfileNumber = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.LawFile.Number];
            var nativeLawfileNumber = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.LawFile.Number, nativeMask);

            if (lawfileNumber != nativeLawfileNumber)
            {
                return MaskConstants.FieldNames.LawFile.Number;
            }

            // The temporary number field is compared the same way as the real one, so editing only
            // the temporary field also counts as a law file change.
            var lawfileNumberTemp = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.TemporaryFieldNames.LawfileNumber];
            var nativeLawfileNumberTemp = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask);

            if (lawfileNumberTemp != nativeLawfileNumberTemp)
            {
                return MaskConstants.TemporaryFieldNames.LawfileNumber;
            }

            var rubrum = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.LawFile.Rumbrum];
            var nativeRubrum = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.LawFile.Rumbrum, nativeMask);

            if (rubrum != nativeRubrum)
            {
                return MaskConstants.FieldNames.LawFile.Rumbrum;
            }

            return controlChanged;
        }

        /// <summary>
        /// Same pattern as the law file check, in the order id, temporary id, name. The first field
        /// that differs wins, so a changed id hides a changed name.
        /// </summary>
        private string OrderControlChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var controlChanged = string.Empty;

            var orderId = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Order.Id];
            var nativeOrderId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Order.Id, nativeMask);

            if (orderId != nativeOrderId)
            {
                return MaskConstants.FieldNames.Order.Id;
            }

            var orderTempId = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.TemporaryFieldNames.OrderId];
            var nativeOrderTempId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.TemporaryFieldNames.OrderId, nativeMask);

            if (orderTempId != nativeOrderTempId)
            {
                return MaskConstants.TemporaryFieldNames.OrderId;
            }

            var orderName = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Order.Name];
            var nativeOrderName = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Order.Name, nativeMask);

            if (orderName != nativeOrderName)
            {
                return MaskConstants.FieldNames.Order.Name;
            }

            return controlChanged;
        }

        /// <summary>
        /// Same pattern with four fields in the order id, temporary id, name, number. Editing only
        /// the client number reaches the last comparison and returns Client.Number.
        /// </summary>
        private string ClientControlChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var controlChanged = string.Empty;

            var clientId = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Client.Id];
            var nativeClientId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Client.Id, nativeMask);

            if (clientId != nativeClientId)
            {
                return MaskConstants.FieldNames.Client.Id;
            }

            var clientTempId = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.TemporaryFieldNames.ClientId];
            var nativeClientTempId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.TemporaryFieldNames.ClientId, nativeMask);

            if (clientTempId != nativeClientTempId)
            {
                return MaskConstants.TemporaryFieldNames.ClientId;
            }

            var clientName = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Client.Name];
            var nativeClientName = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Client.Name, nativeMask);

            if (clientName != nativeClientName)
            {
                return MaskConstants.FieldNames.Client.Name;
            }

            var clientNumber = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.Client.Number];
            var nativeClientNumber = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Client.Number, nativeMask);

            if (clientNumber != nativeClientNumber)
            {
                return MaskConstants.FieldNames.Client.Number;
            }

            return controlChanged;
        }

        /// <summary>
        /// True when the extended topic name on the mask differs from the saved one; the topic and
        /// extension fields are not looked at here.
        /// </summary>
        private bool CheckExtendedTopicChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var changed = false;
            var oldExtendedTopicTopicName = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.ExtendedTopic.Name];
            var nativeExtendedTopicTopicName = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Name, nativeMask);

            if (oldExtendedTopicTopicName != nativeExtendedTopicTopicName)
            {
                changed = true;
            }
            return changed;

        }

        /// <summary>
        /// True when either the id or the description of the area differs from the saved state; the
        /// folder and register checks below follow the same two-field rule.
        /// </summary>
        private bool CheckAreaChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var changed = false;
            var oldAreaId = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.FilingSystem.Area.Id];
            var nativeAreaId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask);
            var oldAreaDesc = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.FilingSystem.Area.Description];
            var nativeAreaDesc = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask);

            if (oldAreaId != nativeAreaId || oldAreaDesc != nativeAreaDesc)
            {
                changed = true;
            }
            return changed;
        }

        private bool CheckFolderChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var changed = false;
            var oldFolderId = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.FilingSystem.Folder.Id];
            var nativeFolderId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask);
            var oldFolderDesc = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.FilingSystem.Folder.Description];
            var nativeFolderDesc = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask);

            if (oldFolderId != nativeFolderId || oldFolderDesc != nativeFolderDesc)
            {
                changed = true;
            }
            return changed;
        }

        private bool CheckRegisterChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var changed = false;
            var oldRegisterId = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.FilingSystem.Register.Id];
            var nativeRegisterId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask);
            var oldRegisterDesc = (NullOrEmptyUnawareString)maskStateObject[MaskConstants.FieldNames.FilingSystem.Register.Description];
            var nativeRegisterDesc = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask);

            if (oldRegisterId != nativeRegisterId || oldRegisterDesc != nativeRegisterDesc)
            {
                changed = true;
            }
            return changed;
        }
        /// <summary>
        /// Entry point for one edit: it needs the mask object and the id of the edited control. It
        /// does nothing if the mask is null, cannot be converted, or has no control with that id.
        /// </summary>
        public void Execute(object saperionMask, int currentControlId)
        {
            if (saperionMask == null)
                return;

            var nativeMask = ToNative<IMask>(typeof(Mask), saperionMask);
            var currentControl = GetControlFromId(nativeMask, currentControlId);
            if (nativeMask == null || currentControl == null)
                return;

            var contextStrategies = GetNecessaryActions(nativeMask, currentControl);

            // An empty map means no tracked field changed, or no state object was found; the id
            // syncing below still runs in that case.
            if (contextStrategies.Count > 0)
                ExecuteServicesByContext(contextStrategies, nativeMask);

            // This runs after the strategies, so it reads the client id as the strategies left the
            // mask. The temporary client id is written only when the client id is non-empty and
            // differs. Example: client id "17" and temporary id "" gives "17" written; an empty
            // client id leaves the temporary field as it is.
            if (currentControl.Name == MaskConstants.FieldNames.Client.Number)
            {
                var clientId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Client.Id, nativeMask);
                var tempClientId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.TemporaryFieldNames.ClientId, nativeMask);

                if (!string.IsNullOrEmpty(clientId.Value) && clientId != tempClientId)
                {
                    SetFieldByName(MaskConstants.TemporaryFieldNames.ClientId, nativeMask, clientId.Value);
                }
            }

            // Same rule for the order, but here it is triggered by editing the order id field
            // itself rather than a number field.
            if (currentControl.Name == MaskConstants.FieldNames.Order.Id)
            {
                var orderId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.Order.Id, nativeMask);
                var tempOrderId = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.TemporaryFieldNames.OrderId, nativeMask);

                if (!string.IsNullOrEmpty(orderId.Value) && orderId != tempOrderId)
                {
                    SetFieldByName(MaskConstants.TemporaryFieldNames.OrderId, nativeMask, orderId.Value);
                }
            }
        }

        /// <summary>
        /// The container is neither stored nor read, so calling this leaves the service unchanged.
        /// </summary>
        public void SetContextContainer(IContextContainer contextContainer)
        {
        }
    }
}
