/*
 * Returns a client, an order with its client, or a case file with its client and order, but only
 * after a single-record master data transfer has brought that record up to date. Each public
 * method first asks the orchestrator work item to run the transfer. It then reads the stored
 * record back through the matching persistence service and fills in the related objects. The
 * orchestrator, the persistence services and the trace manager are resolved lazily from the work
 * item given to the constructor and cached in fields. All three methods share one error scheme:
 * the failure is recorded, system exceptions pass through unchanged, other errors may be shown to
 * the user, and no method ever returns null.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.ExternalServices
{
    /// <summary>
    /// Masterdatatransferservice für DocTray.
    /// </summary>
    [Service(typeof(IDocTrayMasterDataTransferService))]
    public class DocTrayMasterDataTransferService : IDocTrayMasterDataTransferService
    {
        // Fields
        private readonly WorkItem workItem;

        /// <summary>
        /// Das Orchestrator Workitem.
        /// </summary>
        private IMasterDataTransferOrchestratorWorkItem masterDataTransferOrchestratorWorkItem;

        /// <summary>
        /// Liest die MasterdataTransfer-Service.
        /// </summary>
        private IClientPersistenceService clientPersistenceService;

        /// <summary>
        /// Liest die MasterdataTransfer-Service.
        /// </summary>
        private IOrderPersistenceService orderPersistenceService;

        /// <summary>
        /// Liest die MasterdataTransfer-Service.
        /// </summary>
        private ICaseFilePersistenceService caseFilePersistenceService;

        /// <summary>
        /// Der TraceManager.
        /// </summary>
        private ITraceManager traceManager;

        /// <summary>
        /// Ruft das Orchestrator Workitem ab.
        /// </summary>
        /// <value>
        /// Das Orchestrator Workitem.
        /// </value>
        private IMasterDataTransferOrchestratorWorkItem MasterDataTransferOrchestratorWorkItem
        {
            get
            {
                // Resolved on first use and cached; because of the ??, the lookup is repeated on a
                // later call only while the field still holds null.
                return this.masterDataTransferOrchestratorWorkItem
                       ?? (this.masterDataTransferOrchestratorWorkItem =
                           this.workItem.Services.Get<IMasterDataTransferOrchestratorWorkItem>(true));
            }
        }

        /// <summary>
        /// Liest die MasterdataTransfer-Client-Service aus.
        /// </summary>
        /// <value>
        /// Die MasterdataTransfer-Client-Service.
        /// </value>
        private IClientPersistenceService ClientPersistenceService
        {
            get
            {
                // Uses the same lazy caching as the orchestrator property; GetClient,
                // GetClientAndOrder and GetCaseFile all read clients through this service after a
                // transfer.
                return this.clientPersistenceService ??
                       (this.clientPersistenceService = this.workItem.Services.Get<IClientPersistenceService>(true));
            }
        }

        /// <summary>
        /// Liest die MasterdataTransfer-Order-Service aus.
        /// </summary>
        /// <value>
        /// Die MasterdataTransfer-Order-Service.
        /// </value>
        private IOrderPersistenceService OrderPersistenceService
        {
            get
            {
                // GetClientAndOrder and GetCaseFile use this service to read an order by its year
                // number after the transfer.
                return this.orderPersistenceService ??
                       (this.orderPersistenceService = this.workItem.Services.Get<IOrderPersistenceService>(true));
            }
        }

        /// <summary>
        /// Liest die MasterdataTransfer-CaseFile-Service aus.
        /// </summary>
        /// <value>
        /// Die MasterdataTransfer-CaseFile-Service.
        /// </value>
        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get
            {
                // Only GetCaseFile uses this service, to read the transferred case file back by
                // its guid.
                return this.caseFilePersistenceService ??
                       (this.caseFilePersistenceService = this.workItem.Services.Get<ICaseFilePersistenceService>(true));
            }
        }

        /// <summary>
        /// Ruft den TraceManager ab.
        /// </summary>
        private ITraceManager TraceManager
        {
            get
            {
                // Unlike the other properties, this lookup calls Get without the extra argument;
                // the result is cached in the same way.
                return this.traceManager ?? (this.traceManager = this.workItem.Services.Get<ITraceManager>());
            }
        }
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DocTrayMasterDataTransferService"/> class.
        /// </summary>        
        /// <param name="workItem">The work item.</param>
        public DocTrayMasterDataTransferService([ServiceDependency] WorkItem workItem)
        {
            // Only the work item is stored here and no service is resolved during construction, so
            // the services must be registered in the work item before the first public call, not
            // before this constructor runs.
            this.workItem = workItem;
        }
        #endregion

        /// <summary>
        /// Returns the client data with the specified clientGuid.
        /// </summary>
        /// <param name="clientGuid">The client guid.</param>
        /// <returns>
        /// The client data loaded by the specified guid.
        /// </returns>
        public IClient GetClient(Guid clientGuid)
        {
            using (var scope = DmsRecorder.RecordScope(
                Reasons.Specification,
                OpCodes.DocTrayMasterDataTransferServiceModule.GetClient,
                null,
                Namespace.TraceCategory,
                this))
            {
                // Set to false only when the orchestrator reports a failed transfer, so that
                // failure is rethrown without being shown through ExceptionInfo; a client that is
                // missing after a successful transfer is still shown.
                var showException = true;

                try
                {
                    // Tracing is switched on for the length of the call and switched off again in
                    // the finally block, both on success and on every exception path.
                    this.TraceManager.ActivateDflTracing();
                    IClient client;

                    #region Abgleich der Daten in der Tabelle Mandanten_UNIFY von Unify und der Tabelle client von Saperion

                    // The transfer runs before the read below, so the persistence service returns
                    // the state just brought over; any result code other than Successfull skips
                    // the read entirely.
                    if (this.MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferSingleClientOnly(
                        clientGuid, false).ResultCode == ResultCode.Successfull)
                    {
                        client = this.ClientPersistenceService.GetClientByGuid(clientGuid);
                        // A successful transfer does not guarantee a stored client, so a null read
                        // becomes a workflow exception instead of being returned.
                        if (client == null)
                        {
                            scope.RecordInformation("Client does not exist in PELDEREL! ClientGuid: {0}", clientGuid);
                            throw new DmsAppComponentsWorkflowException("Client does not exist in PELDEREL! ClientGuid: " + clientGuid);
                        }
                    }
                    else
                    {
                        showException = false;
                        throw new DmsAppComponentsWorkflowException(
                            string.Format("Masterdatatranfer for client does not succeed! ClientGuid: {0}", clientGuid));
                    }

                    #endregion

                    scope.SetScopeReturnValue(client);
                    return client;
                }
                catch (Exception ex)
                {
                    // The order of steps in this catch block matters. The error is always
                    // recorded, and system exceptions are rethrown at once without showing
                    // anything. Otherwise the error is shown if allowed, workflow exceptions are
                    // rethrown unchanged, and any other exception is wrapped with the client guid
                    // and kept as the inner cause. For example, a client that is missing after the
                    // transfer is recorded, shown and rethrown as it is.
                    DmsRecorder.RecordError(Reasons.Specification, OpCodes.DocTrayMasterDataTransferServiceModule.GetClient, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {                        
                        throw;
                    }

                    if (showException)
                    {
                        ExceptionInfo.ShowException(this.workItem, ex);
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException(
                        string.Format(
                                "Error during client and order transfer! ClientGuid: {0}",
                                clientGuid),
                        ex);
                }
                finally
                {
                    // Runs after the return value is set or after the exception leaves the catch
                    // block, and matches the activation at the start.
                    this.TraceManager.ResetDflTracing();
                }
            }
        }

        /// <summary>
        /// Returns the client and the order data for specified client guid and order year number.
        /// </summary>
        /// <param name="clientGuid">The client guid.</param>
        /// <param name="yearNumber">The order year number.</param>
        /// <returns>
        /// The order data with its client. Without a year number an empty order holding the client is returned.
        /// </returns>
        public IOrder GetClientAndOrder(Guid clientGuid, string yearNumber)
        {
            using (var scope = DmsRecorder.RecordScope(
                Reasons.Specification,
                OpCodes.DocTrayMasterDataTransferServiceModule.GetClientAndOrder,
                null,
                Namespace.TraceCategory,
                this))
            {
                // Plays the same role as in GetClient: only the failed-transfer path keeps the
                // error from being shown.
                var showException = true;

                try
                {
                    this.TraceManager.ActivateDflTracing();

                    // Turning null into an empty string means the orchestrator, the emptiness
                    // check below and the error messages all treat a missing year number and an
                    // empty one alike.
                    if (yearNumber == null)
                    {
                        yearNumber = string.Empty;
                    }

                    IOrder order;

                    #region Abgleich der Daten von DDMA und Saperion

                    // Client and order are transferred in one orchestrator call, and the client is
                    // then read back by its guid.
                    if (this.MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferSingleClientAndOrder(
                        clientGuid, yearNumber, false).ResultCode == ResultCode.Successfull)
                    {
                        // nachlesen des Mandanten
                        var client = this.ClientPersistenceService.GetClientByGuid(clientGuid);

                        if (client == null)
                        {
                            var message = string.Format("Client does not exist in PELDEREL! ClientGuid: {0}", clientGuid);
                            scope.RecordInformation(message);
                            throw new DmsAppComponentsWorkflowException(message);
                        }

                        // With a year number, the stored order is read and must exist:
                        // "2012/00001" loads that order. An empty year number instead creates a
                        // new order DTO that carries no order data.
                        if (!string.IsNullOrEmpty(yearNumber))
                        {
                            // nachlesen des Auftrags
                            order = this.OrderPersistenceService.GetOrderByYearNumber(yearNumber);

                            if (order == null)
                            {
                                var message = string.Format("Order does not exist in PELDEREL! YearNumber: {0}", yearNumber);
                                scope.RecordInformation(message);
                                throw new DmsAppComponentsWorkflowException(message);
                            }
                        }
                        else
                        {
                            order = DmsServiceProvider.GetDto<IOrder>();
                        }

                        // Both paths reach this line with a non-null order, which then carries the
                        // client read above, so callers always get the client through
                        // order.Client.
                        order.Client = client;
                    }
                    else
                    {
                        showException = false;
                        throw new DmsAppComponentsWorkflowException(
                            string.Format("Masterdatatranfer for client and order does not succeed! ClientGuid: {0} YearNumber: {1}", clientGuid, yearNumber));
                    }

                    #endregion

                    scope.SetScopeReturnValue(order);
                    return order;
                }
                catch (Exception ex)
                {
                    // Follows the same catch order as GetClient; the wrapping message names both
                    // the client guid and the year number after null has been turned into an empty
                    // string.
                    DmsRecorder.RecordError(Reasons.Specification, OpCodes.DocTrayMasterDataTransferServiceModule.GetClientAndOrder, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {                        
                        throw;
                    }

                    if (showException)
                    {
                        ExceptionInfo.ShowException(this.workItem, ex);
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException(
                        string.Format(
                                "Error during client and order transfer! ClientGuid: {0} YearNumber: {1}",
                                clientGuid,
                                yearNumber),
                        ex);
                }
                finally
                {
                    this.TraceManager.ResetDflTracing();
                }
            }
        }

        /// <summary>
        /// Returns the casefile data for specified casefile guid.
        /// </summary>
        /// <param name="guid">The caseFile guid.</param>
        /// <returns>
        /// The caseFile data with its client and order.
        /// </returns>
        public ICaseFile GetCaseFile(Guid guid)
        {
            using (var scope = DmsRecorder.RecordScope(
                Reasons.Specification,
                OpCodes.DocTrayMasterDataTransferServiceModule.GetCaseFile,
                null,
                Namespace.TraceCategory,
                this))
            {
                // Keeps the error from being shown only on the failed-transfer path; see the catch
                // block for how this method differs from the other two.
                var showException = true;

                try
                {
                    this.TraceManager.ActivateDflTracing();
                    ICaseFile caseFile;

                    #region Abgleich der Daten von DDMA und Saperion

                    // Transfers the single case file by guid and then reads it back; a result code
                    // other than Successfull skips every read below.
                    if (this.MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferSingleCaseFile(guid, false).ResultCode == ResultCode.Successfull)
                    {
                        // nachlesen der Akte
                        caseFile = this.CaseFilePersistenceService.GetCaseFileByGuid(guid);

                        // A case file that is missing after a successful transfer aborts the call
                        // before any client or order is read.
                        if (caseFile == null)
                        {
                            scope.RecordInformation("CaseFile does not exist in PELDEREL! CaseFileGuid: {0}", guid);
                            throw new DmsAppComponentsWorkflowException("CaseFile does not exist in PELDEREL! CaseFileGuid: " + guid);
                        }

                        // nachlesen des Mandanten
                        var clientId = caseFile.Client.Identifier;
                        // The case file's client is replaced by the full client record read by
                        // identifier; when the identifier is null or empty, the client object
                        // already on the case file is kept.
                        if (!string.IsNullOrEmpty(clientId))
                        {
                            var client = this.ClientPersistenceService.GetClientById(clientId);

                            // Here the client is looked up by identifier rather than by guid as in
                            // the other methods; a missing record aborts the whole call.
                            if (client == null)
                            {
                                var message = string.Format("Client does not exist in PELDEREL! ClientIdentifier: {0}", clientId);
                                scope.RecordInformation(message);
                                throw new DmsAppComponentsWorkflowException(message);
                            }

                            caseFile.Client = client;
                        }

                        // nachlesen des Auftrags
                        var yearNumber = caseFile.Order.YearNumber;
                        // The order is handled the same way: a non-empty year number replaces
                        // caseFile.Order with the stored order, and an empty one keeps the order
                        // the case file already holds.
                        if (!string.IsNullOrEmpty(yearNumber))
                        {
                            var order = this.OrderPersistenceService.GetOrderByYearNumber(yearNumber);

                            if (order == null)
                            {
                                var message = string.Format("Order does not exist in PELDEREL! YearNumber: {0}", yearNumber);
                                scope.RecordInformation(message);
                                throw new DmsAppComponentsWorkflowException(message);
                            }

                            caseFile.Order = order;
                        }
                    }
                    else
                    {
                        showException = false;
                        throw new DmsAppComponentsWorkflowException("Masterdatatranfer for casefile does not succeed! CaseFileGuid: " + guid);
                    }

                    #endregion

                    scope.SetScopeReturnValue(caseFile);
                    return caseFile;
                }
                catch (Exception ex)
                {
                    // Unlike GetClient and GetClientAndOrder, this method rethrows workflow
                    // exceptions before the show step, so a missing case file, client or order is
                    // never shown here. Only exceptions that are neither system nor workflow
                    // exceptions reach ExceptionInfo, and they are then wrapped with the case file
                    // guid.
                    DmsRecorder.RecordError(Reasons.Specification, OpCodes.DocTrayMasterDataTransferServiceModule.GetCaseFile, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {                        
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    if (showException)
                    {
                        ExceptionInfo.ShowException(this.workItem, ex);
                    }

                    throw new DmsAppComponentsWorkflowException("Error during case file transfer! CaseFileGuid: " + guid, ex);
                }
                finally
                {
                    // Matches the tracing activation at the start of the call, on every exit path.
                    this.TraceManager.ResetDflTracing();
                }
            }
        }
    }
}
