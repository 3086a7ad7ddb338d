/*
 * Reads clients from the source master data provider and writes them into the DMS database. The
 * entry point checks the options and then takes one of two paths. The single-client path reads one
 * client by guid or number. The multi-client path reads a filtered list together with the matching
 * client groups. Each client gets its group name and its cached company, branch and subject group,
 * then is written either in packages serialized to XML or one by one after a comparison with the
 * stored row. Group names met on the way go into a shared list that is inserted afterwards. A
 * TransferResult is passed through every step to collect counts, warnings, errors and the cancel
 * state, and services are resolved lazily from the work item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.DataProvider;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Xml;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Context;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Between calls the class keeps only cached service references. Every list, counter and
    /// comparer a transfer uses is created inside the call, so one instance can run several
    /// transfers one after another.
    /// </summary>
    [Service(typeof (IClientMasterDataTransferManager))]
    public sealed class ClientMasterDataTransferManager : IClientMasterDataTransferManager
    {
        /// <summary>
        /// The work item whose service collection supplies every dependency; it is set once in the
        /// constructor and read by all the lazy service properties below.
        /// </summary>
        private readonly WorkItem workItem;

        /// <summary>
        /// ResourceDataManager
        /// </summary>
        private IResourceDataManager _resourceDataManager = null;

        /// <summary>
        /// ClientDataProvider
        /// </summary>
        private IClientDataProvider _clientDataProvider = null;

        /// <summary>
        /// CaseFilePersistenceService
        /// </summary>
        private ICaseFilePersistenceService _caseFilePersistenceService = null;

        /// <summary>
        /// ClientPersistenceService
        /// </summary>
        private IClientPersistenceService _clientPersistenceService;

        /// <summary>
        /// ClientGroupPersistenceService
        /// </summary>
        private IClientGroupPersistenceService _clientGroupPersistenceService;

        /// <summary>
        /// EmployeePersistenceService 
        /// </summary>
        private IEmployeePersistenceService _employeePersistenceService;

        /// <summary>
        /// OrderPersistenceService
        /// </summary>
        private IOrderPersistenceService _orderPersistenceService;

        /// <summary>
        /// PropertyPersistenceService 
        /// </summary>
        private IPropertyPersistenceService _propertyPersistenceService;

        /// <summary>
        /// ConfigurationService 
        /// </summary>
        private IConfigurationService _configurationService;

        /// <summary>
        /// Backing fields for the protocol, cache and environment services, filled on first access
        /// through their properties in the same way as the fields above.
        /// </summary>
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        private IMasterDataTransferCacheManager _masterDataTransferCacheManager;

        private IMasterDataTransferEnvironmentService _masterDataTransferEnvironmentService;

        /// <summary>
        /// Does master data transfers for the clients in DMS
        /// </summary>
        /// <param name="workItem"></param>
        public ClientMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            // Only the work item is stored here and no service is fetched yet, so building the
            // manager does not need any of the persistence or provider services to be available at
            // that moment.
            this.workItem = workItem;
        }

        /// <summary>
        /// Each of these properties fetches its service from the work item on first read and keeps
        /// it in the backing field. Later reads reuse the same instance, and a fetch is repeated
        /// only while the field is still null.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
        }

        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get { return _caseFilePersistenceService ?? (_caseFilePersistenceService = workItem.Services.Get<ICaseFilePersistenceService>(true)); }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get { return _clientPersistenceService ?? (_clientPersistenceService = workItem.Services.Get<IClientPersistenceService>(true)); }
        }

        private IClientGroupPersistenceService ClientGroupPersistenceService
        {
            get { return _clientGroupPersistenceService ?? (_clientGroupPersistenceService = workItem.Services.Get<IClientGroupPersistenceService>(true)); }
        }

        private IEmployeePersistenceService EmployeePersistenceService
        {
            get { return _employeePersistenceService ?? (_employeePersistenceService = workItem.Services.Get<IEmployeePersistenceService>(true)); }
        }

        private IOrderPersistenceService OrderPersistenceService
        {
            get { return _orderPersistenceService ?? (_orderPersistenceService = workItem.Services.Get<IOrderPersistenceService>(true)); }
        }

        private IPropertyPersistenceService PropertyPersistenceService
        {
            get { return _propertyPersistenceService ?? (_propertyPersistenceService = workItem.Services.Get<IPropertyPersistenceService>(true)); }
        }

        private IClientDataProvider ClientDataProvider
        {
            get { return _clientDataProvider ?? (_clientDataProvider = workItem.Services.Get<IClientDataProvider>(true)); }
        }

        private IConfigurationService ConfigurationService
        {
            get { return _configurationService ?? (_configurationService = workItem.Services.Get<IConfigurationService>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get
            {
                return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true));
            }
        }

        private IMasterDataTransferCacheManager MasterDataTransferCacheManager
        {
            get { return _masterDataTransferCacheManager ?? (_masterDataTransferCacheManager = workItem.Services.Get<IMasterDataTransferCacheManager>(true)); }
        }

        private IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService
        {
            get { return _masterDataTransferEnvironmentService ?? (_masterDataTransferEnvironmentService = workItem.Services.Get<IMasterDataTransferEnvironmentService>(true)); }
        }

        /// <summary>
        /// Organizes the transfer of all or selected clients from SDD to DMS DB
        /// </summary>
        /// <param name="waitingDialog">the waitingdialog</param>
        /// <param name="dataTransferOptions">The transfer options for the master data transfer</param>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions)
        {
            // Everything runs inside a performance recording scope, which is disposed when the
            // method returns or throws.
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.ExecuteMasterDataTransfer))
            {
                // The guard sits outside the try block, so whatever it raises for a null options
                // object reaches the caller without being protocolled.
                Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");

                var transferResult = new TransferResult();
                
                try
                {
                    // If client transfer is not selected, the fresh result is returned untouched:
                    // no protocol header is written and nothing is read.
                    if (dataTransferOptions.Clients == false)
                        return transferResult;

                    // This guard is inside the try, so if it fails, the failure is handled by the
                    // catch blocks below like any other error.
                    Guard.ArgumentNotNull(dataTransferOptions.FilterOrders, "DataTransferOptions.FilterOrders");
                    if (dataTransferOptions.FilterClients.SpecificClient)
                    {
                        // A single-client request with neither a guid nor a number has nothing to
                        // look up, so it ends with the empty result instead of protocolling a
                        // missing client.
                        if (dataTransferOptions.FilterClients.SearchClientGuid == Guid.Empty
                            && string.IsNullOrEmpty(dataTransferOptions.FilterClients.SearchClientNumber))
                            return transferResult;

                        // When a guid or number is present, one client is read and written by the
                        // single path; every other filter kind goes to the list path below.
                        return TransferSingleClient(waitingDialog, dataTransferOptions, transferResult); 
                    }

                    return TransferMultipleClients(waitingDialog, dataTransferOptions, transferResult);
                }
                catch (DmsAppComponentsBusinessException dmsBusinessException)
                {
                    // Business errors are written to the protocol and the result, then swallowed,
                    // so the result is returned at the end of the method.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, dmsBusinessException, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_Result_Error");
                }
                catch (Exception ex)
                {
                    // Any other exception is protocolled the same way. Only those the helper
                    // classes as system exceptions are rethrown; the rest end in the returned
                    // result.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_Result_Error");
                    
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;
                }

                // This is reached only after a caught exception that was not rethrown, since every
                // path inside the try returns directly.
                return transferResult;
            }
        }

        /// <summary>
        /// Checks if the clients will be transferred as serialized xml to the database
		/// <para/>
        /// SysTorderel - Database = 0 - Client will be transferred with SQL statements
        /// <para/>
        /// SysTorderel - Database = 1 - Client will be transferred as serialized xml to the database
        /// </summary>
        /// <returns> Returns true, if the clients will be transferred as serialized xml to the database, otherwise false</returns>
        private bool TransferClientAsXml()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.TransferClientAsXml))
            {
                try
                {
                    // The stored switch is read with 1 as the default, so XML packages are used
                    // unless the property holds another value. For example, a stored 0 or 2 both
                    // give false and select the row-by-row path.
                    int transferProperty = PropertyPersistenceService.GetProperty("TransClientXml", MasterDataTransferConsts.TransferClientXmlDefault);
                    return transferProperty == 1;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.TransferClientAsXml, Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                        throw;

                    // A non-system failure while reading the property becomes a business
                    // exception. TransferMultipleClients does not catch it, so it ends in the
                    // business-exception catch of ExecuteMasterDataTransfer.
                    throw new DmsAppComponentsBusinessException("Value 'TransClientXml' could not be read from table 'u_dms_eigenschaften'!", e);
                }
            }
        }

        /// <summary>
        /// Gets Maximum count of clients in the xml to transfer at one time
        /// </summary>
        /// <returns>count of clients</returns>
        private int PackageSizeXml()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.PackageSizeXml))
            {
                try
                {
                    // The package size defaults to 10000 clients. The value is used unchanged both
                    // as list capacity and as the threshold at which a package is saved.
                    return PropertyPersistenceService.GetProperty("ClientPackSizeXml", MasterDataTransferConsts.DefaultClientPackSizeXml);
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                        throw;

                    // As with the XML switch, a read failure surfaces as a business exception for
                    // the caller's catch.
                    throw new DmsAppComponentsBusinessException("Value 'ClientPackSizeXml' could not be read from table 'u_dms_eigenschaften'!", e);
                }
            }
        }

        /// <summary>
        /// Generates an Xml with clients
        /// </summary>
        /// <param name="clientList">list of clients</param>
        /// <returns>xml as string</returns>
        public string ClientListToXml(IEnumerable<IClient> clientList)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.ClientListToXml))
            {
                string clientXml;
                var clientXmlList = new List<ClientXml>();
                // A null list is treated as empty, which serializes to a root element with no
                // client entries instead of failing.
                if (clientList == null)
                    clientList = new List<IClient>(0);

                foreach (var client in clientList)
                {
                    // Each client is wrapped in a ClientXml object, the type the serializer
                    // actually writes; the input order of the clients is kept.
                    var clientXmlObj = new ClientXml(client);
                    clientXmlList.Add(clientXmlObj);
                }

                try
                {
                    // Serializing into a StringWriter keeps the whole package in memory as one
                    // string, which is the form SaveClients receives.
                    using (var textWriter = new StringWriter(CultureInfo.InvariantCulture))
                    {
                        var settings = new XmlWriterSettings();
                        // With no XML declaration, the string starts directly with the root
                        // element.
                        settings.OmitXmlDeclaration = true;
                        // With character checking off, the writer does not reject characters
                        // outside the XML character range that may occur in client data.
                        settings.CheckCharacters = false;

                        var ns = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace stops the serializer
                        // from adding its default xsi and xsd namespace declarations to the root
                        // element.
                        ns.Add("", "");

                        // The serializer is built for List<ClientXml>, so the list becomes the
                        // root element with one child element per client.
                        var ser = new XmlSerializer(typeof (List<ClientXml>));
                        XmlWriter writer = XmlWriter.Create(textWriter, settings);
                        ser.Serialize(writer, clientXmlList, ns);
                        clientXml = textWriter.ToString();
                    }
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.Validation, OpCodes.ClientMasterDataTransferManagerModule.ClientListToXml, Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                        throw;

                    // A serialization error other than a system exception becomes a business
                    // exception. In SaveClientPackageAsXml this leaves the XML variable still
                    // empty when it is passed to the dump helper.
                    throw new DmsAppComponentsBusinessException("Error while generate xml for clients.", e);
                }

                return clientXml;
            }
        }

        /// <summary>
        /// Organizes the transfer of multiple clients from SDD to DMS
        /// </summary>
        /// <param name="waitingDialog">the status form of wait screen, can be null</param>
        /// <param name="dataTransferOptions">The transfer options for the master data transfer</param>
        /// <param name="transferResult">Count of successful and not successful transfers</param>
        private TransferResult TransferMultipleClients(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients))
            {
                var clientList = GetClientList(waitingDialog, dataTransferOptions, transferResult);
                // Null means no list was read: a case-file filter, an unknown filter, an empty
                // guid list, or a read error already protocolled by GetClientList. In all these
                // cases the result goes back as it is.
                if (clientList == null)
                    return transferResult;

                // Cancelling is checked once after the read. CheckContinueWorkAllowed then stops
                // the run when the result reports that work may not continue.
                CheckWaitingCanceled(waitingDialog, transferResult);

                if (!transferResult.CheckContinueWorkAllowed())
                    return transferResult;

                // The sequence is materialized once, so the count and the write loop use the same
                // clients without enumerating the provider's result twice.
                var flatClientList = clientList as IClient[] ?? clientList.ToArray();
                int countReadClients = flatClientList.Count();
                // An empty read is protocolled as zero of zero transferred and ends here, before
                // client groups are read or redundant relations refreshed.
                if (countReadClients == 0)
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, 0, 0, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleClient");
                    return transferResult;
                }

                // Groups are read as one list for the whole filter. The call never returns null,
                // because both its early exit and its final line fall back to an empty list.
                var flatClientGroupList = GetClientGroupForClientList(waitingDialog, dataTransferOptions, transferResult);
                CheckWaitingCanceled(waitingDialog, transferResult);

                if (!transferResult.CheckContinueWorkAllowed())
                    return transferResult;

                // load the clientGroups
                // because ClientGroups no longer delivered for deleting in SysTorderel
                bool clientAsXml = TransferClientAsXml();
                // Group names used by the transferred clients, without duplicates; the list is
                // filled while clients are prepared and written to the group table after the loop.
                var clientGroups = new List<string>();
                // offset counts clients handed to the loop, including ones that later fail, and
                // drives the progress text; countSuccessful counts only clients whose save went
                // through.
                int offset = 0;
                int countSuccessful = 0;
                // Materialized because SetClientGroupToClient walks this list once per client.
                var flatClientGroupForClientList = flatClientGroupList as IClientGroupForClient[] ?? flatClientGroupList.ToArray();

                // The progress template is formatted with offset and total; for client 250 of
                // 1200, the arguments are 250 and 1200.
                var waitingSubTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

                // XML path: clients are collected into packages, and each package is sent as one
                // serialized string without a comparison against stored rows in this method. The
                // row path further down compares each client and updates only changed ones.
                if (clientAsXml)
                {
                    try
                    {
                        int packageSizeXml = PackageSizeXml();
                        int countPackageSizeXml = 0;

                        var waitingSubTextWriteFinallyAsXml = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_AsXml_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        // Example with the default size 10000 and 25000 clients: packages of 10000
                        // are saved when the 10000th and 20000th clients are added, and the
                        // remaining 5000 after the loop, so countSuccessful is 25000 if all saves
                        // succeed. A size of 0 or 1 saves each client alone.
                        var clientXmlList = new List<IClient>(packageSizeXml);
                        foreach (var client in flatClientList)
                        {
                            try
                            {
                                // On cancel the loop stops, but clients already collected in the
                                // open package are still saved by the rest-save after the loop.
                                if (CheckWaitingCanceled(waitingDialog, transferResult))
                                    break;

                                offset++;
                                SetWaitingSubText(waitingDialog, string.Format(waitingSubTextWrite, offset, countReadClients));
                                // Group and referenced data are set before the client joins the
                                // package, because the XML is built from the client objects as
                                // they are when the package is saved.
                                SetClientGroupToClient(client, clientGroups, flatClientGroupForClientList);
                                GetActualReferencedData(client, dataTransferOptions.RefreshReferencedDataFromDataProvider);
                                clientXmlList.Add(client);
                                countPackageSizeXml++;
                                if (countPackageSizeXml >= packageSizeXml)
                                {
                                    // Save, if packageSize reached
                                    countSuccessful = SaveClientPackageAsXml(waitingDialog, waitingSubTextWriteFinallyAsXml, clientXmlList, countSuccessful, transferResult);
                                    // A new list replaces the sent one even when its save failed,
                                    // so a failed package is not carried over into the next one.
                                    clientXmlList = new List<IClient>(packageSizeXml);
                                    countPackageSizeXml = 0;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A DMS exception for one client becomes a warning naming that
                                // client, and the loop moves on; if it happened before the add,
                                // the client is left out of the package. Other exceptions leave
                                // the loop, and the finally block still runs.
                                if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                                {
                                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, ex, client.GetBez(ResourceDataManager));
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }

                        // Saves the last, partly filled package, including clients collected
                        // before a cancel.
                        if (clientXmlList.Any())
                        {
                            // Save the rest
                            countSuccessful = SaveClientPackageAsXml(waitingDialog, waitingSubTextWriteFinallyAsXml, clientXmlList, countSuccessful, transferResult);
                        }

                        // Counts reach the protocol and the result only after all packages are
                        // sent, so failed packages show as the gap between countSuccessful and
                        // countReadClients.
                        ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, countSuccessful, countReadClients, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleClient");
                        // Group names are inserted after all clients are written.
                        SaveClientGrouptoDms(clientGroups, transferResult);
                        // The completion timestamp is set afterwards, and only for an unfiltered
                        // run whose result is still Ok.
                        SetPropertyTransAllClientsOk(dataTransferOptions, transferResult);
                    }
                    finally
                    {
                        // The redundant client data in case files, orders and employees is
                        // refreshed in the finally block. It therefore also runs when an exception
                        // leaves the loop, but only if the result's success count is above zero.
                        if (transferResult.CountSuccessful > 0)
                            RefreshRedundantRelationClients();
                    }

                    return transferResult;
                }
                
                // else per row
                var comparer = new ClientEqualityComparer();

                // Row path: each client is looked up in the DMS database by guid, then inserted,
                // updated if the comparer finds a difference, or left as it is.
                try
                {
                    foreach (var client in flatClientList)
                    {
                        try
                        {
                            // A cancel stops further clients; those already written stay written,
                            // and the counts below reflect the partial run.
                            if (CheckWaitingCanceled(waitingDialog, transferResult))
                                break;

                            offset++;
                            SetWaitingSubText(waitingDialog, string.Format(waitingSubTextWrite, offset, countReadClients));
                            SaveClientToDms(client, comparer, clientGroups, flatClientGroupForClientList, dataTransferOptions.RefreshReferencedDataFromDataProvider);
                            // The client enters the cache only after SaveClientToDms has returned,
                            // so a failed client is neither cached nor counted.
                            MasterDataTransferCacheManager.AddClientToSddCache(client);
                            countSuccessful++;
                        }
                        catch (Exception ex)
                        {
                            // As in the XML path, DMS exceptions become a per-client warning and
                            // the loop continues; other exceptions are rethrown.
                            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                            {
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, ex, client.GetBez(ResourceDataManager));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }

                    // The protocol gets successful against read counts; for example, 1198 of 1200
                    // when two clients raised DMS exceptions.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, countSuccessful, countReadClients, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleClient");
                    SaveClientGrouptoDms(clientGroups, transferResult);
                    SetPropertyTransAllClientsOk(dataTransferOptions, transferResult);
                }
                finally
                {
                    // The same refresh rule as in the XML path: it runs even after an exception,
                    // provided the success count is above zero.
                    if (transferResult.CountSuccessful > 0)
                        RefreshRedundantRelationClients();
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Saves client as xmlString to the database, if packagesize equal or larger to package size (ClientPackSizeXml from u_dms_eigenschaften)
        /// </summary>
        /// <param name="waitingDialog"></param>
        /// <param name="waitingSubTextWrite"></param>
        /// <param name="clientForXmlList"></param>
        /// <param name="countSuccessful"></param>
        /// <param name="transferResult"></param>
        /// <returns>count of packages, that are successfully written</returns>
        private int SaveClientPackageAsXml(IWaitDialog waitingDialog, string waitingSubTextWrite, IList<IClient> clientForXmlList, int countSuccessful, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.SaveClientPackageAsXml))
            {
                // Initialized to empty so the dump in the catch block has a value even when
                // serialization itself failed.
                string clientsAsXml = string.Empty;
                try
                {
                    SetWaitingSubText(waitingDialog, waitingSubTextWrite);
                    // The progress text is set before serialization, because building and saving a
                    // large package is one long step without per-client updates.
                    clientsAsXml = ClientListToXml(clientForXmlList);

                    // The whole package is passed in one call, so as far as this method sees, the
                    // save succeeds or fails for all of its clients together.
                    ClientPersistenceService.SaveClients(clientsAsXml, "transferxml");

                    // The count rises by the package size only after SaveClients has returned; for
                    // example, 5000 on top of 20000 gives 25000. On failure the incoming value is
                    // returned unchanged.
                    countSuccessful += clientForXmlList.Count;

                    // add clients to dms cache
                    foreach (var client in clientForXmlList)
                    {
                        // Clients are added to the cache only for a package whose save returned.
                        MasterDataTransferCacheManager.AddClientToSddCache(client);
                    }
                }
                catch (Exception ex)
                {
                    // The XML text is passed to the dump helper together with the exception before
                    // anything is protocolled.
                    MasterDataTransferHelper.DumpXml("ClientXml", clientsAsXml, ex);
                    // A DMS exception is protocolled as an error with a fixed overriding text, and
                    // the caller's loop goes on with the next client; any other exception
                    // propagates.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.SaveClientPackageAsXml, Namespace.TraceCategory, transferResult, ex, overWriteCommonText: "Schwerer Fehler bei der Übernahme der Mandanten!");
                    else
                        throw;
                }

                return countSuccessful;
            }
        }

        /// <summary>
        /// Organizes the transfer of a single client from SDD to DMS
        /// </summary>
        /// <param name="waitingDialog">the waitingdialog, can be null</param>
        /// <param name="dataTransferOptions">The transfer options for the master data transfer</param>
        /// <param name="transferResult">Count of successful and not successful transfers</param>
        ///<exception cref="DmsAppComponentsBusinessException">Error while transfer</exception>
        private TransferResult TransferSingleClient(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.TransferSingleClient))
            {
                // GetClient protocols its own DMS read errors and returns null for them, so null
                // here covers both a client that was not found and a failed read.
                IClient client = GetClient(waitingDialog, dataTransferOptions, transferResult);         

                CheckWaitingCanceled(waitingDialog, transferResult);

                // The continue check comes before the null check, so a cancel or a result that
                // does not allow further work ends the transfer before anything is counted.
                if (!transferResult.CheckContinueWorkAllowed())
                    return transferResult;

                if (client == null)
                {
                    // With no client object to name, the protocol entry is named after the
                    // filter's search value, preferring the number.
                    var objectName = GetBez(dataTransferOptions.FilterClients);
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.ClientMasterDataTransferManagerModule.TransferSingleClient, Namespace.TraceCategory, transferResult, false, objectName);
                    return transferResult;
                }
                
                // find the client groups
                // because no longer delivered for deleting in SysTorderel
                IClientGroupForClient flatClientGroupForClient = GetClientGroupForClient(client, transferResult);

                // Reading the group can protocol an error into the result, so the continue check
                // is repeated before anything is written.
                if (!transferResult.CheckContinueWorkAllowed())
                    return transferResult;
                var comparer = new ClientEqualityComparer();
                var clientGroups = new List<string>();
                // SaveClientToDms needs a non-null group list, so the single group, if any, is
                // wrapped in a one-element list. With no group the list stays empty and the
                // client's group is cleared.
                var clientGroupForClientList = new List<IClientGroupForClient>(1);
                if (flatClientGroupForClient != null)
                    clientGroupForClientList.Add(flatClientGroupForClient);
                // success stays false unless every step up to the cache add completes; the finally
                // block reports it either way.
                bool success = false;

                try
                {
                    try
                    {
                        var waitingSubTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextWrite);

                        SaveClientToDms(client, comparer, clientGroups, clientGroupForClientList, dataTransferOptions.RefreshReferencedDataFromDataProvider);
                        // The single path refreshes only this client's redundant relations, right
                        // after the save and before the group insert, instead of the table-wide
                        // refresh the list path uses.
                        RefreshRedundantRelationClient(client);

                        // clientGroups now holds at most the one name that SetClientGroupToClient
                        // found for this client.
                        SaveClientGrouptoDms(clientGroups, transferResult);

                        MasterDataTransferCacheManager.AddClientToSddCache(client);
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        // A DMS exception becomes a warning naming the client and leaves success
                        // false; any other exception is rethrown after the finally block has run.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.ClientMasterDataTransferManagerModule.TransferSingleClient, Namespace.TraceCategory, transferResult, ex, client.GetBez(ResourceDataManager));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                finally
                {
                    // This runs even while a non-DMS exception is being rethrown, so a read client
                    // always gets a single-transfer protocol entry. client cannot be null here
                    // because the null case returned earlier.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.ClientMasterDataTransferManagerModule.TransferSingleClient,
                                                                                                          Namespace.TraceCategory,
                                                                                                          transferResult,
                                                                                                          success, client.GetBez(ResourceDataManager));
                }
                
                return transferResult;
            }
        }

        private string GetBez(Guid clientGuid)
        {
            // Builds the protocol name for a guid that was requested but not returned, by filling
            // the single-client resource template with the guid.
            var resourceTemplate = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleClient", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(resourceTemplate, clientGuid);
        }

        private string GetBez(FilterClients filter)
        {
            // A null filter gives an empty name.
            if (filter == null)
                return string.Empty;

            var resourceTemplate = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleClient", "Torderel.PeldeRel.AppComponents.Resources");
            string bez;
            // The number wins when it has visible characters; otherwise the guid is used, which is
            // Guid.Empty if neither was set.
            if (!string.IsNullOrWhiteSpace(filter.SearchClientNumber))
                bez = string.Format(resourceTemplate, filter.SearchClientNumber);
            else
                bez = string.Format(resourceTemplate, filter.SearchClientGuid);

            return bez;
        }


        /// <summary>
        /// Refresh client in CaseFile, Order and Employee tables of Dms-Db !
        /// </summary>
        /// <param name="client">client</param>
        private void RefreshRedundantRelationClient(IClient client)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.RefreshRedundantRelationClient))
            {
                // The three refreshes run in the order case files, orders, employees, and each
                // service receives the client just written.
                CaseFilePersistenceService.RefreshRedundantRelationClient(client);
                OrderPersistenceService.RefreshRedundantRelationClient(client);
                EmployeePersistenceService.RefreshRedundantRelationClient(client);
            }
        }

        /// <summary>
        /// Refresh clients in CaseFile, Order and Employee tables of Dms-Db!
        /// </summary>
        private void RefreshRedundantRelationClients()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.RefreshRedundantRelationClients))
            {
                // This table-wide variant takes no client and is used once after a list transfer
                // instead of once per client.
                CaseFilePersistenceService.RefreshRedundantRelationClients();
                OrderPersistenceService.RefreshRedundantRelationClients();
                EmployeePersistenceService.RefreshRedundantRelationClients();
            }
        }

        /// <summary>
        /// Gets the client from SysTorderel
        /// </summary>
        /// <param name="waitingDialog">the waitingdialog, can be null</param>
        /// <param name="dataTransferOptions"></param>
        /// <param name="transferResult"></param>
        /// <returns>a client setting the data from asp</returns>
        ///<exception cref="DmsAppComponentsBusinessException">Error while transfer</exception>
        private IClient GetClient(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClient))
            {
                IClient client = null;
                try
                {
                    // Only the SpecificClient filter is handled here; any other filter records an
                    // error and returns null without touching the result.
                    if (dataTransferOptions.FilterClients.SpecificClient)
                    {
                        // A set guid takes precedence over the number when both are filled.
                        if (dataTransferOptions.FilterClients.SearchClientGuid != Guid.Empty)
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_Specific_Single");

                            // The format type for the responsible employee or partner is read from
                            // configuration and passed to the provider on every read.
                            var formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                            var waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingSubTextRead);
                            client = ClientDataProvider.GetClientByGuid(formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.FilterClients.SearchClientGuid);
                        }
                        else if (!string.IsNullOrWhiteSpace(dataTransferOptions.FilterClients.SearchClientNumber))
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_Specific_Single");

                            var formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                            var waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingSubTextRead);
                            // This is a lookup by number; a null return leaves client null, which
                            // TransferSingleClient protocols as not transferred.
                            client = ClientDataProvider.GetClientByNumber(formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.FilterClients.SearchClientNumber);
                            if (client != null
                                && !string.IsNullOrWhiteSpace(client.Guid))
                            {
                                Guid guid;
                                if (Guid.TryParse(client.Guid, out guid))
                                {
                                    // After a successful number lookup, the filter in the passed
                                    // options is switched to the found guid while keeping the
                                    // refresh flag, so the caller's options now identify the
                                    // client by guid.
                                    dataTransferOptions.SetFilterSpecificClientGuid(guid, dataTransferOptions.RefreshReferencedDataFromDataProvider);
                                }
                                else
                                {
                                    // An unparsable guid only records an error. The client is
                                    // still returned and the filter keeps the number, so the group
                                    // read and SaveClientToDms later fail for that client.
                                    DmsRecorder.RecordError(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClient, Namespace.TraceCategory, "Invalid clientGuid {0} for clientnumber: {1}!", client.Guid, dataTransferOptions.FilterClients.SearchClientNumber);
                                }
                            }
                        }
                    }
                    else
                    {
                        DmsRecorder.RecordError(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClient, Namespace.TraceCategory, "Invalid Filter for client set!");
                    }
                }
                catch (Exception ex)
                {
                    // A DMS exception becomes a read error in the result and null is returned;
                    // other exceptions propagate to the caller.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.GetClient, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_Result_Error");
                    else
                        throw;
                }

                return client;
            }
        }

        /// <summary>
        /// Gets the client list from SysTorderel
        /// </summary>
        /// <param name="waitingDialog">the status form of wait screen, can be null</param>
        /// <param name="dataTransferOptions">dataTransferOptions</param>
        /// <param name="transferResult">Count of successful and not successful transfers</param>
        /// <returns>A list of clients of all clients</returns>
        ///<exception cref="DmsAppComponentsBusinessException">Error while transfer</exception>
        private IEnumerable<IClient> GetClientList(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClientList))
            {
                // This stays null for the case-file filter, an empty guid list, an unknown filter
                // and a DMS read error, and TransferMultipleClients stops on null.
                IEnumerable<IClient> clients = null;
                try
                {
                    // Filter flags are tested in this order, so when several are set the first
                    // match wins: no filter, then performance lawyer, then case file, then guid
                    // list.
                    if (dataTransferOptions.FilterClients.NoFilter)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_All");

                        var formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                        var waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextRead);

                        // Without a dialog, the default token is passed, which cannot be
                        // cancelled; with a dialog, the dialog's token goes to the provider.
                        var cancellationToken = (waitingDialog == null) ? default(System.Threading.CancellationToken) : waitingDialog.CancellationToken;
                        clients = ClientDataProvider.GetAllClients(formatTypeResponsibleEmployeeOrPartner, cancellationToken);
                    }
                    else if (dataTransferOptions.FilterClients.HavingPerformanceLawyer)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_All_HavingPerformanceLawyer");

                        var formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                        var waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_HavingPerformanceLawyer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextRead);

                        var cancellationToken = (waitingDialog == null) ? default(System.Threading.CancellationToken) : waitingDialog.CancellationToken;
                        clients = ClientDataProvider.GetAllClientsHavingPerformanceLawyer(formatTypeResponsibleEmployeeOrPartner, cancellationToken);
                    }
                    else if (dataTransferOptions.FilterClients.ReferencingSelectedCaseFile)
                    {
                        // no clients are read for this filter
                    }
                    else if (dataTransferOptions.FilterClients.SpecificClientGuidList)
                    {
                        // A guid-list filter with a null or empty list reads nothing and leaves
                        // clients null.
                        if (dataTransferOptions.FilterClients.SearchClientGuidList != null
                            && dataTransferOptions.FilterClients.SearchClientGuidList.Any())
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_Specific_Multi");

                            var formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                            var waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_SpecificGuids_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingSubTextRead);

                            var cancellationToken = (waitingDialog == null) ? default(System.Threading.CancellationToken) : waitingDialog.CancellationToken;
                            clients = ClientDataProvider.GetClientsHavingGuids(formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.FilterClients.SearchClientGuidList, cancellationToken);

                            // Requested guids that the provider did not return are protocolled as
                            // read warnings before any client is written.
                            CreateProtokollForNotExistingGuids(dataTransferOptions, transferResult, clients);
                        }
                    }
                    else
                    {
                        // An unknown filter is recorded only in the trace, not in the result, and
                        // leaves clients null.
                        DmsRecorder.RecordError(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClientList, Namespace.TraceCategory, "Invalid Filter for clients set!");
                    }
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.GetClientList, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_Result_Error");
                    else
                        throw;
                }

                return clients;
            }
        }

        /// <summary>
        /// Protocol not existing guids in SysTorderel-Db <see cref="FilterClients.SpecificClientGuidList"/> 
        /// </summary>
        /// <param name="dataTransferOptions"></param>
        /// <param name="clientList"></param>
        /// <param name="transferResult"></param>
        private void CreateProtokollForNotExistingGuids(DataTransferOptions dataTransferOptions, TransferResult transferResult, IEnumerable<IClient> clientList)
        {
            // Nothing is compared when the read produced no list.
            if (clientList == null)
                return;

            var guidList = dataTransferOptions.FilterClients.SearchClientGuidList;
            // The guid list is copied into an array once, and both the emptiness test and the
            // search loop below work on that array.
            var guidListArr = guidList as Guid[] ?? guidList.ToArray();
            if (guidList == null || !guidListArr.Any())
                return;

            // Collects the guids of the returned clients, leaving out Guid.Empty; each client's
            // Guid string is parsed with Guid.TryParse, and strings that do not parse are skipped.
            IList<Guid> existingGuidList = new List<Guid>();
            foreach (var foundClient in clientList)
            {
                Guid foundGuid;
                if (Guid.TryParse(foundClient.Guid, out foundGuid) && foundGuid != Guid.Empty)
                    existingGuidList.Add(foundGuid);
            }

            // Example: requesting g1, g2 and g3 and getting back clients with g1 and g3 gives
            // exactly one warning, for g2. A missing guid that was requested twice gives two
            // warnings.
            foreach (var searchGuid in guidListArr)
            {
                bool found = false;
                foreach (var existingGuid in existingGuidList)
                {
                    if (existingGuid.Equals(searchGuid))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // The warning carries no exception and is named through GetBez with the
                    // missing guid.
                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObjectRead(OpCodes.ClientMasterDataTransferManagerModule.GetClientList, Namespace.TraceCategory, transferResult, null, GetBez(searchGuid));
                }
            }
        }

        /// <summary>
        /// Gets the clientgroup for specific client from SysTorderel
        /// </summary>
        /// <param name="client">client to get the clientgroup for</param>
        /// <param name="transferResult"></param>
        /// <returns>the client group for specific client</returns>
        ///<exception cref="DmsAppComponentsBusinessException">Error while transfer</exception>
        private IClientGroupForClient GetClientGroupForClient(IClient client, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient))
            {
                IClientGroupForClient clientGroupForClient = null;

                try
                {
                    // Null is returned without touching the result when there is no client; a null
                    // group later clears the client's group on save.
                    if (client == null)
                    {
                        DmsRecorder.RecordInformation(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, Namespace.TraceCategory, "client == null!");
                        return null;
                    }

                    // The same happens when the environment service reports that group transfer is
                    // not possible.
                    if (!MasterDataTransferEnvironmentService.IsClientGroupTransferPossible())
                    {
                        DmsRecorder.RecordInformation(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, Namespace.TraceCategory, "No ClientGroups - no MasterDataSystemEoComfort in SysTorderel!");
                        return null;
                    }

                    Guid guid;
                    // An unparsable client guid is protocolled as a group read error, with the
                    // guid text as detail, and yields null.
                    if (Guid.TryParse(client.Guid, out guid) == false)
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, Namespace.TraceCategory, transferResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_Result_Error",
                                                                            null, "No valid guid for client :" + client.Guid);
                        return null;
                    }

                    // The provider is asked for the group of this one client by its parsed guid; a
                    // null answer is handled by the caller as no group.
                    clientGroupForClient = ClientDataProvider.GetClientGroup(guid);
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_Result_Error");
                    else
                        throw;
                }

                return clientGroupForClient;
            }
        }

        /// <summary>
        /// Gets the complete clientGroup list from SysTorderel
        /// </summary>
        /// <param name="waitingDialog">the status form of wait screen, can be null</param>
        /// <param name="dataTransferOptions">dataTransferOptions</param>
        /// <param name="transferResult">Count of successful and not successful transfers</param>
        /// <returns>A list of clientGroups for all clients</returns>
        /// <remarks>One ClientGroupForClient can be contained in more than one ClientList. </remarks>
        ///<exception cref="DmsAppComponentsBusinessException">Error while transfer</exception>
        private IEnumerable<IClientGroupForClient> GetClientGroupForClientList(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClientList))
            {
                IEnumerable<IClientGroupForClient> clientGroupForClientList = null;

                try
                {
                    // If group transfer is not possible, an empty list is returned, so on save
                    // every client's group is set to null.
                    if (!MasterDataTransferEnvironmentService.IsClientGroupTransferPossible())
                    {
                        DmsRecorder.RecordInformation(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClientList, Namespace.TraceCategory, "No ClientGroups - no MasterDataSystemEoComfort in SysTorderel!");
                        return new List<IClientGroupForClient>();
                    }

                    // Both filters that read clients without a guid list load every group, and
                    // SetClientGroupToClient later picks the matching entry for each client.
                    if (dataTransferOptions.FilterClients.HavingPerformanceLawyer
                            || dataTransferOptions.FilterClients.NoFilter)
                    {
                        var waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextRead);

                        var cancellationToken = (waitingDialog == null) ? default(System.Threading.CancellationToken) : waitingDialog.CancellationToken;
                        clientGroupForClientList = ClientDataProvider.GetAllClientGroups(cancellationToken);
                    }
                    else if (dataTransferOptions.FilterClients.ReferencingSelectedCaseFile)
                    {
                        // The case-file filter reads no clients, so no groups are read either.
                        clientGroupForClientList = new List<IClientGroupForClient>();
                    }
                    else if (dataTransferOptions.FilterClients.SpecificClient
                        && dataTransferOptions.FilterClients.SearchClientGuid != Guid.Empty)
                    {
                        // This branch serves a specific client with a guid. A null group leaves
                        // the list null, which the last line turns into an empty list.
                        var waitingSubTextReadSingle = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextReadSingle);
                        var clientGroup = ClientDataProvider.GetClientGroup(dataTransferOptions.FilterClients.SearchClientGuid);
                        if (clientGroup != null)
                        {
                            var clientGroupInList = new List<IClientGroupForClient>();
                            clientGroupInList.Add(clientGroup);
                            clientGroupForClientList = clientGroupInList;
                        }
                    }
                    else if (dataTransferOptions.FilterClients.SpecificClientGuidList)
                    {
                        // A guid-list filter reads only the groups for the requested guids; a null
                        // or empty guid list leaves the result empty.
                        if (dataTransferOptions.FilterClients.SearchClientGuidList != null
                            && dataTransferOptions.FilterClients.SearchClientGuidList.Any())
                        {
                            var waitingSubTextReadMulti = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_SpecificGuids_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingSubTextReadMulti);
                            var cancellationToken = (waitingDialog == null) ? default(System.Threading.CancellationToken) : waitingDialog.CancellationToken;
                            clientGroupForClientList = ClientDataProvider.GetClientGroupsHavingGuids(dataTransferOptions.FilterClients.SearchClientGuidList, cancellationToken);
                        }
                    }
                    else
                    {
                        // An unknown filter is traced as an error and gives an empty list, so no
                        // client gets a group.
                        DmsRecorder.RecordError(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClientList, Namespace.TraceCategory, "Invalid Filter for clients/clientgroupes set!");
                        clientGroupForClientList = new List<IClientGroupForClient>();
                    }
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_Result_Error");
                    else
                        throw;
                }

                // Null from any branch, or after a protocolled DMS error, becomes an empty list,
                // so callers never receive null.
                return clientGroupForClientList ?? new List<IClientGroupForClient>();
            }
        }

        /// <summary>
        /// Checks if waiting was canceled
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            // A null dialog means the transfer cannot be cancelled, and the method returns false.
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested)
                {
                    // As a side effect the result code is set to Canceled; callers then either
                    // break their loop or let CheckContinueWorkAllowed decide.
                    transferResult.ResultCode = ResultCode.Canceled;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the SubStatusText from waitingDialog
        /// </summary>
        /// <param name="waitDialog">The WaitingDialog, can be null</param>
        /// <param name="subText">The new SubStatusText</param>
        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
        {
            // A null dialog is allowed, in which case the text is dropped and the transfer runs
            // without a visible progress display.
            if (waitDialog != null)
            {
                waitDialog.SubStatusText = subText;
            }
        }

        /// <summary>
        /// Saves the clientGroup only, if not exists
        /// </summary>
        /// <param name="clientGroupList">List of clientGroups</param>
        /// <param name="transferResult"></param>
        private void SaveClientGrouptoDms(IList<string> clientGroupList, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.SaveClientGrouptoDms))
            {
                try
                {
                    // A null or empty name list ends here without any database call.
                    if (clientGroupList == null || clientGroupList.Count <= 0) 
                    return;

                    foreach (var clientGroupName in clientGroupList)
                    {
                        // Existence is checked by name, with one query per name, and only missing
                        // names are inserted; existing groups are not changed.
                        var isClientGroupInDms = ClientGroupPersistenceService.ExistsClientGroupByName(clientGroupName);
                        if (!isClientGroupInDms)
                        {
                            // New group rows get the same modifier marker and index state that
                            // SetRelevantData gives transferred clients.
                            var insertClientGroup = DmsServiceProvider.GetDto<IClientGroup>();
                            insertClientGroup.Name = clientGroupName;
                            insertClientGroup.SysModifyUser = "transfer";
                            insertClientGroup.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;
                            ClientGroupPersistenceService.InsertClientGroup(insertClientGroup);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Because the try wraps the whole loop, the first failing name stops the
                    // remaining ones. The failure is protocolled as a warning that keeps the
                    // current result code.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.ClientMasterDataTransferManagerModule.SaveClientGrouptoDms, Namespace.TraceCategory, transferResult, 
                                                                                  writeResourceText:"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_SaveClientGrouptoDms_Error", 
                                                                                  exception:ex, 
                                                                                  overwriteResultCode:false);
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Saves the client to DMS-Db, if the client does not exist
        /// </summary>
        /// <param name="client">client to save</param>
        /// <param name="clientComparer">comparer for clients in dms</param>
        /// <param name="usedClientGroups">clientgroups used for clients, will be supplemented when new clientGroups appearing</param>
        /// <param name="clientGroupForClientList">List of complete clientGroups from SysTorderel</param>
        /// <param name="refreshDataFromDataProvider">refreshes the sdd-cache or reloads the dms-database</param>
        private void SaveClientToDms(IClient client, ClientEqualityComparer clientComparer, IList<string> usedClientGroups, IEnumerable<IClientGroupForClient> clientGroupForClientList, bool refreshDataFromDataProvider)
        {
            using (DmsRecorder.RecordScope(Reasons.TraceInfo, OpCodes.ClientMasterDataTransferManagerModule.SaveClientToDms))
            {
                // All four arguments must be non-null; the group list may be empty.
                Guard.ArgumentNotNull(client, "client");
                Guard.ArgumentNotNull(clientComparer, "clientComparer");
                Guard.ArgumentNotNull(usedClientGroups, "clientGroups");
                Guard.ArgumentNotNull(clientGroupForClientList, "clientGroupForClientList");

                Guid parsedGuid;
                // The client's Guid string must parse, because it is the key for finding the
                // stored row; a bad guid becomes a business exception for the caller's catch.
                if (!Guid.TryParse(client.Guid, out parsedGuid))
                    throw new DmsAppComponentsBusinessException("No valid guid for client :" + client.Guid);

                // Get and set ClientGroup for client
                SetClientGroupToClient(client, usedClientGroups, clientGroupForClientList);

                // Get and set referenced data actual
                GetActualReferencedData(client, refreshDataFromDataProvider);

                // Group and references are already set on the incoming client, so the comparison
                // below sees the values that would be written.
                var clientInDms = GetClientByGuid(parsedGuid);
                if (clientInDms != null)
                {
                    // An existing row is updated only when ClientEqualityComparer finds a
                    // difference, otherwise only an information record is written. The update
                    // writes into the stored object, so its members not set by SetRelevantData
                    // keep their stored values.
                    if (clientInDms.EqualsTo(client, clientComparer) == false)
                    {
                        SetRelevantData(clientInDms, client);
                        ClientPersistenceService.UpdateClient(clientInDms);
                    }
                    else
                    {
                        DmsRecorder.RecordInformation(Reasons.TraceInfo, OpCodes.ClientMasterDataTransferManagerModule.SaveClientToDms, Namespace.TraceCategory, "No Change for Client Number: {0}", clientInDms.Number);
                    }
                }
                else
                {
                    // With no row for this guid, a fresh DTO from the service provider is filled
                    // and inserted.
                    clientInDms = DmsServiceProvider.GetDto<IClient>();
                    SetRelevantData(clientInDms, client);
                    ClientPersistenceService.InsertClient(clientInDms);
                }
            }
        }

        private void GetActualReferencedData(IClient client, bool refreshDataFromDataProvider)
        {
            // Replaces the company, branch and subject group on the client with the cached
            // instances for their guids, so all three must already be set on the client. Only the
            // company lookup receives the refresh flag.
            client.Company = MasterDataTransferCacheManager.GetCompanyByGuid(client.Company.Guid, refreshDataFromDataProvider);
            client.Branch = MasterDataTransferCacheManager.GetBranchByGuid(client.Branch.Guid);            
            client.SubjectGroup = MasterDataTransferCacheManager.GetSubjectGroupByGuid(client.SubjectGroup.Guid);
        }

        /// <summary>
        /// Gets the client with guid from DMS
        /// </summary>
        /// <param name="guid">guid of client</param>
        /// <returns></returns>
        private IClient GetClientByGuid(Guid guid)
        {
            using (DmsRecorder.RecordScope(Reasons.TraceInfo, OpCodes.ClientMasterDataTransferManagerModule.GetClientByGuid))
            {
                // Returns the stored DMS client, or null when none exists, which SaveClientToDms
                // treats as an insert.
                return ClientPersistenceService.GetClientByGuid(guid);
            }
        }

        /// <summary>
        /// Find and set clientGroup in client
        /// </summary>
        /// <param name="client">Client to set clientgroup in</param>
        /// <param name="usedClientGroups">List with used clientgroupnames in clients</param>
        /// <param name="clientGroupForClientList">list of clientgroups in SysTorderel</param>
        private void SetClientGroupToClient(IClient client, IList<string> usedClientGroups, IEnumerable<IClientGroupForClient> clientGroupForClientList)
        {
            using (DmsRecorder.RecordScope(Reasons.TraceInfo, OpCodes.ClientMasterDataTransferManagerModule.SetClientGroupToClient))
            {
                // A null group list leaves the client's group as it is, unlike an empty list,
                // which clears it.
                if (clientGroupForClientList == null)
                    return;

                var clientGuid = client.Guid;
                IClientGroupForClient foundCfc = null;
                // A linear search by guid that stops at the first match; GuidEquals compares the
                // client's guid string with each entry's guid.
                foreach (var cfc in clientGroupForClientList)
                {
                    if (clientGuid.GuidEquals(cfc.Guid))
                    {
                        foundCfc = cfc;
                        break;
                    }
                }
                // A match with a blank name counts as no group.
                if (foundCfc != null
                    && string.IsNullOrWhiteSpace(foundCfc.Name) == false)
                {
                    // set client group name in client
                    client.Group = foundCfc.Name;
                    DmsRecorder.RecordInformation(Reasons.TraceInfo, OpCodes.ClientMasterDataTransferManagerModule.SetClientGroupToClient, Namespace.TraceCategory, "ClientGroup for Client guid: {0} found: {1}", clientGuid, foundCfc.Name);
                    // Each name is added only once; for clients in groups A, B and A the list ends
                    // as A, B. List.Contains uses default string equality, so names that differ
                    // only in case are both kept.
                    if (!string.IsNullOrWhiteSpace(client.Group)
                        && !usedClientGroups.Contains(client.Group))
                        usedClientGroups.Add(client.Group);
                }
                else
                {
                    // Without a group, Group is set to null, so updating a stored client clears
                    // any group it had before.
                    client.Group = null;
                    DmsRecorder.RecordInformation(Reasons.TraceInfo, OpCodes.ClientMasterDataTransferManagerModule.SetClientGroupToClient, Namespace.TraceCategory, "Client guid: {0} has no ClientGroup", clientGuid);
                }
            }
        }

        /// <summary>
        /// Sets relevant data of an client to save or update Dms-Db
        /// </summary>
        /// <param name="target">Dms-Client</param>
        /// <param name="source">actual client from SysTorderel use </param>
        private void SetRelevantData(IClient target, IClient source)
        {
            using (DmsRecorder.RecordScope(Reasons.TraceInfo, OpCodes.ClientMasterDataTransferManagerModule.SetRelevantData))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // Every client written by this transfer, inserted or updated, is marked with the
                // transfer modifier and index state 0. The plain fields are copied first, then the
                // three reference objects.
                target.SysModifyUser = "transfer";
                target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

                // set client data
                TransferClientData(target, source);

                // set referenced data
                target.Company = source.Company;
                target.Branch = source.Branch;
                target.SubjectGroup = source.SubjectGroup;
            }
        }

        /// <summary>
        /// Save only Client-Data in target without Referenced-Data
        /// </summary>
        /// <param name="target">Dms</param>
        /// <param name="source">Act</param>
        private void TransferClientData(IClient target, IClient source)
        {
            // Only plain client fields are copied. The guid is copied too, which gives a new DTO
            // its key.
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            // Group is copied even when it is null, which is how a lost group reaches the
            // database.
            target.Group = source.Group;

            target.Street = source.Street;
            target.Zip = source.Zip;
            target.Location = source.Location;
            target.TaxNo = source.TaxNo;

            target.Email = source.Email;
            target.Fax = source.Fax;

            target.Status = source.Status;

            target.CompetenceMandateResponsibility = source.CompetenceMandateResponsibility;
            target.CompetenceAnnualAccounts = source.CompetenceAnnualAccounts;
            target.CompetenceAccounting = source.CompetenceAccounting;
            target.CompetenceWageAccounting = source.CompetenceWageAccounting;
            target.CompetenceTaxDeclaration = source.CompetenceTaxDeclaration;
            target.CompetenceTaxConsulting = source.CompetenceTaxConsulting;
            target.CompetenceNoticeAudit = source.CompetenceNoticeAudit;
            target.CompetenceAssetAccounting = source.CompetenceAssetAccounting;
            target.CompetenceBusinessCounselling = source.CompetenceBusinessCounselling;
            target.CompetenceLegalCounselling = source.CompetenceLegalCounselling;
            target.CompetenceNotarialTasks = source.CompetenceNotarialTasks;
            target.CompetenceFinancialAudit = source.CompetenceFinancialAudit;

            target.PartnerId = source.PartnerId;
            target.PartnerNo = source.PartnerNo;
            target.PartnerName = source.PartnerName;
        }

		/// <summary>
		/// Set property TransAllClientsOk after successful transfer, if only one filter-option <see cref="DataTransferOptions.FilterClients.NoFilter"/> is set!
		/// </summary>
		/// <param name="dataTransferOptions"></param>
		/// <param name="transferResult"></param>
		/// <exception cref="DmsAppComponentsBusinessException"></exception>
		private void SetPropertyTransAllClientsOk(DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ClientMasterDataTransferManagerModule.SetPropertyTransAllClientsOk))
            {
                try
                {
                    // Only an unfiltered client run whose result is still Ok stamps the property.
                    // A cancelled run, any filter, or an error that changed the result code leaves
                    // the earlier value in place.
                    if (dataTransferOptions.Clients 
						&& dataTransferOptions.FilterClients.NoFilter
                        && transferResult.ResultCode == ResultCode.Ok)
                    {
                        const string transAllClientsOk = "TransAllClientsOk";
                        // The property named TransAllClientsOk is set to the current date and
                        // time.
                        PropertyPersistenceService.SetPropertyDateTimeNow(transAllClientsOk);
                    }
                }
                catch (Exception ex)
                {
                    // A DMS failure is protocolled as a warning with the property name as its
                    // format argument and does not overwrite the result code; other exceptions
                    // propagate.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.ClientMasterDataTransferManagerModule.SetPropertyTransAllClientsOk, Namespace.TraceCategory, 
                                                                                    transferResult, 
                                                                                    writeResourceText:"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_SetPropertyTransAllClientsOk_Error", 
                                                                                    exception:ex, 
                                                                                    overwriteResultCode:  false, 
                                                                                    overWriteArgs: new object[]{"TransAllClientsOk"});
                    else
                        throw;
                }
            }
        }
    }
}
