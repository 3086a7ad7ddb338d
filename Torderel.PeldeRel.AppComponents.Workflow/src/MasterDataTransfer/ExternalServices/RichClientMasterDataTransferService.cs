/*
 * Lets the user browse the bookkeeping system for clients, orders or case files, imports every
 * chosen record through the orchestrator work item and, when exactly one record was chosen and
 * imported, loads it back from local persistence and presets it into the filing mask. Each public
 * method opens a recorder scope, switches tracing on, runs a Transfer helper that returns the
 * record and the success flag through an out parameter, then passes the record to a SetXToMask
 * helper. Order browsing is narrowed by the client number currently held in the mask. Services are
 * resolved lazily from the injected work item; non-system exceptions are recorded and shown rather
 * than propagated.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.ExternalServices
{
    /// <summary>
    /// Registered under IRichClientMasterDataTransferService; the mask preset service is fetched
    /// from DmsServiceProvider on every use, not from the work item like the other services.
    /// </summary>
    [Service(typeof(IRichClientMasterDataTransferService))]
    public class RichClientMasterDataTransferService : IRichClientMasterDataTransferService
    {
        /// <summary>
        /// Source of all lazily resolved services below and owner for the exception dialogs;
        /// assigned only by the constructor.
        /// </summary>
        private readonly WorkItem workItem;

        private IConfigurationService _configurationService;

        /// <summary>
        /// Supplies the advocate default client that GetClientNumberFromMask excludes from order
        /// browsing.
        /// </summary>
        private IConfigurationService ConfigurationService
        {
            get { return this._configurationService ?? (this._configurationService = this.workItem.Services.Get<IConfigurationService>(true)); }
        }

        private IMasterDataTransferOrchestratorWorkItem _masterDataTransferOrchestratorWorkItem;

        private IMasterDataTransferOrchestratorWorkItem MasterDataTransferOrchestratorWorkItem
        {
            get { return this._masterDataTransferOrchestratorWorkItem ?? (this._masterDataTransferOrchestratorWorkItem = this.workItem.Services.Get<IMasterDataTransferOrchestratorWorkItem>(true)); }
        }

        private IMasterDataTransferBrowsingService _masterDataTransferBrowsingService;

        /// <summary>
        /// Opens the selection for the user and returns the chosen keys: Guids for clients and case
        /// files, year number strings for orders.
        /// </summary>
        private IMasterDataTransferBrowsingService MasterDataTransferBrowsingService
        {
            get { return this._masterDataTransferBrowsingService ?? (this._masterDataTransferBrowsingService = this.workItem.Services.Get<IMasterDataTransferBrowsingService>(true)); }
        }

        private IClientPersistenceService _clientPersistenceService;

        /// <summary>
        /// The persistence services are used only to read back a single record after a successful
        /// import, so the mask receives the entity read by Guid or year number.
        /// </summary>
        private IClientPersistenceService ClientPersistenceService
        {
            get { return this._clientPersistenceService ?? (this._clientPersistenceService = this.workItem.Services.Get<IClientPersistenceService>(true)); }
        }

        private IOrderPersistenceService _orderPersistenceService;

        private IOrderPersistenceService OrderPersistenceService
        {
            get
            {
                return this._orderPersistenceService
                       ?? (this._orderPersistenceService = this.workItem.Services.Get<IOrderPersistenceService>(true));
            }
        }

        private ICaseFilePersistenceService _caseFilePersistenceService;

        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get { return this._caseFilePersistenceService ?? (this._caseFilePersistenceService = this.workItem.Services.Get<ICaseFilePersistenceService>(true)); }
        }

        private ITraceManager _traceManager;

        /// <summary>
        /// Looked up without the true argument that every other lookup in this class passes.
        /// </summary>
        private ITraceManager TraceManager
        {
            get { return this._traceManager ?? (this._traceManager = this.workItem.Services.Get<ITraceManager>()); }
        }

        public RichClientMasterDataTransferService([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>
        /// Returns the import result, which is also true when the user chose nothing, because
        /// TransferClients starts its flag at true and returns early on a null or empty selection.
        /// TransferClients handles most of its own exceptions, so the catch here mainly sees
        /// failures from SetClientToMask, such as a missing mask preset service.
        /// </summary>
        public bool GetClient(RichClientBrowsingOptions options)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetClient, null, Namespace.TraceCategory, this))
            {
                var returnValue = false;

                try
                {
                    this.TraceManager.ActivateDflTracing();
                    var client = this.TransferClients(out returnValue);
                    // Runs even when client is null; SetClientToMask then only records that. If it
                    // throws, returnValue already holds the import result from the out parameter,
                    // and the final return yields that value.
                    this.SetClientToMask(client);
                    scope.SetScopeReturnValue(returnValue);
                    return returnValue;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetClient, Namespace.TraceCategory, ex);
                    if (ex.IsSystemException()) { throw; }
                    this.ShowExceptionDflMainThread(ex, OpCodes.RichClientMasterDataTransferServiceModule.GetClient);
                }
                finally
                {
                    // Resets tracing on every exit path, including the early return and a rethrow.
                    TraceManager.ResetDflTracing();
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Same flow as GetClient, but the browse is limited to the client number read from the
        /// mask, so a client preset earlier, for example by GetClient, narrows the list of orders
        /// offered.
        /// </summary>
        public bool GetOrder(RichClientBrowsingOptions options)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetOrder, null, Namespace.TraceCategory, this))
            {
                var ret = false;

                try
                {
                    this.TraceManager.ActivateDflTracing();
                    var order = this.TransferOrders(out ret);
                    this.SetOrderToMask(order);
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetOrder, Namespace.TraceCategory, ex);
                    if (ex.IsSystemException()) { throw; }
                    this.ShowExceptionDflMainThread(ex, OpCodes.RichClientMasterDataTransferServiceModule.GetOrder);
                }
                finally
                {
                    TraceManager.ResetDflTracing();
                }

                return ret;
            }
        }

        /// <summary>
        /// Same flow as GetClient for case files, browsed by Guid without reading anything from the
        /// mask.
        /// </summary>
        public bool GetCaseFile(RichClientBrowsingOptions options)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetCaseFile, null, Namespace.TraceCategory, this))
            {
                var ret = false;

                try
                {
                    this.TraceManager.ActivateDflTracing();
                    var caseFile = this.TransferCaseFiles(out ret);
                    this.SetCaseFileToMask(caseFile);
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetCaseFile, Namespace.TraceCategory, ex);
                    if (ex.IsSystemException()) { throw; }
                    this.ShowExceptionDflMainThread(ex, OpCodes.RichClientMasterDataTransferServiceModule.GetCaseFile);
                }
                finally
                {
                    TraceManager.ResetDflTracing();
                }

                return ret;
            }
        }

        #region Hilfsmethoden

        /// <summary>
        /// Starts with retValue true so that a cancelled or empty selection counts as success with
        /// no client; after an import the flag reflects only ImportSucceeded. Example: three Guids
        /// chosen and imported give true and null, leaving the mask untouched; one Guid gives true
        /// and the client read by that Guid. Non-system exceptions are recorded and shown here, and
        /// null is returned with retValue false.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private IClient TransferClients(out bool retValue)
        {
            IClient client = null;
            retValue = true;

            try
            {
                var clientGuids = this.MasterDataTransferBrowsingService.BrowseClient();

                if (clientGuids == null)
                {
                    return null;
                }

                // Copied into a list so the sequence is enumerated only once and Count and
                // indexing are available below.
                var guids = new System.Collections.Generic.List<Guid>(clientGuids);

                if (!guids.Any())
                {
                    return null;
                }

                // All chosen Guids go to the orchestrator in one call, and a single result code
                // decides success for all of them.
                var importResult = this.MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferForClients(guids);
                retValue = importResult.ResultCode == ResultCode.ImportSucceeded;

                // With several Guids, the import still happens but no client is read back or
                // preset.
                if (retValue && guids.Count == 1)
                {
                    var clientId = guids[0];
                    client = this.ClientPersistenceService.GetClientByGuid(clientId);
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetClient, Namespace.TraceCategory, ex);
                if (ex.IsSystemException()) { throw; }
                retValue = false;
                // Shown directly rather than through ShowExceptionDflMainThread, so a failure
                // while showing propagates to the catch block in GetClient.
                Framework.Diagnostics.ExceptionInfo.ShowException(this.workItem, ex);
            }

            return client;
        }

        /// <summary>
        /// A null client, which comes from a cancelled or multiple selection or a failed import, is
        /// only recorded as information. A missing IMaskDataPresetService throws
        /// DmsAppComponentsWorkflowException, which the calling public method records and shows.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private void SetClientToMask(IClient client)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmPresentation, OpCodes.RichClientMasterDataTransferServiceModule.SetClientToMask, null, Namespace.TraceCategory, this))
            {
                if (client == null)
                {
                    scope.RecordInformation("Client is null!");
                    return;
                }

                var mask = DmsServiceProvider.GetService<IMaskDataPresetService>();

                if (mask == null)
                {
                    throw new DmsAppComponentsWorkflowException("IMaskDataPresetService does not exist!");
                }

                mask.SetClientData(client);
            }
        }
        
        /// <summary>
        /// Mirrors TransferClients, but browses by the client number taken from the mask and keys
        /// orders by year number strings. An empty client number, returned when the mask holds no
        /// client, the preset service is missing or the client is the advocate default, is passed
        /// to BrowseOrderForClientNumber unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private IOrder TransferOrders(out bool retValue)
        {
            IOrder order = null;
            retValue = true;

            try
            {
                var clientNumber = this.GetClientNumberFromMask();
                // Sucht alle Aufträge für eine Mandantennummer
                var yearNumbers = this.MasterDataTransferBrowsingService.BrowseOrderForClientNumber(clientNumber);

                if (yearNumbers == null)
                {
                    return null;
                }

                var yearNumbersList = new System.Collections.Generic.List<string>(yearNumbers);

                if (!yearNumbersList.Any())
                {
                    return null;
                }

                // All chosen year numbers are imported in one call, and a single result code
                // decides success for all of them.
                var importResult = this.MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferForOrders(yearNumbersList);
                retValue = importResult.ResultCode == ResultCode.ImportSucceeded;

                // Example: one year number chosen and imported gives the order read by that year
                // number; two give true and a null order.
                if (retValue && yearNumbersList.Count == 1)
                {
                    var yearNumber = yearNumbersList[0];
                    order = this.OrderPersistenceService.GetOrderByYearNumber(yearNumber);
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetOrder, Namespace.TraceCategory, ex);
                if (ex.IsSystemException()) { throw; }
                retValue = false;
                Framework.Diagnostics.ExceptionInfo.ShowException(this.workItem, ex);
            }

            return order;
        }

        /// <summary>
        /// Returns the number of the client held in the mask, or an empty string when the preset
        /// service is missing, the mask holds no client, the client is the configured advocate
        /// default client, or the read fails with a non-system exception. Failures are only
        /// recorded, never shown, so order browsing goes on without a client number.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private string GetClientNumberFromMask()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmPresentation, OpCodes.RichClientMasterDataTransferServiceModule.GetClientFromMask, null, Namespace.TraceCategory, this))
            {
                var result = string.Empty;

                try
                {
                    var mask = DmsServiceProvider.GetService<IMaskDataPresetService>();

                    if (mask == null)
                    {
                        DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetClientFromMask, Namespace.TraceCategory, "IMaskDataPresetService does not exist! - No client can be found!");
                    }
                    else
                    {
                        var client = mask.GetClientData();

                        if (client != null)
                        {
                            result = client.Number;
                            var advocateDefaultClient = this.ConfigurationService.GetAdvocateDefaultClient();

                            // Identifiers are compared ordinally and case-insensitively, so
                            // identifiers that differ only in letter case still count as the
                            // default client and its number is dropped.
                            if (advocateDefaultClient != null
                                && string.Compare(advocateDefaultClient.Identifier, client.Identifier, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                result = string.Empty;
                                scope.RecordInformation("Advocate default client Id: {0} not used", client.Identifier);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Records the exception plus a note that no client was found. result keeps
                    // whatever was set before the throw, so a failure in the advocate default
                    // lookup still returns the client number.
                    DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetClientFromMask, Namespace.TraceCategory, ex);
                    DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetClientFromMask, Namespace.TraceCategory, "No client found in Mask!");
                    if (ex.IsSystemException()) { throw; }
                }

                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// Same rules as SetClientToMask, applied to orders.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private void SetOrderToMask(IOrder order)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmPresentation, OpCodes.RichClientMasterDataTransferServiceModule.SetOrderToMask, null, Namespace.TraceCategory, this))
            {
                if (order == null)
                {
                    scope.RecordInformation("Order is null!");
                    return;
                }

                var mask = DmsServiceProvider.GetService<IMaskDataPresetService>();

                if (mask == null)
                {
                    throw new DmsAppComponentsWorkflowException("IMaskDataPresetService does not exist!");
                }

                mask.SetOrderData(order);
            }
        }

        /// <summary>
        /// Same rules as SetClientToMask, applied to case files.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private void SetCaseFileToMask(ICaseFile caseFile)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmPresentation, OpCodes.RichClientMasterDataTransferServiceModule.SetCaseFileToMask, null, Namespace.TraceCategory, this))
            {
                if (caseFile == null)
                {
                    scope.RecordInformation("CaseFile is null!");
                    return;
                }

                var mask = DmsServiceProvider.GetService<IMaskDataPresetService>();

                if (mask == null)
                {
                    throw new DmsAppComponentsWorkflowException("IMaskDataPresetService does not exist!");
                }

                mask.SetCaseFileData(caseFile);
            }
        }
        
        /// <summary>
        /// Mirrors TransferClients for case files, which are chosen without any mask input and read
        /// back by Guid only when exactly one was imported successfully.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private ICaseFile TransferCaseFiles(out bool retValue)
        {
            ICaseFile caseFile = null;
            retValue = true;

            try
            {
                var caseFileGuids = this.MasterDataTransferBrowsingService.BrowseCaseFile();

                if (caseFileGuids == null)
                {
                    return null;
                }

                var guids = new System.Collections.Generic.List<Guid>(caseFileGuids);

                if (!guids.Any())
                {
                    return null;
                }

                var importResult = this.MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferForCaseFiles(guids);
                retValue = importResult.ResultCode == ResultCode.ImportSucceeded;

                if (retValue && guids.Count == 1)
                {
                    var caseFileId = guids[0];
                    caseFile = this.CaseFilePersistenceService.GetCaseFileByGuid(caseFileId);
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.RichClientMasterDataTransferServiceModule.GetCaseFile, Namespace.TraceCategory, ex);
                if (ex.IsSystemException()) { throw; }
                retValue = false;
                Framework.Diagnostics.ExceptionInfo.ShowException(this.workItem, ex);
            }

            return caseFile;
        }

        #endregion Hilfsmethoden
        #region Hilfsmethoden

        /// <summary>
        /// Called from the public methods' catch blocks. Showing the exception may itself fail, so
        /// that failure is recorded under the caller's op code and, unless it is a system
        /// exception, swallowed so the caller still reaches its final return.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private void ShowExceptionDflMainThread(Exception exception, Framework.Diagnostics.RealTimeTracing.OPCode opCode)
        {
            try
            {
                Framework.Diagnostics.ExceptionInfo.ShowException(this.workItem, exception);
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(Reasons.MmMasterDataManagement, opCode, Namespace.TraceCategory, ex);
                if (ex.IsSystemException()) { throw; }
            }
        }

        #endregion Hilfsmethoden
    }
}
