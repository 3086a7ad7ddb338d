/*
 * Chooses the responsible employee for an import mask and writes that name into the
 * responsible-employee field through SetFieldByName. PerformErledigerSemantic is the entry point
 * and works on the control given by id. It stops early when there is a preset, when the mask or
 * control is null, or when the change is not relevant. GetNecessaryAction compares the mask's
 * stored state object with the current field values and picks a ChangeReason.
 * SetErledigerByFieldType then runs a fallback chain over law file, order, filing folder and
 * client, and ends with the current login user. The optional ContextContainer, set by
 * SetContextContainer, steers exactly one run and is cleared afterwards.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using ISaperionMask = Torderel.PeldeRel.Shared.Saperion.IMask;
using ISaperionControl = Torderel.PeldeRel.Shared.Saperion.IControl;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Contains the logic to determine the person authorized to process a document 
    /// (semantic: Erlediger) on E-Check import and interactive import.
    /// </summary>

    [DmsService(typeof(IMaskSemanticErlediger))]
    public class MaskSemanticErlediger : MaskBaseService, IMaskSemanticErlediger
    {
        #region services

        /// <summary>
        /// Each service property below resolves its service from DmsServiceProvider on first access
        /// and caches it in the backing field, so later calls reuse the same instance. Only the
        /// configuration service is fetched without the ref overload.
        /// </summary>
        private IClientPersistenceService _clientPersistenceService;
        private IClientPersistenceService ClientPersistenceService => _clientPersistenceService ?? (_clientPersistenceService = DmsServiceProvider.GetService<IClientPersistenceService>(ref _clientPersistenceService));

        private IUserSchemaPersistenceService _userSchemaPersistenceService;
        private IUserSchemaPersistenceService UserSchemaPersistenceService => _userSchemaPersistenceService ?? (_userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>(ref _userSchemaPersistenceService));

        private IOrderPersistenceService _orderPersistenceService;
        private IOrderPersistenceService OrderPersistenceService => _orderPersistenceService ?? (_orderPersistenceService = DmsServiceProvider.GetService<IOrderPersistenceService>(ref _orderPersistenceService));

        private ICaseFilePersistenceService _caseFilePersistenceService;
        private ICaseFilePersistenceService CaseFilePersistenceService => _caseFilePersistenceService ?? (_caseFilePersistenceService = DmsServiceProvider.GetService<ICaseFilePersistenceService>(ref _caseFilePersistenceService));

        private IConfigurationService _configurationService;
        private IConfigurationService ConfigurationService => _configurationService ?? (_configurationService = DmsServiceProvider.GetService<IConfigurationService>());

        #endregion

        #region fields

        /// <summary>
        /// Per-call context supplied by SetContextContainer. It is read by the relevance gate,
        /// GetNecessaryAction and the fixed-value path, and reset to null in
        /// PerformErledigerSemantic's finally block, so it must be set again before every call that
        /// needs it.
        /// </summary>
        private IContextContainer ContextContainer { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Resolves mask and control, decides whether and why the responsible employee must be
        /// recomputed, and applies the result. All exceptions are recorded and swallowed, so the
        /// caller never sees a failure from this method.
        /// </summary>
        public void PerformErledigerSemantic(object saperionMask, int currentControlId)
        {
            // The scope logs the mask and the control id; a null mask is logged as "<null>"
            // instead of calling ToString on it.
            using (var scope = DmsRecorder.RecordScope(Reasons.DebugTrace, OpCodes.MaskSemanticsModule.PerformErledigerSemantic, "{0} | {1}", saperionMask == null ? "<null>" : saperionMask.ToString(), currentControlId))
            {
                try
                {
                    if (saperionMask == null)
                    {
                        DmsRecorder.RecordWarning(Reasons.DebugTrace, OpCodes.MaskSemanticsModule.PerformErledigerSemantic, null, "Saperion-mask is <null>!");
                        return;
                    }

                    // Wraps the incoming object as the Saperion mask interface and looks up the
                    // control by id. Either may come back null; that case is handled only after
                    // the preset check below.
                    var nativeMask = ToNative<ISaperionMask>(typeof(Mask), saperionMask);
                    var nativeControl = GetControlFromId(nativeMask, currentControlId);

                    // A preset on the mask state wins over every rule, so nothing is changed. If
                    // nativeControl is null, the HWnd access inside MaskHasErledigerVorbelegung
                    // throws, is recorded there and yields false, so the null guard below still
                    // runs.
                    if (MaskHasErledigerVorbelegung(nativeControl))
                    {
                        return;

                    }

                    // This guard must come before GetNecessaryAction, which reads
                    // nativeControl.HWnd directly.
                    if (nativeMask == null || nativeControl == null)
                    {
                        DmsRecorder.RecordWarning(Reasons.DebugTrace, OpCodes.MaskSemanticsModule.PerformErledigerSemantic, null, "mask or control is <null>!");
                        return;
                    }

                    // The relevance gate applies only without a context or in the import
                    // application. Any other application context skips straight to computing the
                    // reason, and a result of None still ends the run at the check below.
                    if ((ContextContainer == null || ContextContainer.Application == ApplicationContext.Import) && !IsErledigerSemanticRelevant(nativeMask, nativeControl))
                    {
                        scope.RecordInformation("Erlediger-semantic NOT relevant!");
                        return;
                    }

                    // Evaluated here on its own, independently of the relevance gate, which may
                    // already have called GetNecessaryAction once for the same mask and control.
                    var type = GetNecessaryAction(nativeMask, nativeControl);

                    // None means no tracked field changed and no workflow context asks for
                    // initialisation, so the field is left untouched.
                    if (type == GlobalConstants.ChangeReason.None) return;
                    var success = SetErledigerByFieldType(type, nativeMask);
                    // success reports whether the last write of the responsible-employee field
                    // went through, including the final user fallback.
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.PerformErledigerSemantic, "Setting the 'Erlediger' was a success overall: {0}", success);
                }
                catch (Exception e)
                {
                    // Errors are only recorded; the mask keeps whatever values were written before
                    // the exception.
                    DmsRecorder.RecordError(OpCodes.MaskSemanticsModule.PerformErledigerSemantic, e);
                }
                finally
                {
                    // Clearing here, even on early return or exception, keeps one call's context
                    // from carrying over into the next mask event.
                    ContextContainer = null;
                }
            }
        }

        /// <summary>
        /// Must be called before PerformErledigerSemantic; that single call reads the stored
        /// context and then discards it.
        /// </summary>
        public void SetContextContainer(IContextContainer contextContainer)
        {
            ContextContainer = contextContainer;
        }

        /// <summary>
        /// Performs a check to determine if the responsible employee/erlediger has a value in the mask and returns the result. 
        /// </summary>
        /// <param name="nativeMask">The mask object to use for this check.</param>
        /// <returns>Returns true, if a new mask has to be created.</returns>
        public bool CheckErledigerFormatRule(ISaperionMask nativeMask)
        {
            // Unlike PerformErledigerSemantic, this method records failures and then rethrows them
            // to the caller.
            try
            {
                ISaperionControl responsibleEmployeeControl = FindControlByName(nativeMask, GlobalConstants.MaskConstants.FieldNames.ResponsibleEmployee.Name);
                bool useNewMask = false;
                // A mask without the responsible-employee control always yields false; otherwise
                // the preset check is delegated to the metadata service.
                if (responsibleEmployeeControl != null)
                {
                    IResponsibleEmployeeFieldMetaInformation responsibleEmployeeFieldMetaInformation = DmsServiceProvider.GetService<IResponsibleEmployeeFieldMetaInformation>();
                    useNewMask = responsibleEmployeeFieldMetaInformation.ResponsibleEmployeeHasPreset(nativeMask);
                }
                return useNewMask;
            }
            catch (Exception e)
            {
                DmsRecorder.RecordError(OpCodes.MaskSemanticsModule.CheckErledigerFormatRule, e);
                throw;
            }
        }

        #endregion

        #region private methods


        #region setting fields

        /// <summary>
        /// Tries to determine a result values by bestfitting value of the change reason.
        /// </summary>
        /// <param name="type">Indicator if value could be retrieved</param>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <returns>Returns True if the product owner could be retrieved by type</returns>
        /// <remarks>The if-clauses are a bit complicated but enable a better readability</remarks>
        private bool SetErledigerByFieldType(GlobalConstants.ChangeReason type, ISaperionMask nativeMask)
        {
            // success threads through the cascade below. Each stage runs only while nothing has
            // been written yet, and a stage hands over to the next by rewriting type.
            var success = false;

            try
            {
                // Fixed-value initialisation uses the context's responsible employee. If that
                // write fails, type stays InitializeWithFixedValue, so only the final !success
                // check routes the run to the user fallback.
                if (type == GlobalConstants.ChangeReason.InitializeWithFixedValue)
                {
                    success = SetResponsibleEmployeeForInitializationWithFixedValue(nativeMask);
                }

                // Filing initialisation enters the chain at its first step. Example: with no law
                // file number and EoComfort active, Lawfile becomes Assignment. An order id whose
                // order has no responsible employee then turns Assignment into Client, and the
                // client id drives the client stage.
                if (type == GlobalConstants.ChangeReason.InitializeWithData)
                {
                    type = GlobalConstants.ChangeReason.Lawfile;
                }

                // Returns Lawfile when a name is found. When no name is found it returns the next
                // stage: Assignment under EoComfort, otherwise Client. If a name was found but the
                // write failed, type stays Lawfile, so the order and client stages are skipped and
                // only the user fallback remains.
                if (type == GlobalConstants.ChangeReason.Lawfile && !success)
                {
                    type = SetResponsibleEmployeeForLawfile(nativeMask, ref success, type);
                }

                // Reached either directly from GetNecessaryAction or by hand-over from the law
                // file stage. It hands over to Client when the order id is empty or the order has
                // no responsible employee.
                if (type == GlobalConstants.ChangeReason.Assignment && !success)
                {
                    type = SetResponsibleEmployeeForAssignment(nativeMask, ref success, type);
                }

                // Client and EoClassicFiling share one block. The filing folder rules are tried
                // first, and the client's mandate responsibility is tried only when the folder
                // yields no name.
                if (type == GlobalConstants.ChangeReason.Client || type == GlobalConstants.ChangeReason.EoClassicFiling)
                {
                    if (!success)
                    {
                        var clientId = GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.Client.Id, nativeMask);
                        var folderName = GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask);
                        var areaName = GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask);
                        // Starts empty, so an empty return from the folder rules means that no
                        // folder or area rule produced a name.
                        var responsibleEmployee = string.Empty;

                        // Without a client id, neither the folder lookup nor the client lookup is
                        // possible, so the chain drops to the user.
                        if (!string.IsNullOrEmpty(clientId))
                        {
                            // The client is loaded here for the folder rules;
                            // GetErledigerByClientId loads it again by the same id if the client
                            // stage runs.
                            IClient client = ClientPersistenceService.GetClientById(clientId);
                            // Folder rules apply only when a folder or area description exists and
                            // the master data system is not EoComfort. The area may be set while
                            // the folder description is empty.
                            if (!string.IsNullOrEmpty(folderName) || !string.IsNullOrEmpty(areaName))
                            {
                                if (!ConfigurationService.IsMasterDataSystemEoComfort())
                                {
                                    if (client != null)
                                    {
                                        responsibleEmployee = SetResponsibleEmployeeForEoClassicClient(nativeMask, folderName, responsibleEmployee, client, ref success);
                                    }
                                }
                            }

                            // An empty name means no folder rule matched or the client was not
                            // found, so the mandate responsibility is tried next. A folder name
                            // that was found but not written skips this step and leaves success
                            // false for the user fallback.
                            if (string.IsNullOrEmpty(responsibleEmployee))
                            {
                                type = SetResponsibleEmployeeForClient(nativeMask, clientId, ref success, type);
                            }
                        }
                        else
                        {
                            type = GlobalConstants.ChangeReason.User;
                        }
                    }
                }

                // Last resort for every path. It runs on an explicit User hand-over, or whenever a
                // stage left success false, for example a failed fixed-value write or a Lawfile
                // name that could not be written.
                if (type == GlobalConstants.ChangeReason.User || !success)
                {
                    success = SetResponsibleEmployeeForUser(nativeMask, success);
                }

                return success;
            }
            catch (Exception e)
            {
                // An exception ends the cascade with the success reached so far; no user fallback
                // is attempted after it.
                DmsRecorder.RecordError(OpCodes.MaskSemanticsModule.SetErledigerByFieldType, e);
                return success;
            }
        }

        /// <summary>
        /// Tries to set the responsible employee for the current mask via the UserSchemaPersistenceService.
        /// </summary>
        /// <param name="nativeMask">Native mask object (communication with Importer).</param>
        /// <param name="success">Flag if value could be set.</param>
        /// <returns>Flag if value of field could be modified</returns>
        private bool SetResponsibleEmployeeForUser(ISaperionMask nativeMask, bool success)
        {
            // Only the login name of the running application is known here; it is mapped to the
            // user's long name before anything is written.
            var saperionApplication = DmsServiceProvider.GetService<ISaperionApplication>();

            // With no application or no login name, the incoming success is returned unchanged, so
            // a run that already failed stays false.
            if (saperionApplication != null && !string.IsNullOrEmpty(saperionApplication.UserName))
            {
                var erlediger = GetTorderelUserNameByDmsUser(saperionApplication.UserName);

                // success is overwritten only when a long name was found, and the field receives
                // that long name, not the login name.
                if (!string.IsNullOrEmpty(erlediger))
                {
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' as 'User' found named '{0}'", erlediger);
                    success = SetFieldByName(GlobalConstants.MaskConstants.FieldNames.ResponsibleEmployee.Name, nativeMask, erlediger);
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the value was a success: {0}", success);
                }
            }

            return success;
        }

        /// <summary>
        /// Tries to set the "Erlediger" for the current mask via the associated client.
        /// </summary>
        /// <param name="nativeMask">Native mask object (communication with Importer).</param>
        /// <param name="clientId">AblageClientId</param>
        /// <param name="success">Flag if value could be set.</param>
        /// <param name="reason">Reason of change.</param>
        /// <returns>Flag if value of field could be modified.</returns>
        private GlobalConstants.ChangeReason SetResponsibleEmployeeForClient(ISaperionMask nativeMask, string clientId, ref bool success, GlobalConstants.ChangeReason reason)
        {
            // tempReason stays as given when a name is found, so the caller's type remains Client
            // or EoClassicFiling and its final !success check decides whether the user fallback
            // still runs.
            var tempReason = reason;
            var erlediger = GetErledigerByClientId(clientId);

            // With a name, both the main field and the temporary client-responsibility field
            // receive it. Because of &&, the temporary write is skipped when the main write fails,
            // and a failure in either leaves success false.
            if (!string.IsNullOrEmpty(erlediger))
            {
                DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Client' found named '{0}'", erlediger);
                // Problem: infaltation of 'erlediger'-list - soley for fields of field-value-type 'client';
                // additional field (in this case for Mandantenzuständigkeit) needed to perform check in value changed
                // by control process...
                success = SetFieldByName(GlobalConstants.MaskConstants.FieldNames.ResponsibleEmployee.Name, nativeMask, erlediger)
                          && SetFieldByName(GlobalConstants.MaskConstants.TemporaryFieldNames.ClientResponsibility, nativeMask, erlediger);

                DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the values was a success: {0}", success);
            }
            else
            {
                DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "No 'Erlediger' found for 'Client' - going for 'User'");
                // Hand-over to the user stage; success is left as it was.
                tempReason = GlobalConstants.ChangeReason.User;
            }

            return tempReason;
        }

        /// <summary>
        /// Tries to set the "Erlediger" for the current mask via the associated client.
        /// </summary>
        /// <param name="nativeMask">Native mask object (communication with Importer).</param>
        /// <param name="folderName">Folder Name</param>
        /// <param name="responsibleEmployee">Erlediger des Mandanten für diesen Ablageordner</param>
        /// <param name="client">Client</param>
        /// <param name="success">Flag if value could be set.</param>
        /// <returns>Given Erlediger.</returns>
        private string SetResponsibleEmployeeForEoClassicClient(ISaperionMask nativeMask, string folderName, string responsibleEmployee, IClient client, ref bool success)
        {
            // Each matching keyword overwrites the previous match, so the last match in this order
            // wins. Example: the folder "Lohn und Steuer" upper-cases to "LOHN UND STEUER",
            // matches LOHN and then STEUER, and ends with CompetenceTaxDeclaration.
            if (folderName.ToUpper().Contains("LOHN"))
            {
                responsibleEmployee = client.CompetenceWageAccounting;
            }

            if (folderName.ToUpper().Contains("FINANZ") || folderName.ToUpper().Contains("FIBU"))
            {
                responsibleEmployee = client.CompetenceAccounting;
            }

            if (folderName.ToUpper().Contains("ABSCHL"))
            {
                responsibleEmployee = client.CompetenceAnnualAccounts;
            }

            if (folderName.ToUpper().Contains("STEUER"))
            {
                responsibleEmployee = client.CompetenceTaxDeclaration;
            }

            if (folderName.ToUpper().Contains("BERATUNG"))
            {
                responsibleEmployee = client.CompetenceBusinessCounselling;
            }

            if (folderName.ToUpper().Contains("RECHT"))
            {
                responsibleEmployee = client.CompetenceLegalCounselling;
            }

            // Applies only when no keyword produced a name, since the caller passes an empty
            // responsibleEmployee. An area id equal to "51" then selects the financial audit
            // competence.
            if (string.IsNullOrEmpty(responsibleEmployee) && GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask) == "51")
            {
                responsibleEmployee = client.CompetenceFinancialAudit;
            }

            // Only a non-empty name is written, and success is untouched otherwise. The returned
            // name tells the caller whether to go on to the client's mandate responsibility.
            if (!string.IsNullOrEmpty(responsibleEmployee))
            {
                DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Folder' found named '{0}'", responsibleEmployee);

                success = SetFieldByName(GlobalConstants.MaskConstants.FieldNames.ResponsibleEmployee.Name, nativeMask, responsibleEmployee);

                DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the values was a success: {0}", success);
            }

            return responsibleEmployee;
        }

        /// <summary>
        /// Tries to set the responsible employee for the current mask via the associated assignment.
        /// </summary>
        /// <param name="nativeMask">Native mask object (communication with Importer).</param>
        /// <param name="success">Flag if value could be set.</param>
        /// <param name="reason">Reason of change.</param>
        /// <returns>Flag if value of field could be modified</returns>
        private GlobalConstants.ChangeReason SetResponsibleEmployeeForAssignment(ISaperionMask nativeMask, ref bool success, GlobalConstants.ChangeReason reason)
        {
            // Returns Assignment whenever a name was found, even if writing it failed. In that
            // case the caller's client stage is skipped and only the user fallback remains.
            var tempReason = reason;
            var orderId = GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.Order.Id, nativeMask);
            var clientId = GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.Client.Id, nativeMask);

            // Both a missing order id and an order without a responsible employee hand over to the
            // client stage.
            if (!string.IsNullOrEmpty(orderId))
            {
                // Orders are matched by comparing their YearNumber with the mask's order id.
                var erlediger = GetErledigerByAuftragAjNr(orderId);

                if (!string.IsNullOrEmpty(erlediger))
                {
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Assignment' found named '{0}'", erlediger);
                    // Problem: infaltation of 'erlediger'-list - soley for fields of field-value-type 'client';
                    // additional field (in this case for Mandantenzuständigkeit) needed to perform check in value changed by control process...
                    // Hint: we can not(!) take the current context assignment because the product owner defined by an item can differ from the context product owner / GB-Hauptverantwortung!
                    success = SetFieldByName(GlobalConstants.MaskConstants.FieldNames.ResponsibleEmployee.Name, nativeMask, erlediger)
                              && SetFieldByName(GlobalConstants.MaskConstants.TemporaryFieldNames.OrderResponsibility, nativeMask, erlediger);
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the values was a success: {0}", success);
                    // The client's mandate responsibility is also stored in the temporary
                    // client-responsibility field. The outcome of that write is only logged and
                    // never changes success.
                    if (!string.IsNullOrEmpty(clientId))
                    {
                        var erledigerClient = GetErledigerByClientId(clientId);
                        if (!string.IsNullOrEmpty(erledigerClient))
                        {
                            DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Client' of the 'Assignment found' named '{0}'", erledigerClient);
                            var successClient = SetFieldByName(GlobalConstants.MaskConstants.TemporaryFieldNames.ClientResponsibility, nativeMask, erledigerClient);
                            DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the value for the temporary field was a success: {0}", successClient);
                        }
                    }
                }
                else
                {
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "No 'Erlediger' found for 'Assignment' - going for 'Client'");
                    tempReason = GlobalConstants.ChangeReason.Client;
                }
            }
            else
            {
                tempReason = GlobalConstants.ChangeReason.Client;
            }

            return tempReason;
        }

        /// <summary>
        /// Tries to set the responsibleemployee for the current mask, via law-file and given value.
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <param name="success">Result holder - mask was successfully edited?</param>
        /// <param name="reason">Reason of change.</param>
        /// <returns>Flag if value of field could be modified</returns>
        private GlobalConstants.ChangeReason SetResponsibleEmployeeForLawfile(ISaperionMask nativeMask, ref bool success, GlobalConstants.ChangeReason reason)
        {
            // Lookup chain: law file number, then case file, then accounting clerk number, then
            // the user with that employee number, then the user's long name.
            var tempReason = reason;
            var aktenNummer = GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.LawFile.Number, nativeMask);

            if (!string.IsNullOrEmpty(aktenNummer))
            {
                var erlediger = ConvertLawFileResponsibleEmployeeName(aktenNummer);

                if (!string.IsNullOrEmpty(erlediger))
                {
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Lawfile' found named '{0}'", erlediger);
                    success = SetFieldByName(GlobalConstants.MaskConstants.FieldNames.ResponsibleEmployee.Name, nativeMask, erlediger);
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the value was a success: {0}", success);
                }
                else
                {
                    DmsRecorder.Record(Reasons.Application, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "No 'Erlediger' found for 'Lawfile' - going for 'Assignment'");
                    // The next stage depends on the master data system: under EoComfort the order
                    // is tried next, otherwise the order stage is skipped and the client is tried.
                    tempReason = ConfigurationService.IsMasterDataSystemEoComfort() ? GlobalConstants.ChangeReason.Assignment : GlobalConstants.ChangeReason.Client;
                }
            }
            else
            {
                // The same hand-over applies when the mask has no law file number at all.
                tempReason = ConfigurationService.IsMasterDataSystemEoComfort() ? GlobalConstants.ChangeReason.Assignment : GlobalConstants.ChangeReason.Client;
            }

            return tempReason;
        }

        /// <summary>
        /// Tries to set the responsibleemployee for the current mask, only for value-change-reason 'InitializeWithFixedValue'.
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <returns>Result holder - mask was successfully edited?</returns>
        private bool SetResponsibleEmployeeForInitializationWithFixedValue(ISaperionMask nativeMask)
        {
            var responsibleEmployee = string.Empty;

            // Without a context, or with an empty context value, SetFieldByName is still called,
            // with string.Empty as the value.
            if (ContextContainer != null && !string.IsNullOrEmpty(ContextContainer.ResponsibleEmployee))
            {
                responsibleEmployee = ContextContainer.ResponsibleEmployee;
            }

            return SetFieldByName(GlobalConstants.MaskConstants.FieldNames.ResponsibleEmployee.Name, nativeMask, responsibleEmployee);
        }

        #endregion

        #region aux methods

        /// <summary>
        /// Supports method ConvertLawFileResponsibleEmployeeName()
        /// </summary>
        /// <param name="lawFileEmployeeNumber">TimKey</param>
        /// <returns>DMS username or empty string if nothing found</returns>
        private string GetPeldeRelUserNameByEmployeeNumber(string lawFileEmployeeNumber)
        {
            // Returns the long name of the user whose EmployeeNumber equals the string form of the
            // case file's clerk number. A missing user or an empty long name gives string.Empty.
            var user = UserSchemaPersistenceService.GetUser(u => u.EmployeeNumber == lawFileEmployeeNumber);

            if (user != null && !string.IsNullOrEmpty(user.LongName))
                return user.LongName;

            return string.Empty;
        }

        /// <summary>
        /// Tries to get the erledigger of the assigend user.
        /// </summary>
        /// <param name="userName">Name of the user (DMS/TORDEREL schema).</param>
        /// <returns>Given DMS username or empty string</returns>
        private string GetTorderelUserNameByDmsUser(string userName)
        {
            // Matches the application login against LoginName and returns the long name, or
            // string.Empty when no user or no long name is found.
            var user = UserSchemaPersistenceService.GetUser(u => u.LoginName == userName);

            if (user != null && !string.IsNullOrEmpty(user.LongName))
                return user.LongName;

            return string.Empty;
        }

        /// <summary>
        /// Tries to get the erledigger for the assigned client.
        /// </summary>
        /// <param name="clientId">Ablage-MandantId</param>
        /// <returns>Given username or empty string</returns>
        private string GetErledigerByClientId(string clientId)
        {
            // Only the client's mandate responsibility is used here, unlike the folder rules,
            // which pick competence fields by folder name.
            IClient client = ClientPersistenceService.GetClientById(clientId);
            if (client != null && !string.IsNullOrEmpty(client.CompetenceMandateResponsibility))
            {
                return client.CompetenceMandateResponsibility;
            }

            return string.Empty;
        }


        /// <summary>
        /// Tries to get the erledigger for the given assignment (AJnr).
        /// </summary>
        /// <param name="auftragId">Assignment (AJnr)</param>
        /// <returns>Given username or empty string</returns>
        private string GetErledigerByAuftragAjNr(string auftragId)
        {
            IOrder order = OrderPersistenceService.GetOrder(o => o.YearNumber == auftragId);

            if (order != null && !string.IsNullOrEmpty(order.ResponsibleEmployee))
                return order.ResponsibleEmployee;

            return string.Empty;
        }

        /// <summary>
        /// Tries to get the employee-number for the assignment of the law-file.
        /// </summary>
        /// <param name="lawFileNumber">ERP-UID</param>
        /// <returns>Accounting clerk number or string.empty, if data service did not return a value</returns>
        private string GetEmployeeNumberByLawfileNumber(string lawFileNumber)
        {
            // Matches on the case file reference number. A case file without an accounting clerk
            // number is treated the same as a missing case file.
            var caseFile = CaseFilePersistenceService.GetCaseFile(cf => cf.CaseFileReference.Number == lawFileNumber);

            if (caseFile != null)
            {
                // The nullable number is converted to its string form, for example 1234 becomes
                // "1234", for comparison with the user's EmployeeNumber.
                if (caseFile.AccountingClerkNumber.HasValue)
                    return Convert.ToString(caseFile.AccountingClerkNumber);
            }

            return string.Empty;
        }

        /// <summary>
        /// Tries to get the dms username by law-file number.
        /// </summary>
        /// <param name="aktenNumber">ERP-UID</param>
        /// <returns>DMS username or empty string</returns>
        private string ConvertLawFileResponsibleEmployeeName(string aktenNumber)
        {
            var responsibleEmployee = string.Empty;

            // Both steps return string.Empty on a miss, so an empty result can mean no case file,
            // no clerk number or no matching user.
            var employeeNumber = GetEmployeeNumberByLawfileNumber(aktenNumber);

            if (!string.IsNullOrEmpty(employeeNumber))
            {
                responsibleEmployee = GetPeldeRelUserNameByEmployeeNumber(employeeNumber);
            }

            return responsibleEmployee;
        }

        #endregion

        #region evaluating mask states

        /// <summary>
        /// Determines if the semantic needs to be performed (based on current parameters of the mask).
        /// </summary>
        /// <param name="nativeMask">Native mask object (communication with importer).</param>
        /// <param name="nativeControl">Native control object in Saperion library format.</param>
        /// <returns>Flag if semantic should be performed.</returns>
        private bool IsErledigerSemanticRelevant(ISaperionMask nativeMask, ISaperionControl nativeControl)
        {
            // A control is relevant when it is one of the tracked fields. Otherwise it is relevant
            // only when a tracked value differs from the stored state or a workflow context forces
            // initialisation.
            if (CheckControlRelevant(nativeControl))
            {
                return true;
            }

            // This calls GetNecessaryAction, so when the state object exists, a Filing, Contact or
            // WorkPlace workflow makes every control relevant.
            if (CheckControlValueChanged(nativeMask, nativeControl))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to determine if the Erledigersemantic is relevant for the given control.
        /// </summary>
        /// <param name="nativeControl">The control to check</param>
        /// <returns>True if the control is relevant. False otherwise.</returns>
        private bool CheckControlRelevant(ISaperionControl nativeControl)
        {
            var controlIsRelevant = false;

            if (nativeControl != null)
            {
                // This is plain name equality against the client, order, law file and
                // folder-description fields. Area fields and the folder id are not in this list,
                // so changes to them count only through CheckControlValueChanged.
                var controlName = nativeControl.Name;
                if (controlName == GlobalConstants.MaskConstants.FieldNames.Client.Id
                    || controlName == GlobalConstants.MaskConstants.FieldNames.Client.Name
                    || controlName == GlobalConstants.MaskConstants.FieldNames.Client.Number
                    || controlName == GlobalConstants.MaskConstants.FieldNames.Order.Id
                    || controlName == GlobalConstants.MaskConstants.FieldNames.Order.Name
                    || controlName == GlobalConstants.MaskConstants.FieldNames.LawFile.Number
                    || controlName == GlobalConstants.MaskConstants.FieldNames.LawFile.Rumbrum
                    || controlName == GlobalConstants.MaskConstants.FieldNames.FilingSystem.Folder.Description)
                {
                    controlIsRelevant = true;
                }
            }

            return controlIsRelevant;
        }

        /// <summary>
        /// Checks to determine if the control triggered a value-change of a 'type-changing-field' (e.g. Aktennummer).
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <param name="nativeControl">Native control object in Saperion library format.</param>
        /// <returns>Flag if value has changed</returns>
        private bool CheckControlValueChanged(ISaperionMask nativeMask, ISaperionControl nativeControl)
        {
            var controlValueChanged = false;
            var type = GetNecessaryAction(nativeMask, nativeControl);

            // Any reason other than None counts as a change, including the workflow-driven
            // initialisation reasons, which need no changed value.
            if (type != GlobalConstants.ChangeReason.None)
            {
                controlValueChanged = true;
            }

            return controlValueChanged;
        }

        /// <summary>
        /// Determines which type of change occured, in dependency of old and new values of the state object.
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <param name="nativeControl">Native control object in Saperion library format.</param>
        /// <returns>Reason of change</returns>
        private GlobalConstants.ChangeReason GetNecessaryAction(ISaperionMask nativeMask, ISaperionControl nativeControl)
        {
            // Priority order is workflow context, then law file, order, EoClassic filing and
            // client; the first non-None result stops the remaining checks. Example: a changed law
            // file number together with a changed client id yields Lawfile.
            var typeChanged = GlobalConstants.ChangeReason.None;
            // The state object holds the previous field values, keyed by field name and found via
            // the control's window handle. Without it the result is always None.
            var maskStateObject = GetStateObjectViaControl(nativeControl.HWnd);

            if (maskStateObject != null)
            {
                // The workflow context overrides the value comparison: with Filing, Contact or
                // WorkPlace the reason is fixed before any field is compared.
                if (ContextContainer != null && typeChanged == GlobalConstants.ChangeReason.None)
                {
                    if (ContextContainer.Workflow == WorkflowContext.Filing)
                    {
                        typeChanged = GlobalConstants.ChangeReason.InitializeWithData;
                    }

                    // Filing maps to a full recomputation, and Contact and WorkPlace map to the
                    // context's fixed value. Other workflows fall through to the value
                    // comparisons.
                    if (ContextContainer.Workflow == WorkflowContext.Contact || ContextContainer.Workflow == WorkflowContext.WorkPlace)
                    {
                        typeChanged = GlobalConstants.ChangeReason.InitializeWithFixedValue;
                    }
                }

                if (typeChanged == GlobalConstants.ChangeReason.None)
                {
                    typeChanged = CheckChangeReasonLawfile(nativeMask, maskStateObject, typeChanged);
                }

                if (typeChanged == GlobalConstants.ChangeReason.None)
                {
                    typeChanged = CheckChangeReasonAssignment(nativeMask, maskStateObject, typeChanged);
                }

                // The folder comparison is skipped under EoComfort or when a law file number is
                // present, so the client comparison runs instead.
                if (typeChanged == GlobalConstants.ChangeReason.None && (IsEoClassicChangeAllowed(nativeMask)))
                {
                    typeChanged = CheckChangeReasonEoClassicFiling(nativeMask, maskStateObject, typeChanged);
                }

                if (typeChanged == GlobalConstants.ChangeReason.None)
                {
                    typeChanged = CheckChangeReasonClient(nativeMask, maskStateObject, typeChanged);
                }
            }

            return typeChanged;
        }

        /// <summary>
        /// Determines, if eoclassic-ghost-change is allowed
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <returns>Flag, if manual change is allowed</returns>
        private bool IsEoClassicChangeAllowed(ISaperionMask nativeMask)
        {
            // Example: a non-EoComfort system with an empty law file number gives true; an
            // existing law file number turns the result false.
            bool isAllowed = !ConfigurationService.IsMasterDataSystemEoComfort();

            if (isAllowed)
            {
                bool noLawFileAvailable = string.IsNullOrEmpty(GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.LawFile.Number, nativeMask));
                isAllowed &= noLawFileAvailable;
            }

            return isAllowed;
        }

        /// <summary>
        /// Checks to determine if the value of the client has changed (based on "Client" ("Ablage-Client") and Number ("Ablage-Mandant"))
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <param name="maskStateObject">The old and new value (current version and old version; existing or empty).</param>
        /// <param name="typeChanged">The currently determined type of change (which will be overwritten in case of changes).</param>
        /// <returns>Reason of change</returns>
        private GlobalConstants.ChangeReason CheckChangeReasonClient(ISaperionMask nativeMask, IDmsMaskStateObject maskStateObject, GlobalConstants.ChangeReason typeChanged)
        {
            // Each field's stored value from the state object is compared with the mask's current
            // value after both are cast to NullOrEmptyUnawareString. Any differing pair among
            // name, number and id yields Client.
            var oldClientName = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.Client.Name];
            var currentClientName = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.Client.Name, nativeMask);

            var oldClientNumber = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.Client.Number];
            var currentClientNumber = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.Client.Number, nativeMask);

            var oldClientId = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.Client.Id];
            var currentClientId = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.Client.Id, nativeMask);

            if ((oldClientName != currentClientName) || (oldClientNumber != currentClientNumber) || (oldClientId != currentClientId))
            {
                typeChanged = GlobalConstants.ChangeReason.Client;
            }

            return typeChanged;
        }

        /// <summary>
        /// checks to determine if the value of the folder has change (under consideration of eoclassic rule)
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <param name="maskStateObject">The old and new value (current version and old version; existing or empty).</param>
        /// <param name="typeChanged">The currently determined type of change (which will be overwritten in case of changes).</param>
        /// <returns>Reason of change</returns>
        private GlobalConstants.ChangeReason CheckChangeReasonEoClassicFiling(ISaperionMask nativeMask, IDmsMaskStateObject maskStateObject, GlobalConstants.ChangeReason typeChanged)
        {
            // Any difference in folder id, folder description, area id or area description yields
            // EoClassicFiling.
            var oldFolderId = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.FilingSystem.Folder.Id];
            var currentFolderId = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask);

            var oldFolderDescription = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.FilingSystem.Folder.Description];
            var currentFolderDescription = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask);

            var oldAreaDescription = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.FilingSystem.Area.Description];
            var currentAreaDescription = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask);

            var oldAreaId = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.FilingSystem.Area.Id];
            var currentAreaId = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask);

            if ((oldAreaDescription != currentAreaDescription) || (oldFolderId != currentFolderId) || (oldAreaId != currentAreaId) || (oldFolderDescription != currentFolderDescription))
            {
                typeChanged = GlobalConstants.ChangeReason.EoClassicFiling;
            }

            return typeChanged;
        }

        /// <summary>
        /// Checks to determine if the value of the assignment has changed (based on OrderName ("Auftrag") and OrderId ("AuftragsTimKey"))
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <param name="maskStateObject">The old and new value (current version and old version; existing or empty).</param>
        /// <param name="typeChanged">The currently determined type of change (which will be overwritten in case of changes).</param>
        /// <returns>Reason of change</returns>
        private GlobalConstants.ChangeReason CheckChangeReasonAssignment(ISaperionMask nativeMask, IDmsMaskStateObject maskStateObject, GlobalConstants.ChangeReason typeChanged)
        {
            // A change in the order name or the order id yields Assignment.
            var oldOrderName = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.Order.Name];
            var currentOrderName = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.Order.Name, nativeMask);

            var oldOrderId = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.Order.Id];
            var currentOrderId = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.Order.Id, nativeMask);

            if ((oldOrderName != currentOrderName) || (oldOrderId != currentOrderId))
            {
                typeChanged = GlobalConstants.ChangeReason.Assignment;
            }

            return typeChanged;
        }

        /// <summary>
        /// Checks to determine if the value of the Law-File in state object has changed (based on LawFileNumber ("Aktenzeichen") and LawFileRumbrum ("Aktenrubrum")
        /// </summary>
        /// <param name="nativeMask">Native mask object (for communication with importer).</param>
        /// <param name="maskStateObject">The old and new value (current version and old version; existing or empty).</param>
        /// <param name="typeChanged">The currently determined type of change (which will be overwritten in case of changes).</param>
        /// <returns>Reason of change</returns>
        private GlobalConstants.ChangeReason CheckChangeReasonLawfile(ISaperionMask nativeMask, IDmsMaskStateObject maskStateObject, GlobalConstants.ChangeReason typeChanged)
        {
            // A change in the law file number or the rubrum yields Lawfile.
            var oldLawFileNumber = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.LawFile.Number];
            var currentLawFileNumber = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.LawFile.Number, nativeMask);

            var oldLawFileRumbrum = (NullOrEmptyUnawareString)maskStateObject[GlobalConstants.MaskConstants.FieldNames.LawFile.Rumbrum];
            var currentLawFileRumbrum = (NullOrEmptyUnawareString)GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.LawFile.Rumbrum, nativeMask);

            if ((oldLawFileNumber != currentLawFileNumber) || (oldLawFileRumbrum != currentLawFileRumbrum))
            {
                typeChanged = GlobalConstants.ChangeReason.Lawfile;
            }

            return typeChanged;
        }


        /// <summary>
        /// Checks the default-value field in the respective mask for existing values.
        /// </summary>
        /// <param name="nativeControl">Control to use for evaluation</param>
        /// <returns>True if there is a default value in the control, false otherwise</returns>
        private bool MaskHasErledigerVorbelegung(ISaperionControl nativeControl)
        {
            // Errors, including a null control, are recorded and reported as no preset, so the
            // caller continues with its own checks.
            var hasVorbelegung = false;

            try
            {
                // The preset flag lives on the same state object that GetNecessaryAction reads;
                // without a state object there is no preset.
                var maskStateObject = GetStateObjectViaControl(nativeControl.HWnd);

                if (maskStateObject != null)
                {
                    hasVorbelegung = maskStateObject.HasErledigerVorbelegung;
                }
            }
            catch (Exception e)
            {
                DmsRecorder.RecordError(OpCodes.MaskSemanticsModule.MaskHasErledigerVorbelegung, e);
            }

            return hasVorbelegung;
        }

        #endregion


        #endregion
    }
}
