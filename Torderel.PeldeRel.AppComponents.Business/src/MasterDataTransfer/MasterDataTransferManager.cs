/*
 * Decides whether this workstation may take over master data, then runs that takeover. Three
 * checks look at the install scenario property, the configured master data system and the
 * installed EO edition. Each check fills a TransferResult, hands failures to the protocol manager
 * and, when asked, throws a DmsAppComponentsBusinessException. ExecuteMasterDataTransfer first
 * runs all checks in throwing mode plus a GUID assignment check, then calls five sub-managers in a
 * fixed order; each writes its part into one shared DataTransferResult, and
 * CheckContinueWorkAllowed is asked after each step. Every collaborator is resolved lazily from
 * the work item, and the transfer cache is cleared and forgotten after every transfer attempt that
 * gets past the argument guards.
 */
using System;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    [Service(typeof(IMasterDataTransferManager))]
    public sealed class MasterDataTransferManager : IMasterDataTransferManager
    {
        #region Fields

        /// <summary>
        /// The only source of collaborators: each property below looks up its service in
        /// workItem.Services on first access, so this class needs nothing but the work item to be
        /// built.
        /// </summary>
        private readonly WorkItem workItem;
        /// <summary>
        /// Backing fields for the lazy properties. Each stays null until its property is first
        /// read, then holds the instance for the lifetime of this object.
        /// </summary>
        private IMessageManager _messageManager;

        private IConfigurationService _configurationService;
        private IEnvironmentService _environmentService;
        private IClientMasterDataTransferManager _clientMasterDataTransferManager;
        private ICompanyAndStructureMasterDataTransferManager _companyAndStructureMasterDataTransferManager;
        private IGuidAssignManager _guidAssignManager;
        private IInboundOutboundAddressorRecipientsMasterDataTransferManager _inboundOutboundAddressorRecipientsMasterDataTransferManager;
        private ILawyerMasterDataTransferManager _lawyerMasterDataTransferManager;
        private IOrderMasterDataTransferManager _orderMasterDataTransferManager;
        private IPropertyPersistenceService _propertyPersistenceService;
        /// <summary>
        /// The exception among the backing fields: ExecuteMasterDataTransfer sets it back to null
        /// in its finally block, so the next access fetches the cache manager from the services
        /// again.
        /// </summary>
        private IMasterDataTransferCacheManager _masterDataTransferCacheManager;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Only stores the work item; every service lookup waits until the matching property is
        /// first read.
        /// </summary>
        public MasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        #endregion Constructors

        #region private interface

        private IConfigurationService ConfigurationService
        {
            get
            {
                // Null-coalescing lazy lookup: the first read assigns the field inside the
                // expression and returns it, and later reads return the stored instance. Every
                // property below uses the same pattern.
                return _configurationService ?? (_configurationService = workItem.Services.Get<IConfigurationService>(true));
            }
        }

        private IEnvironmentService EnvironmentService
        {
            get
            {
                return _environmentService ?? (_environmentService = workItem.Services.Get<IEnvironmentService>(true));
            }
        }

        private IMessageManager MessageManager
        {
            get
            {
                return _messageManager ?? (_messageManager = workItem.Services.Get<IMessageManager>(true));
            }
        }

        private IClientMasterDataTransferManager ClientMasterDataTransferManager
        {
            get
            {
                return _clientMasterDataTransferManager ?? (_clientMasterDataTransferManager = workItem.Services.Get<IClientMasterDataTransferManager>(true));
            }
        }

        private ICompanyAndStructureMasterDataTransferManager CompanyAndStructureMasterDataTransferManager
        {
            get
            {
                return _companyAndStructureMasterDataTransferManager ?? (_companyAndStructureMasterDataTransferManager = workItem.Services.Get<ICompanyAndStructureMasterDataTransferManager>(true));
            }
        }

        private IInboundOutboundAddressorRecipientsMasterDataTransferManager InboundOutboundAddressorRecipientsMasterDataTransferManager
        {
            get
            {
                return _inboundOutboundAddressorRecipientsMasterDataTransferManager ?? (_inboundOutboundAddressorRecipientsMasterDataTransferManager = workItem.Services.Get<IInboundOutboundAddressorRecipientsMasterDataTransferManager>(true));
            }
        }

        private ILawyerMasterDataTransferManager LawyerMasterDataTransferManager
        {
            get
            {
                return _lawyerMasterDataTransferManager ?? (_lawyerMasterDataTransferManager = workItem.Services.Get<ILawyerMasterDataTransferManager>(true));
            }
        }

        private IGuidAssignManager GuidAssignManager
        {
            get
            {
                return _guidAssignManager ?? (_guidAssignManager = workItem.Services.Get<IGuidAssignManager>(true));
            }
        }

        private IOrderMasterDataTransferManager OrderMasterDataTransferManager
        {
            get
            {
                return _orderMasterDataTransferManager ?? (_orderMasterDataTransferManager = workItem.Services.Get<IOrderMasterDataTransferManager>(true));
            }
        }

        private IPropertyPersistenceService PropertyPersistenceService
        {
            get { return _propertyPersistenceService ?? (_propertyPersistenceService = workItem.Services.Get<IPropertyPersistenceService>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        private IMasterDataTransferCacheManager MasterDataTransferCacheManager
        {
            // When read after ExecuteMasterDataTransfer has reset the field, this performs a fresh
            // Services.Get lookup.
            get { return _masterDataTransferCacheManager ?? (_masterDataTransferCacheManager = workItem.Services.Get<IMasterDataTransferCacheManager>(true)); }
        }
        #endregion


        #region IMasterDataTransferManager Members

        /// <summary>
        /// Prüft ob das 'InstallScenario' eine gültige Computerklasse hat.
        /// </summary>
        /// <param name="throwException">true bei einem invaliden 'InstallScenario' wird eine DmsAppComponentsBusinessException geworfen.</param>
        /// <returns>TransferResult</returns>
        public TransferResult CheckValidInstallScenario(bool throwException)
        {
            // The using block disposes the recorder scope on every exit path, including the throws
            // below.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Action, OpCodes.MasterDataTransferManagerModule.CheckValidInstallScenario, null, Namespace.TraceCategory, this))
            {
                try
                {
                    var result = new TransferResult();
                    // The result starts as KeinFehler and this method only acts on it again for
                    // install scenarios 5 to 8. A missing, blank or non-numeric property therefore
                    // lets the check pass.
                    result.ResultCode = ResultCode.KeinFehler;

                    // A null property and a whitespace-only value are treated alike: both lead to
                    // the informational record below instead of a check.
                    var property = PropertyPersistenceService.GetPropertyByName("InstallScenario");
                    if (property != null && !string.IsNullOrWhiteSpace(property.Value))
                    {
                        int installScenario;
                        // Example: "7" parses and hits the rejecting cases. "3" parses and falls
                        // to default, so it passes. "7a" fails TryParse and is only logged with
                        // its raw value.
                        if (int.TryParse(property.Value, out installScenario))
                        {
                            switch (installScenario)
                            {
                                // Scenarios 5, 6, 7 and 8 are rejected; every other integer,
                                // including zero and negative values, falls through to default and
                                // passes.
                                case 5:
                                case 6:
                                case 7:
                                case 8:
                                    {
                                        var messageObject = MessageManager.GetMessageObject("DMS90008");
                                        // When the message manager returns no entry, the bare
                                        // message code is used as the text, and
                                        // result.MessageObject is then set to null.
                                        string message = messageObject != null ? messageObject.TextWithReplacedParameters : "DMS90008";
                                        result.MessageObject = messageObject;
                                        // This method does not change ResultCode on this path, so
                                        // any error state the result carries after the call comes
                                        // from ProtcolAndResultError.
                                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.MasterDataTransferManagerModule.CheckValidInstallScenario, Namespace.TraceCategory, result, null, null, message);
                                        // An exception thrown here passes through the first catch
                                        // clause unchanged, so RecordError does not record it a
                                        // second time.
                                        if (throwException)
                                            throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(message));
                                        // Without throwException the check returns normally, and
                                        // the caller must inspect the returned result to notice
                                        // the rejection.
                                        break;
                                    }

                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Recorded as information only: the scenario check is skipped and no
                            // error reaches the result.
                            recorderScope.RecordInformation("Value 'InstallScenario' from 'u_dms_eigenschaften' could not be converted to integer! No Check! Value: {0}",
                                property.Value);
                        }
                    }
                    else
                    {
                        recorderScope.RecordInformation("Property 'InstallScenario' from 'u_dms_eigenschaften' not found! No Check!");
                    }

                    return result;
                }
                catch (DmsAppComponentsBusinessException)
                {
                    // Business exceptions, including the ones this check throws itself, leave
                    // without wrapping and without an error record.
                    throw;
                }
                catch (Exception e)
                {
                    // Any other failure, for example from the property or message services, is
                    // recorded first and then either rethrown as it is or wrapped.
                    DmsRecorder.RecordError(Reasons.Error, OpCodes.MasterDataTransferManagerModule.CheckValidInstallScenario, Namespace.TraceCategory, e);
                    // DmsSystemException normalerweise blanko durchreichen.
                    if (DmsExceptionHelper.IsSystemException(e))
                        throw;

                    // DmsAppComponentsBusinessException normalerweise blanko durchreichen.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(e))
                        throw;

                    // DmsAppComponentsBusinessException wenn eine unbekannte überwachte Exception entstand
                    throw new DmsAppComponentsBusinessException("Error while CheckValidInstallScenario.", e);
                }
            }
        }

        /// <summary>
        /// Führt das Übernehmen der Stammdaten des ausgewählten Mandanten durch.
        /// </summary>
        /// <param name="waitingDialog">Der Dialog der das Fortschrittsbalken symbolisiert.</param>
        /// <param name="dataTransferOptions">Optionen zur Stammdatenübernahme</param>
        /// <param name="dataTransferResult">Ergebnis der Stammdatenübernahme</param>
        public void ExecuteMasterDataTransfer(IWaitDialog waitingDialog,
            DataTransferOptions dataTransferOptions,
            DataTransferResult dataTransferResult)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Action, OpCodes.MasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                // The guards run outside the try block. A null argument therefore throws before
                // the finally clause is reached, and the cache is left untouched.
                Guard.ArgumentNotNull(dataTransferOptions, "dataTransferOptions");
                Guard.ArgumentNotNull(dataTransferResult, "dataTransferResult");

                try
                {
                    #region prüfen ob SZ/MZ übernommen werden darf

                    // Runs every environment check in throwing mode plus the GUID check. Any
                    // failure throws a DmsAppComponentsBusinessException, which the first catch
                    // rethrows, so no sub-manager runs and only the cache cleanup follows.
                    CheckMasterDataTransferAllowed();
                    #endregion prüfen ob SZ/MZ übernommen werden darf


                    #region SZ/MZ
                    // Structures come first. Every step receives the same dataTransferOptions
                    // object, and each step's result is stored on dataTransferResult before the
                    // continue check is made.
                    dataTransferResult.CompanyAndStructuresResult =
                        CompanyAndStructureMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions);

                    // Asked on dataTransferResult right after the step's result was stored.
                    // Returning here still runs the finally block, so the cache is cleared on an
                    // early stop as well.
                    if (!dataTransferResult.CheckContinueWorkAllowed())
                        return;
                    #endregion SZ/MZ

                    #region Mandanten
                    // Clients run only after the structures step was allowed to continue.
                    dataTransferResult.ClientResult = ClientMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions);

                    if (!dataTransferResult.CheckContinueWorkAllowed())
                        return;
                    #endregion Mandanten

                    #region Pfb
                    // Third step; its outcome goes to PfbResult and is checked like the steps
                    // before it.
                    dataTransferResult.PfbResult =
                        InboundOutboundAddressorRecipientsMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions);

                    if (!dataTransferResult.CheckContinueWorkAllowed())
                        return;
                    #endregion Pfb

                    #region Aktenplan
                    // From here on, the sub-managers also receive dataTransferResult itself, so
                    // the filing plan and case file steps get the results stored by the earlier
                    // steps.
                    dataTransferResult.OrderResult =
                        OrderMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions, dataTransferResult);

                    if (!dataTransferResult.CheckContinueWorkAllowed())
                        return;
                    #endregion Aktenplan

                    #region Akte
                    // Last step, so no continue check follows; its result is stored and the method
                    // returns normally.
                    dataTransferResult.CaseFileResult =
                        LawyerMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions, dataTransferResult);
                    #endregion

                }
                catch (DmsAppComponentsBusinessException)
                {
                    // Check failures and business errors from the sub-managers leave without
                    // wrapping and without being recorded here.
                    throw;
                }
                catch (Exception e)
                {
                    // Other exceptions are recorded with this op code before being rethrown or
                    // wrapped. In every case the finally block runs afterwards.
                    DmsRecorder.RecordError(Reasons.Error, OpCodes.MasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, e);
                    // DmsSystemException normalerweise blanko durchreichen.
                    if (DmsExceptionHelper.IsSystemException(e))
                        throw;

                    // DmsAppComponentsBusinessException normalerweise blanko durchreichen.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(e))
                        throw;

                    // DmsAppComponentsBusinessException wenn eine unbekannte überwachte Exception entstand
                    throw new DmsAppComponentsBusinessException("Error while ExecuteMasterDataTransfer.", e);
                }
                finally
                {
                    // Runs on success, early return and exception alike. If the cache manager was
                    // never resolved during this transfer, the property resolves it now only to
                    // clear it.
                    MasterDataTransferCacheManager.ClearCache();
                    // Reset des verknüpften Cacheobjektes um sicherzustellen das das Cacheobject vergessen wird und auch per
                    // Garbage Collect verworfen werden kann.
                    _masterDataTransferCacheManager = null;
                }
            }
        }

        /// <summary>
        /// Prüft ob die Umgebung für die Stammdatenübernahme valide ist.
        /// </summary>
        /// <param name="throwException">true bei einem invaliden 'InstallScenario' oder 'MasterDataSystem' wird eine DmsAppComponentsBusinessException geworfen.</param>
        /// <returns>TransferResult</returns>
        public TransferResult CheckValidEnvironmentForMasterDataTransfer(bool throwException)
        {
            // The three checks run in sequence and each adds a sub-result. With throwException
            // false all three always run and their outcomes are collected. With true, the first
            // failing check throws and the later ones are skipped. Each check brings its own
            // recorder scope and exception handling, so this method adds none.
            var result = new TransferResult();
            result.AddSubResult(CheckValidInstallScenario(throwException));
            result.AddSubResult(CheckValidMasterDataSystem(throwException));
            result.AddSubResult(CheckMasterDataSystemAndInstalledEnvironment(throwException));
            return result;
        }

        /// <summary>
        /// Prüft ob sich in der App.Configuration ein gültiger Wert für MasterDataSystem eingetragen ist.
        /// </summary>
        /// <param name="throwException">true bei einem invaliden 'MasterDataSystem' wird eine DmsAppComponentsBusinessException geworfen.</param>
        /// <returns>TransferResult</returns>
        public TransferResult CheckValidMasterDataSystem(bool throwException)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Action, OpCodes.MasterDataTransferManagerModule.CheckValidMasterDataSystem, null, Namespace.TraceCategory, this))
            {
                try
                {
                    var result = new TransferResult();
                    // Accepts either EoClassic or EoComfort; any other configuration, including
                    // none, fails with DMS90003.
                    if (ConfigurationService.IsMasterDataSystemEoClassic() || ConfigurationService.IsMasterDataSystemEoComfort())
                    {
                        result.ResultCode = ResultCode.KeinFehler;
                    }
                    else
                    {
                        var messageObject = MessageManager.GetMessageObject("DMS90003");
                        // Same code-as-text fallback as in the install scenario check.
                        string message = messageObject != null ? messageObject.TextWithReplacedParameters : "DMS90003";
                        result.MessageObject = messageObject;
                        // Only the success branch sets ResultCode, so on this path the result's
                        // error state depends on ProtcolAndResultError.
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.MasterDataTransferManagerModule.CheckValidMasterDataSystem, Namespace.TraceCategory, result, null, null, message);
                        if (throwException)
                            throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(message));
                    }
                    return result;
                }
                catch (DmsAppComponentsBusinessException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.Error, OpCodes.MasterDataTransferManagerModule.CheckValidMasterDataSystem, Namespace.TraceCategory, e);
                    // DmsSystemException normalerweise blanko durchreichen.
                    if (DmsExceptionHelper.IsSystemException(e))
                        throw;

                    // DmsAppComponentsBusinessException normalerweise blanko durchreichen.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(e))
                        throw;

                    // DmsAppComponentsBusinessException wenn eine unbekannte überwachte Exception entstand
                    throw new DmsAppComponentsBusinessException("Error while CheckValidMasterDataSystem.", e);
                }
            }
        }

        /// <summary>
        /// Prüft ob ein gültiger Wert für MasterDataSystem in App.Configuration eingestellt ist und entsprechend EO installiert ist.
        /// </summary>
        /// <param name="throwException">true bei einem invaliden 'MasterDataSystem' wird eine DmsAppComponentsBusinessException geworfen.</param>
        /// <returns>TransferResult</returns>
        public TransferResult CheckMasterDataSystemAndInstalledEnvironment(bool throwException)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Action, OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment, null, Namespace.TraceCategory, this))
            {
                try
                {
                    var result = new TransferResult();
                    // The configured system picks the branch. EoComfort needs EO installed in a
                    // Comfort or Comfort Pro edition; EoClassic needs EO installed without either
                    // of those. EoComfort is tested first, so it wins if both configuration
                    // predicates answer true. If neither is configured, no branch runs and no
                    // error is added, which leaves that case to CheckValidMasterDataSystem.
                    if (ConfigurationService.IsMasterDataSystemEoComfort())
                    {
                        // Missing EO fails with DMS90009 before the edition is looked at; the
                        // EoClassic branch does the same.
                        if (!EnvironmentService.IsEoInstalled())
                        {
                            var messageObject = MessageManager.GetMessageObject("DMS90009");
                            string message = messageObject != null ? messageObject.TextWithReplacedParameters : "DMS90009";
                            result.MessageObject = messageObject;
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment, Namespace.TraceCategory, result, null, null, message);
                            if (throwException)
                                throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(message));
                        }
                        else
                        {
                            // Example: configuration EoComfort with EO installed but neither
                            // Comfort edition detected, so DMS90007 is raised with the parameter
                            // "classic".
                            if (EnvironmentService.IsEoComfortOrEoComfortProInstalled())
                                result.ResultCode = ResultCode.KeinFehler;
                            else
                            {
                                var messageObject = MessageManager.GetMessageObject("DMS90007");

                                string message;
                                if (messageObject != null)
                                {
                                    // Text der Message temporär anpassen.
                                    messageObject.SetTextParams(new object[] { "classic" });
                                    message = messageObject.TextWithReplacedParameters;
                                }
                                else
                                    message = "DMS90007";

                                // The message object stored on the result still carries the
                                // parameter set above, so anyone reading it later gets the
                                // parameterised text.
                                result.MessageObject = messageObject;
                                ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment, Namespace.TraceCategory, result, null, null, message);
                                if (throwException)
                                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(message));
                            }
                        }
                    }
                    else if (ConfigurationService.IsMasterDataSystemEoClassic())
                    {
                        // Mirrors the EoComfort branch with the edition test inverted.
                        if (!EnvironmentService.IsEoInstalled())
                        {
                            var messageObject = MessageManager.GetMessageObject("DMS90009");
                            string message = messageObject != null ? messageObject.TextWithReplacedParameters : "DMS90009";
                            result.MessageObject = messageObject;
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment, Namespace.TraceCategory, result, null, null, message);
                            if (throwException)
                                throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(message));
                        }
                        else
                        {
                            // Example: configuration EoClassic with a Comfort edition installed
                            // fails with DMS90007 and the parameter "comfort". In both branches
                            // the parameter describes the installed side of the mismatch, not the
                            // configured one.
                            if (!EnvironmentService.IsEoComfortOrEoComfortProInstalled())
                                result.ResultCode = ResultCode.KeinFehler;
                            else
                            {
                                var messageObject = MessageManager.GetMessageObject("DMS90007");

                                var message = string.Empty;
                                if (messageObject != null)
                                {
                                    messageObject.SetTextParams(new object[] { "comfort" });
                                    message = messageObject.TextWithReplacedParameters;
                                }
                                else
                                    message = "DMS90007";

                                result.MessageObject = messageObject;
                                ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment, Namespace.TraceCategory, result, null, null, message);
                                if (throwException)
                                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(message));
                            }
                        }
                    }

                    return result;
                }
                catch (DmsAppComponentsBusinessException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.Error, OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment, Namespace.TraceCategory, e);
                    // DmsSystemException normalerweise blanko durchreichen.
                    if (DmsExceptionHelper.IsSystemException(e))
                        throw;

                    // DmsAppComponentsBusinessException normalerweise blanko durchreichen.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(e))
                        throw;

                    // DmsAppComponentsBusinessException wenn eine unbekannte überwachte Exception entstand
                    throw new DmsAppComponentsBusinessException("Error while CheckValidMasterDataSystem.", e);
                }
            }
        }

        #endregion

        #region Sonstiges

        /// <summary>
        /// Gate for ExecuteMasterDataTransfer. The environment checks run first with throwException
        /// true, so their messages take precedence. Only when they pass is the GUID assignment
        /// consulted, and a pending assignment blocks the transfer with a fixed German text instead
        /// of a message-manager entry.
        /// </summary>
        private void CheckMasterDataTransferAllowed()
        {
            // Computerklasse prüfen
            CheckValidEnvironmentForMasterDataTransfer(true);

            // Guid-Abgleich currentComputer prüfen
            if (GuidAssignManager.CheckNeedsGuidAssignment())
                throw TraceEvent.TraceException(new DmsAppComponentsBusinessException("Der Guid-Id-Abgleich wurde nicht durchgeführt! Die Stammdatenübernahme darf nicht durchgeführt werden!"));
        }

        #endregion
    }
}
