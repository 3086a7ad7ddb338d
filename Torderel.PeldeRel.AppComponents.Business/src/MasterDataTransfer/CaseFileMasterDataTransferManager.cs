/*
 * Moves case files and their case file references from the lawyer data provider into the DMS,
 * choosing the source set from the filter options: everything, files changed since the stored sync
 * date, active files, a GUID list, or one file by register number or GUID.
 * ExecuteMasterDataTransfer dispatches to the single path or the multi path, and the bulk paths
 * read packages through an ICaseFilePackageReader and hand them to TransferCaseFiles. For each
 * package, the referenced clients and orders are transferred first. Each file then gets its
 * references resolved or defaulted and is either compared and inserted or updated one by one, or
 * collected into groups that are serialized to XML and saved in one call. A TransferResult
 * accumulates counts, warnings and cancellation, and on success the sync date and an all-files
 * timestamp property are stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.ResourceDataModel;

using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;


namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Enthält die Verwaltungslogik zur Übernahme von MasterDaten.
    /// </summary>
    [Service(typeof(ICaseFileMasterDataTransferManager))]
    public sealed class CaseFileMasterDataTransferManager : ICaseFileMasterDataTransferManager
    {
        #region private fields

        /// <summary>
        /// _workItem is the only state set by the constructor. Every service field below stays null
        /// until its property resolves it from _workItem.Services on first use, and it then stays
        /// cached for the lifetime of this manager.
        /// </summary>
        private readonly WorkItem _workItem;
        private IResourceDataManager _resourceDataManager;
        private IConfigurationService _configurationService;

        private ILawyerDataProvider _lawyerDataProvider;
        private ICaseFilePersistenceService _caseFilePersistenceService;
        private ICaseFileReferencePersistenceService _caseFileReferencePersistenceService;
        private IClientPersistenceService _clientPersistenceService;
        private IOrderPersistenceService _orderPersistenceService;
        private IPropertyPersistenceService _propertyPersistenceService;
        private ISysTorderelPersistenceService _sysTorderelPersistenceService;

        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
        private IMasterDataTransferCacheManager _masterDataTransferCacheManager;

        /// <summary>
        /// Default client and order that SetActualReferencedDataAndDefaults substitutes when a case
        /// file's client has no GUID or its order has no year number. Both are loaded lazily
        /// through the AdvocateDefault properties at the end of the class.
        /// </summary>
        private IClient _advocateDefaultClient;
        private IOrder _advocateDefaultOrder;

        /// <summary>
        /// Nullable so that GetFormatTypeResponsibleEmployeeOrPartner can tell "not read yet" from
        /// a read value. Once it is set, this instance does not consult the configuration again.
        /// </summary>
        private FormatTypeResponsibleEmployeeOrPartner? _formatTypeResponsibleEmployeeOrPartner;

        private CaseFileReferenceEqualityComparer _caseFileReferenceEqualityComparer;
        private CaseFileEqualityComparer _caseFileEqualityComparer;

        /// <summary>
        /// Comparer that SaveCaseFileToDms uses to decide whether an existing DMS case file differs
        /// from the incoming one. It is created once, on first access.
        /// </summary>
        private CaseFileEqualityComparer CaseFileEqualityComparer
        {
            get { return _caseFileEqualityComparer ?? (_caseFileEqualityComparer = new CaseFileEqualityComparer()); }
        }

        /// <summary>
        /// Comparer that SaveCaseFileReferenceToDms uses the same way for case file references,
        /// created on first access.
        /// </summary>
        private CaseFileReferenceEqualityComparer CaseFileReferenceEqualityComparer
        {
            get { return _caseFileReferenceEqualityComparer ?? (_caseFileReferenceEqualityComparer = new CaseFileReferenceEqualityComparer()); }
        }

        /// <summary>
        /// All service properties follow the same pattern: the ?? returns the cached field, or
        /// resolves the service from the work item and stores it. Repeated calls during a long
        /// transfer therefore do not go back to the service container.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = _workItem.Services.Get<IResourceDataManager>(true)); }
        }

        private IConfigurationService ConfigurationService
        {
            get { return _configurationService ?? (_configurationService = _workItem.Services.Get<IConfigurationService>(true)); }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get { return _clientPersistenceService ?? (_clientPersistenceService = _workItem.Services.Get<IClientPersistenceService>(true)); }
        }

        private ISysTorderelPersistenceService SysTorderelPersistenceService
        {
            get { return _sysTorderelPersistenceService ?? (_sysTorderelPersistenceService = _workItem.Services.Get<ISysTorderelPersistenceService>(true)); }
        }

        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get { return _caseFilePersistenceService ?? (_caseFilePersistenceService = _workItem.Services.Get<ICaseFilePersistenceService>(true)); }
        }

        private ICaseFileReferencePersistenceService CaseFileReferencePersistenceService
        {
            get { return _caseFileReferencePersistenceService ?? (_caseFileReferencePersistenceService = _workItem.Services.Get<ICaseFileReferencePersistenceService>(true)); }
        }

        private IOrderPersistenceService OrderPersistenceService
        {
            get { return _orderPersistenceService ?? (_orderPersistenceService = _workItem.Services.Get<IOrderPersistenceService>(true)); }
        }

        private IPropertyPersistenceService PropertyPersistenceService
        {
            get { return _propertyPersistenceService ?? (_propertyPersistenceService = _workItem.Services.Get<IPropertyPersistenceService>(true)); }
        }

        private ILawyerDataProvider LawyerDataProvider
        {
            get { return _lawyerDataProvider ?? (_lawyerDataProvider = _workItem.Services.Get<ILawyerDataProvider>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = _workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        private IMasterDataTransferCacheManager MasterDataTransferCacheManager
        {
            get { return _masterDataTransferCacheManager ?? (_masterDataTransferCacheManager = _workItem.Services.Get<IMasterDataTransferCacheManager>(true)); }
        }

        #endregion

        #region construction and destruction

        /// <summary>
        /// The work item arrives as a service dependency and is only stored here. Resolving every
        /// service it provides is deferred to the lazy properties above.
        /// </summary>
        public CaseFileMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Erwartet unterschiedliche Werte der Optioans in Abhängigkeit von weiteren Optionen, 
        /// wird hier noch nicht validiert, sondern nur im Nutzer (UI) selbst.
        /// </summary>
        /// <param name="dataTransferOptions"></param>
        /// <param name="dataTransferResult"></param>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            // Entry point. It returns a fresh, unchanged TransferResult when case files are not
            // selected, or when a single-file request names neither a GUID nor a register number.
            // Otherwise it dispatches to the single path or the multi path.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(dataTransferOptions, "dataTransferOptions");
                Guard.ArgumentNotNull(dataTransferResult, "dataTransferResult");

                var transferResult = new TransferResult();

                try
                {
                    if (!dataTransferOptions.CaseFiles)
                        return transferResult;

                    Guard.ArgumentNotNull(dataTransferOptions.FilterCaseFiles, "DataTransferOptions.FilterCaseFiles");
                    // SpecificCaseFile takes precedence. When it is set, the other filter flags
                    // are ignored and only the single path runs.
                    if (dataTransferOptions.FilterCaseFiles.SpecificCaseFile)
                    {
                        if (dataTransferOptions.FilterCaseFiles.SearchGuid == Guid.Empty && string.IsNullOrEmpty(dataTransferOptions.FilterCaseFiles.SearchRegisterNr))
                            return transferResult;

                        return TransferSingleCaseFile(waitingDialog, dataTransferOptions, transferResult, dataTransferResult);
                    }
                    return TransferMultipleCaseFile(waitingDialog, dataTransferOptions, transferResult, dataTransferResult);
                }
                catch (DmsAppComponentsBusinessException unhandledEx)
                {
                    // Business exceptions are only written to the protocol and folded into
                    // transferResult. The caller still receives a result object instead of an
                    // exception.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.CaseFileMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, unhandledEx, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error");
                }
                catch (Exception ex)
                {
                    // Any other exception is protocolled the same way and is rethrown only when
                    // DmsExceptionHelper classes it as a system exception. Otherwise it is
                    // swallowed and the error result is returned below.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.CaseFileMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error");
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;
                }
                return transferResult;
            }
        }

        private TransferResult TransferMultipleCaseFile(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult, DataTransferResult dataTransferResult)
        {
            // Runs the bulk filters and adds each sub-result into the shared transferResult.
            // NoFilter excludes the others. Otherwise the changed, active and GUID-list transfers
            // run in that order, and each later one is skipped once CheckContinueWorkAllowed says
            // the accumulated result forbids further work.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferMultipleCaseFile, Namespace.TraceCategory, this))
            {
                try
                {
                    // The clerk cache is filled using the same format type that is later passed to
                    // GetClerkByGuidFromDataProvider for clerk and partner lookups. The GUID-list
                    // filter on its own does not trigger this preload.
                    if (dataTransferOptions.FilterCaseFiles.NoFilter
                        || dataTransferOptions.FilterCaseFiles.ChangesSinceLastTransfer
                        || dataTransferOptions.FilterCaseFiles.OnlyActiveCaseFiles)
                    {
                        // Sortierung aller Personen lesen, man spart sich sonst später die Einzelabfragen
                        MasterDataTransferCacheManager.InitAllClerksFromDataProvider(GetFormatTypeResponsibleEmployeeOrPartner());
                    }

                    if (dataTransferOptions.FilterCaseFiles.NoFilter)
                    {
                        // Both this branch and the fallback in the changed branch use the
                        // all-files header, since both run TransferAllCaseFiles.
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_All");
                        TransferResult transferAllResult = TransferAllCaseFiles(waitingDialog, dataTransferOptions, dataTransferResult);
                        transferResult.AddResult(transferAllResult);
                    }
                    else
                    {
                        if (dataTransferOptions.FilterCaseFiles.ChangesSinceLastTransfer)
                        {
                            // Without a stored sync date there is no lower bound for a
                            // changed-since read. The code then falls back to a full transfer and
                            // writes a protocol line saying no last date was found.
                            DateTime? caseFileSyncDate = SysTorderelPersistenceService.GetSysTorderel().CaseFileSyncDate;
                            if (caseFileSyncDate != null)
                            {
                                ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Changed");
                                TransferResult transferResultChanged = TransferChangedCaseFiles(waitingDialog, caseFileSyncDate.Value, dataTransferOptions, dataTransferResult);
                                transferResult.AddResult(transferResultChanged);
                            }
                            else
                            {
                                ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_All");
                                ProtocolMasterDataTransferManager.WriteLine(OpCodes.CaseFileMasterDataTransferManagerModule.TransferMultipleCaseFile, Namespace.TraceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_NoLastDateFound");
                                TransferResult transferResultAll = TransferAllCaseFiles(waitingDialog, dataTransferOptions, dataTransferResult);
                                transferResult.AddResult(transferResultAll);
                            }
                        }
                        // Checked between filters so that, for example, a cancel during the
                        // changed transfer keeps the active and GUID-list transfers from starting.
                        if (!transferResult.CheckContinueWorkAllowed())
                            return transferResult;

                        if (dataTransferOptions.FilterCaseFiles.OnlyActiveCaseFiles)
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Active");
                            TransferResult transferResultFilterActiveCases = TransferAllCaseFileFilterActiveCaseFile(waitingDialog, dataTransferOptions, dataTransferResult);
                            transferResult.AddResult(transferResultFilterActiveCases);
                        }
                        if (!transferResult.CheckContinueWorkAllowed())
                            return transferResult;


                        // The list filter needs both the flag and at least one GUID.
                        // TransferSpecificCaseFiles repeats the null and empty checks for its own
                        // protocol.
                        if (dataTransferOptions.FilterCaseFiles.SpecificCaseFileList && dataTransferOptions.FilterCaseFiles.SearchGuidList != null
                            && dataTransferOptions.FilterCaseFiles.SearchGuidList.Any())
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Specific_Multi");
                            TransferResult transferResultSpecificCases = TransferSpecificCaseFiles(waitingDialog, dataTransferOptions,dataTransferResult);
                            transferResult.AddResult(transferResultSpecificCases);
                        }
                    }
                }
                finally
                {
                    // The finally block runs even when a filter throws, so order relations are
                    // refreshed whenever at least one file was saved. For example, a
                    // CountSuccessful of 3 triggers the bulk refresh, while 0 or null skips it.
                    int? countTotalSuccesfull = transferResult.CountSuccessful;
                    if (countTotalSuccesfull > 0 && countTotalSuccesfull != null)
                    {
                        RefreshRelationToCaseFiles();
                    }
                }
                return transferResult;
            }
        }

        private TransferResult TransferSingleCaseFile(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult, DataTransferResult dataTransferResult)
        {
            // Loads one file, saves it together with its reference, and reports into the caller's
            // transferResult. The outcome is always protocolled as a single item, success or
            // failure, via ProtokollAndSetCountsSingleTransfer.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory, this))
            {
                ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Specific_Single");
                TransferResult transferSingleResult = new TransferResult();
                ICaseFile caseFile = null;

                string progressText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");

                SetWaitingSubText(waitingDialog, progressText);

                if (dataTransferOptions.FilterCaseFiles.SpecificCaseFile)
                {
                    // The register number wins over the GUID when both are given.
                    // GetBez(FilterCaseFiles) uses the same precedence, so the protocol names the
                    // key that was actually searched.
                    if (!string.IsNullOrWhiteSpace(dataTransferOptions.FilterCaseFiles.SearchRegisterNr))
                    {
                        caseFile = LawyerDataProvider.GetCaseFileFilterSpecificCaseFileByRegisterNr(dataTransferOptions.FilterCaseFiles.SearchRegisterNr);
                    }
                    else if (dataTransferOptions.FilterCaseFiles.SearchGuid != Guid.Empty)
                    {
                        caseFile = LawyerDataProvider.GetCaseFileFilterSpecificCaseFileByGuid(dataTransferOptions.FilterCaseFiles.SearchGuid.ToString());
                    }
                }
                else
                {
                    // Reaching this point means the flag was not set. caseFile stays null, and the
                    // not-found branch below reports a failed single transfer.
                    DmsRecorder.RecordError(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory, "Invalid Filter for caseFile set!");
                }

                // A missing file is counted as a failure under a name derived from the filter,
                // because there is no case file object that could describe itself.
                if (caseFile == null)
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory, transferResult, false, GetBez(dataTransferOptions.FilterCaseFiles));
                    return transferResult;
                }

                // success is set only after both the save and the relation refresh have completed.
                // The finally block protocols the outcome even when a non-DMS exception is
                // rethrown.
                bool success = false;
                try
                {
                    string progressTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, progressTextWrite);
              
                    SaveCaseFileAndCaseFileReferenceToDms(caseFile, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                    // The bulk path refreshes order relations once for all files. The single path
                    // instead refreshes the relations of just this file, right after saving it.
                    RefreshRelationToCaseFile(caseFile);
                    success = true;

                }
                catch (Exception ex)
                {
                    // A DMS exception becomes a warning for this file, and the method returns
                    // normally. Anything else propagates to ExecuteMasterDataTransfer.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory, transferResult, ex, caseFile.GetBez(ResourceDataManager));
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory, transferResult, success, caseFile.GetBez(ResourceDataManager));
                }
                // IST-Wert setzen
                transferResult.AddResult(transferSingleResult);
                return transferResult;
            }
        }

        public string CaseFileListToXml(IEnumerable<ICaseFile> caseFileList)
        {
            // Wraps each ICaseFile in a CaseFileXml and serializes the result as a
            // List<CaseFileXml> document into a string. A null input produces the serialization of
            // an empty list rather than an error. SaveCaseFilePackageAsXml passes this string to
            // SaveCaseFiles.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.CaseFileListToXml, Namespace.TraceCategory, this))
            {
                string result;
                IList<CaseFileXml> caseFileForXmlList = new List<CaseFileXml>();
                if (caseFileList == null)
                {
                    caseFileList = new List<ICaseFile>(0);
                }

                foreach (var caseFileDto in caseFileList)
                {
                    var caseFileForXml = new CaseFileXml(caseFileDto);
                    caseFileForXmlList.Add(caseFileForXml);
                }

                try
                {
                    using (var writer = new StringWriter(CultureInfo.InvariantCulture))
                    {
                        var xmlSettings = new XmlWriterSettings();
                        // Without a declaration the string starts directly with the root element.
                        // Turning off character checking lets the writer emit characters outside
                        // the XML character range instead of throwing, so one such character in a
                        // case file does not fail a whole group.
                        xmlSettings.OmitXmlDeclaration = true;
                        xmlSettings.CheckCharacters = false;

                        var xmlns = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                        // adding its default xsi and xsd namespace declarations to the root
                        // element.
                        xmlns.Add("", "");

                        var serializerXml = new XmlSerializer(typeof(List<CaseFileXml>));
                        XmlWriter xmlWriter = XmlWriter.Create(writer, xmlSettings);
                        serializerXml.Serialize(xmlWriter, caseFileForXmlList, xmlns);
                        result = writer.ToString();
                    }
                }
                catch (Exception ex)
                {
                    // Non-system failures are rethrown as a business exception that carries the
                    // original as its inner exception. SaveCaseFilePackageAsXml catches that
                    // exception and handles it as a failed group.
                    DmsRecorder.RecordError(Reasons.ErrorPropagation, OpCodes.CaseFileMasterDataTransferManagerModule.CaseFileListToXml, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;
                    throw new DmsAppComponentsBusinessException("Error while generate xml for caseFiles.", ex);
                }

                return result;
            }
        }

        /// <summary>
        /// Überprüft, ob der Benutzer den Wartebildschirm beendet.
        /// </summary>
        /// <param name="waitingDialog"></param>
        /// <param name="transferResult"></param>
        /// <returns>True wenn der Benutzer den Dialog verlassen inkl. Result</returns>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            // Without a dialog there is no token, so the transfer can never be cancelled. On
            // cancellation the result code becomes UserCancelled. That later stops
            // SetCaseFileSyncDate and SetPropertyTransAllCaseFilesOk from storing their dates,
            // because both require a success code.
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested)
                {
                    transferResult.ResultCode = ResultCode.UserCancelled;
                    return true;
                }
            }
            return false;
        }

        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
        {
            // Every progress update goes through this guard, so all transfer paths also run with a
            // null dialog.
            if (waitDialog == null)
                return;

            waitDialog.SubStatusText = subText;
        }

        #endregion

        #region private methods

        private void RefreshRelationToCaseFile(ICaseFile caseFile)
        {
            // Called only from the single-file path. The order side is refreshed first, and the
            // case file's redundant order relation is refreshed after it, so the second step sees
            // the updated order relation.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.RefreshRelationToCaseFile, Namespace.TraceCategory, this))
            {
                OrderPersistenceService.RefreshRelationToCaseFile(caseFile);
                // Nur der Auftrag hat Bezug zur letzten Akte -> letzte Akte updaten
                CaseFilePersistenceService.RefreshRedundantRelationOrderForCaseFile(caseFile);
            }
        }

        private void RefreshRelationToCaseFiles()
        {
            // Bulk counterpart of RefreshRelationToCaseFile, called once from the finally block of
            // TransferMultipleCaseFile rather than per file. It takes no case file, so it is not
            // limited to the files saved in this run.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.RefreshRelationToCaseFiles, Namespace.TraceCategory, this))
            {
                OrderPersistenceService.RefreshRelationToCaseFiles();
            }
        }

        private TransferResult TransferAllCaseFiles(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            // Reads every case file in packages of the configured size and writes them via
            // TransferCaseFiles. Only this full transfer stamps the TransAllCaseFilesOk property
            // afterwards.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferAllCaseFiles, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();
                int caseFilePackageSize = GetAverageCaseFilePackageSize();

                // Read
                string progressTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, progressTextRead);
                // A default CancellationToken can never be cancelled, so without a dialog the
                // reader runs to the end.
                var cancellationToken = waitingDialog?.CancellationToken ?? new CancellationToken();

                // Lesen von Anwalt Online
                using (ICaseFilePackageReader caseFilePackageReader = LawyerDataProvider.GetCaseFilesAllAsPackages(caseFilePackageSize, cancellationToken))
                {
                    // Write
                    string progressTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    var transferResultWriteAllByPackages = TransferCaseFiles(waitingDialog, progressTextRead, progressTextWrite, caseFilePackageReader, dataTransferOptions ,dataTransferResult);
                    transferResult.AddResult(transferResultWriteAllByPackages);
                }

                // Runs after the reader has been disposed. It stores the date only when the
                // accumulated result code is still Success.
                SetPropertyTransAllCaseFilesOk(transferResult);
                return transferResult;
            }
        }

        private TransferResult TransferAllCaseFileFilterActiveCaseFile(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            // Same package flow as TransferAllCaseFiles, but with the active-files reader and its
            // own progress texts. It does not set TransAllCaseFilesOk, although TransferCaseFiles
            // may still advance the sync date.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferAllCaseFileFilterActiveCaseFile, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                int caseFilePackageSize = GetAverageCaseFilePackageSize();

                // Read
                string progressTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_Active_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, progressTextRead);
                var cancellationToken = waitingDialog?.CancellationToken ?? new CancellationToken();

                // Lesen von Anwalt Online
                using (ICaseFilePackageReader caseFilePackageReader = LawyerDataProvider.GetCaseFilesFilterActiveCaseFilesAsPackages(caseFilePackageSize, cancellationToken))
                {
                    // Write
                    string progressTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_FilterActiveCaseFile_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    var transferResultWriteByPackages = TransferCaseFiles(waitingDialog, progressTextRead, progressTextWrite, caseFilePackageReader, dataTransferOptions, dataTransferResult);
                    transferResult.AddResult(transferResultWriteByPackages);
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Übernimmt Akten (und Aktenzeichen) vom cdbase aus seit dem letztem Übernahmezeitpunkt bis jetzt.
        /// </summary>
        /// <returns></returns>
        private TransferResult TransferChangedCaseFiles(IWaitDialog waitingDialog, DateTime caseFileSyncDate, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            // The stored sync date is passed to the reader as the lower bound. TransferCaseFiles
            // may afterwards replace it with this run's start time.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferChangedCaseFiles, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                int caseFilePackageSize = GetAverageCaseFilePackageSize();

                // Read
                string progressTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_Changed_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, progressTextRead);
                var cancellationToken = waitingDialog?.CancellationToken ?? new CancellationToken();

                // Lesen von Anwalt Online
                using (ICaseFilePackageReader caseFilePackageReader = LawyerDataProvider.GetCaseFilesFilterChangedCaseFilesAsPackages(caseFileSyncDate, caseFilePackageSize, cancellationToken))
                {
                    // Write
                    string progressTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_AllChanged_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    var transferResultWriteChangedByPackages = TransferCaseFiles(waitingDialog, progressTextRead, progressTextWrite, caseFilePackageReader,  dataTransferOptions ,dataTransferResult);
                    transferResult.AddResult(transferResultWriteChangedByPackages);
                }

                return transferResult;
            }
        }

        private TransferResult TransferSpecificCaseFiles(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles, Namespace.TraceCategory, this))
            {
                // Starts as Success, so warnings for unknown GUIDs or failed files are recorded
                // against a successful baseline. A null or empty GUID list is reported as 0 of 0
                // and returns at once.
                var transferResult = new TransferResult(ResultCode.Success);
                int countSuccessful = 0;

                var caseFileGuidList = dataTransferOptions.FilterCaseFiles.SearchGuidList;
                if (caseFileGuidList == null)
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles, Namespace.TraceCategory, transferResult, 0, 0, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile");
                    return transferResult;
                }

                // The cast avoids a copy when the caller already passed an array. The array is
                // used several times below: for the list, the provider call and the missing-GUID
                // check.
                var caseFileGuidArray = (caseFileGuidList as Guid[]) ?? caseFileGuidList.ToArray();

                IList<Guid> searchGuids = new List<Guid>(caseFileGuidArray);
                if (!searchGuids.Any())
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles, Namespace.TraceCategory, transferResult, 0, 0, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile");
                    return transferResult;
                }

                string progressText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_SpecificGuids_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, progressText);
                var cancellationToken = waitingDialog?.CancellationToken ?? new CancellationToken();

                // The provider returns only the files it found. The result is materialized once
                // because the missing-GUID protocol, the reference transfer and the save loop each
                // enumerate it.
                IEnumerable<ICaseFile> caseFileList = LawyerDataProvider.GetCaseFilesHavingGuids(caseFileGuidArray, cancellationToken);
                var caseFileArray = caseFileList as ICaseFile[] ?? caseFileList.ToArray();

                // Example: five GUIDs requested and three found produce two read warnings here.
                // The counts below then report successes out of three, the number found rather
                // than the number requested.
                CreateProtokollForNotExistingGuids(transferResult, caseFileGuidArray, caseFileArray);

                // Dieser Zähler zählt die Anzahl der bearbeiteten Akten.
                int actCounter = 0;
                int countMaxTotal = caseFileArray.Count();

                // Referenced clients and orders are transferred for the whole found set before the
                // first file is saved, the same step TransferCaseFiles performs per package.
                TranserReferencedDataFromPackage(waitingDialog, caseFileArray, dataTransferOptions, dataTransferResult);
                
                string progressTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_SpecificGuids_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                foreach (var caseFile in caseFileArray)
                {
                    try
                    {
                        // A cancel stops the loop before the next file is saved. Files already
                        // saved stay saved, and the counts below are still protocolled.
                        if (CheckWaitingCanceled(waitingDialog, transferResult))
                            break;

                        actCounter = actCounter + 1;
                        // The progress text is the resource text followed by the counter. For
                        // example, the second of three found files shows "2 von 3".
                        SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", progressTextWrite, actCounter, countMaxTotal));
               
                        SaveCaseFileAndCaseFileReferenceToDms(caseFile, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                        countSuccessful++;

                    }
                    catch (Exception ex)
                    {
                        // A per-file DMS exception becomes a warning naming the file, and the loop
                        // continues with the next one. Any other exception aborts the whole
                        // transfer.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles, Namespace.TraceCategory, transferResult, ex, caseFile.GetBez(ResourceDataManager));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles, Namespace.TraceCategory, transferResult, countSuccessful, countMaxTotal, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile");

                return transferResult;
            }
        }

        private void CreateProtokollForNotExistingGuids(TransferResult transferResult, IEnumerable<Guid> searchGuids, IEnumerable<ICaseFile> caseFileList)
        {
            // Writes one read warning for each requested GUID that has no matching case file.
            // Nothing is written when the case file list is null or no GUIDs were requested.
            if (caseFileList == null)
                return;

            var caseFileGuidArray = (searchGuids as Guid[]) ?? searchGuids.ToArray();

            if (searchGuids == null || !caseFileGuidArray.Any())
                return;

            //Initialisieren der Liste
            IList<Guid> resultGuids = new List<Guid>();

            //Für das Ergebnis keine leeren Guids zulassen
            foreach (ICaseFile caseFile in caseFileList)
            {
                // Found files with an empty or unparsable GUID are left out, so a requested
                // Guid.Empty is always reported as not found.
                Guid itemGuid;
                if (Guid.TryParse(caseFile.Guid, out itemGuid) && itemGuid != Guid.Empty)
                {
                    resultGuids.Add(itemGuid);
                }
            }

            //Jetzt extra Protokollzeilen für ein warning erstellen
            bool found;
            // Each requested GUID is searched linearly among the found ones. A missing GUID that
            // was requested twice produces two warnings.
            foreach (Guid searchItemGuid in caseFileGuidArray)
            {
                found = false;
                foreach (Guid itemGuid in resultGuids)
                {
                    //Akte gefunden 
                    if (itemGuid.Equals(searchItemGuid))
                    {
                        found = true;
                        break;
                    }
                }

                //Akte nicht gefunden -> Warnung für unbekannte GUID erzeugen 
                if (!found)
                {
                    // No exception is attached. The item name comes from GetBez(Guid), which uses
                    // the same resource format as single case files.
                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObjectRead(OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles, Namespace.TraceCategory, transferResult, null, GetBez(searchItemGuid));

                }

            }
        }

        private string GetBez(Guid caseFileGuid)
        {
            // string.Format inserts the GUID's default text form, 32 hex digits with hyphens, into
            // the placeholder of the item-name resource.
            string resourceFormat = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCaseFile", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(resourceFormat, caseFileGuid);
        }

        private string GetBez(FilterCaseFiles filter)
        {
            // A null filter yields an empty name. Otherwise the register number is used when it
            // has non-blank text, and the GUID is used in all other cases, even when that GUID is
            // empty.
            if (filter == null)
                return string.Empty;

            string resourceFormat = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCaseFile", "Torderel.PeldeRel.AppComponents.Resources");
            string result;
            if (!string.IsNullOrWhiteSpace(filter.SearchRegisterNr))
            {
                result = string.Format(resourceFormat, filter.SearchRegisterNr);

            }
            else
            {
                result = string.Format(resourceFormat, filter.SearchGuid);
            }

            return result;
        }

        private TransferResult TransferCaseFiles(IWaitDialog waitingDialog, string waitingSubTextRead, string waitingSubTextWrite, ICaseFilePackageReader caseFilePackageDataReader, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles, Namespace.TraceCategory, this))
            {

                // Shared writer for all package readers. It loops over packages until
                // GetNextPackage returns null, resolving references and saving each file either
                // through the XML bulk path or one at a time. It then protocols the counts and may
                // advance the sync date. Because it starts from Success, only warnings, errors or
                // cancellation change the code.
                TransferResult transferResult = new TransferResult(ResultCode.Success);

                // Taken before the first package is read, so records changed while this run is in
                // progress are not older than the stored sync date. A later changed-since run
                // reads them again.
                var startTime = DateTime.Now;

                SetWaitingSubText(waitingDialog, waitingSubTextRead);
                // Erste Akten-Package lesen
                var caseFileList = caseFilePackageDataReader.GetFirstPackage();
                // A null first package becomes an empty list, so the loop still runs once and
                // calls GetNextPackage. A reader that delivers nothing finishes when that call
                // returns null.
                if (caseFileList == null)
                {
                    caseFileList = new List<ICaseFile>(0);
                }

                // The mode and both totals are read once per reader. countMaxTotal drives the "n
                // von total" progress display and, together with countMaxTotalNo, the sync date
                // decision in SetCaseFileSyncDate.
                var caseFilXmlMode = TransferCaseFileAsXml();
                int countMaxTotal = caseFilePackageDataReader.GetTotalCaseFileCount();
                int countMaxTotalNo = caseFilePackageDataReader.GetTotalCaseFileCountNo();
                int countSuccessful = 0;
                int actCounter = 0;

                if (caseFilXmlMode)
                {
                    // OptimierungXML: Erzeugung abhängig von QualifierEigenschaften[CaseFilePackSizeXml] PAKETE/XML
                    var caseFileGroupXmlCount = PackageSizeXml();
                    // progressTextWrite keeps the caller's per-file text for the counter display.
                    // waitingSubTextWrite is replaced by the XML text that is shown during each
                    // group save.
                    var progressTextWrite = waitingSubTextWrite;
                    waitingSubTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_AsXml_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    while (caseFileList != null)
                    {
                        IEnumerable<ICaseFile> caseFileArray = caseFileList as ICaseFile[] ?? caseFileList.ToArray();
                        // Clients and orders referenced by this package are transferred before the
                        // package's case files are resolved below.
                        TranserReferencedDataFromPackage(waitingDialog, caseFileArray, dataTransferOptions, dataTransferResult);

                        // XML-Daten holen
                        IList<ICaseFile> caseFileForXmlList = new List<ICaseFile>(caseFileGroupXmlCount);
                        int caseFileForXmlListCounter = 0;
                        foreach (var caseFile in caseFileArray)
                        {
                            try
                            {
                                if (CheckWaitingCanceled(waitingDialog, transferResult))
                                    break;

                                actCounter = actCounter + 1;
                                SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", progressTextWrite, actCounter, countMaxTotal));
                                // Unlike the per-file path, this step only applies references and
                                // defaults. There is no lookup or comparison against existing DMS
                                // rows; the resolved file is queued for the XML save.
                                SetActualReferencedDataAndDefaults(caseFile, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);

                                caseFileForXmlList.Add(caseFile);
                                caseFileForXmlListCounter++;

                                if (caseFileForXmlListCounter >= caseFileGroupXmlCount)
                                {
                                    // A full group is serialized and saved, and the returned count
                                    // replaces countSuccessful. A fresh list with the same
                                    // capacity starts the next group.
                                    countSuccessful = SaveCaseFilePackageAsXml(waitingDialog, waitingSubTextWrite, caseFileForXmlList, countSuccessful, transferResult);
                                    caseFileForXmlList = new List<ICaseFile>(caseFileGroupXmlCount);
                                    caseFileForXmlListCounter = 0;
                                }

                            }
                            catch (Exception ex)
                            {
                                // If resolving a file's references fails, the file is left out of
                                // the group and a warning is recorded. Only DMS exceptions are
                                // absorbed this way.
                                if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                                {
                                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles, Namespace.TraceCategory, transferResult, ex, caseFile.GetBez(ResourceDataManager));
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                        // Saves the partial group left at the end of the package. After a cancel,
                        // this also saves the files collected before the break.
                        if (caseFileForXmlList.Any())
                        {
                            countSuccessful = SaveCaseFilePackageAsXml(waitingDialog, waitingSubTextWrite, caseFileForXmlList, countSuccessful, transferResult);
                        }

                        // The inner break only leaves the foreach. Cancellation is checked again
                        // here to leave the package loop without reading another package.
                        if (CheckWaitingCanceled(waitingDialog, transferResult))
                            break;

                        SetWaitingSubText(waitingDialog, waitingSubTextRead);

                        // Nächstes Akten-Package lesen
                        caseFileList = caseFilePackageDataReader.GetNextPackage();
                    }
                }
                else
                {
                    // Per-file mode: each file is compared with the DMS and inserted or updated
                    // together with its reference. It is counted only after both writes have
                    // succeeded.
                    while (caseFileList != null)
                    {
                        IEnumerable<ICaseFile> caseFileArray = caseFileList as ICaseFile[] ?? caseFileList.ToArray();
                        TranserReferencedDataFromPackage(waitingDialog, caseFileArray, dataTransferOptions, dataTransferResult);
                        foreach (var caseFile in caseFileArray)
                        {
                            try
                            {
                                if (CheckWaitingCanceled(waitingDialog, transferResult))
                                    break;

                                actCounter = actCounter + 1;
                                SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubTextWrite, actCounter, countMaxTotal));

                                SaveCaseFileAndCaseFileReferenceToDms(caseFile, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                                countSuccessful++;
                            }
                            catch (Exception ex)
                            {
                                if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                                {
                                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles, Namespace.TraceCategory, transferResult, ex, caseFile.GetBez(ResourceDataManager));
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }

                        if (CheckWaitingCanceled(waitingDialog, transferResult))
                            break;

                        SetWaitingSubText(waitingDialog, waitingSubTextRead);

                        // Nächstes Akten-Package lesen
                        caseFileList = caseFilePackageDataReader.GetNextPackage();
                    }

                }
                // countSuccessful can be below countMaxTotal after warnings or a cancel, and the
                // protocol receives both values, for example 49998 of 50000.
                ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles, Namespace.TraceCategory, transferResult, countSuccessful, countMaxTotal, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile");

                // Runs even after cancellation. SetCaseFileSyncDate refuses to store the date
                // unless the result has a success code and both totals match.
                SetCaseFileSyncDate(transferResult, startTime, countMaxTotal, countMaxTotalNo);

                return transferResult;
            }
        }

        private int SaveCaseFilePackageAsXml(IWaitDialog waitingDialog, string waitingSubTextWrite, IList<ICaseFile> caseFileForXmlList, int countSuccessful, TransferResult transferResult)
        {
            // Serializes one group and saves it with a single SaveCaseFiles call. The running
            // success count grows by the group size only when the save returns normally, so no
            // file in a failed group is counted.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFilePackageAsXml, Namespace.TraceCategory, this))
            {
                string result = string.Empty;
                try
                {
                    SetWaitingSubText(waitingDialog, waitingSubTextWrite);
                    result = CaseFileListToXml(caseFileForXmlList);
                    CaseFilePersistenceService.SaveCaseFiles(result, "transferxml");
                    countSuccessful += caseFileForXmlList.Count;
                }
                catch (Exception ex)
                {
                    // On failure, the XML held so far is dumped before the exception is
                    // classified. If serialization itself failed, result still holds its initial
                    // value.
                    MasterDataTransferHelper.DumpXml("CaseFileXml", result, ex);
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        // A failed group is recorded as an error rather than a warning, with a
                        // literal message instead of a resource key. The caller then continues
                        // with the next group or package.
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles, Namespace.TraceCategory, transferResult, ex, null, "Schwerer Fehler bei der Übernahme der Akten!");
                    }
                    else
                    {
                        throw;
                    }
                }
                return countSuccessful;
            }
        }

        private void TranserReferencedDataFromPackage(IWaitDialog waitingDialog,IEnumerable<ICaseFile> caseFileList, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            // Transfers the clients and orders that the given case files point to, in bulk. This
            // happens only when the client or order option is on together with its
            // ReferencingSelectedCaseFile filter; with neither, the method returns without reading
            // the files.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TranserReferencedDataFromPackage, Namespace.TraceCategory, this))
            {
                //Wenn keine Akte
                if (caseFileList == null)
                    return;

                //Prüfen, ob eine Transferfilter aktiv sind die bezugenehmend für caseFile sind.
                bool transferClient = false;
                bool transferOrder = false;

                if (dataTransferOptions.Clients && dataTransferOptions.FilterClients.ReferencingSelectedCaseFile)
                    transferClient = true;

                if (dataTransferOptions.Orders && dataTransferOptions.FilterOrders.ReferencingSelectedCaseFile)
                    transferOrder = true;

                if (!transferClient && !transferOrder)
                    return;

                //----------------------------------------------------------Mandanten/Aufträge auflisten:

                IList<Guid> clientGuidList = new List<Guid>();
                IList<string> orderYearNumberList = new List<string>();
                // Client GUIDs that are blank or fail Guid.TryParse are skipped, and duplicates
                // are dropped by a Contains check before adding. Each key therefore appears once
                // per package.
                foreach (ICaseFile caseFile in caseFileList)
                {
                    if (transferClient)
                    {
                        string clientGuidString = caseFile.Client.Guid;
                        var clientGuid = Guid.Empty;
                        if (!string.IsNullOrWhiteSpace(clientGuidString) && Guid.TryParse(clientGuidString, out clientGuid))
                        {
                            if (!clientGuidList.Contains(clientGuid))
                                clientGuidList.Add(clientGuid);
                        }
                    }

                    // Orders are keyed by year number rather than by GUID, and blank year numbers
                    // are skipped.
                    if (transferOrder && !string.IsNullOrWhiteSpace(caseFile.Order.YearNumber))
                    {
                        string orderYearNumber = caseFile.Order.YearNumber;
                        if (!string.IsNullOrWhiteSpace(orderYearNumber))
                        {
                            if (!orderYearNumberList.Contains(orderYearNumber))
                                orderYearNumberList.Add(orderYearNumber);
                        }
                    }
                }
                //----------------------------------------------------------Mandanten/Aufträge transferieren:

                if (clientGuidList.Count > 0)
                {
                    // Each cache manager call receives the distinct keys of the whole set at once.
                    // For example, 500 files that share 40 clients lead to a single transfer of 40
                    // client GUIDs.
                    MasterDataTransferCacheManager.TransferClients(waitingDialog, clientGuidList, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                }

                if (orderYearNumberList.Count > 0)
                {
                    MasterDataTransferCacheManager.TransferOrders(waitingDialog, orderYearNumberList, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);

                }
            }
        }

        private void SaveCaseFileAndCaseFileReferenceToDms(ICaseFile caseFile, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileAndCaseFileReferenceToDms, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(caseFile, "caseFile");

                // The reference is saved from the DMS entity returned by SaveCaseFileToDms, not
                // from the incoming file. After an update or insert it carries the copied
                // reference data; after an equal comparison it carries the stored reference.
                ICaseFile caseFileEntity = SaveCaseFileToDms(caseFile, refreshDataFromDataProvider, dataTransferResult);
                SaveCaseFileReferenceToDms(caseFileEntity);

            }
        }

        /// <summary>
        /// Beschafft die Akte und CaseFileReference aus dem Lieferpaket, alle anderen Referenzdaten inkl. CaseFileReference.CompanyLocation.
        /// </summary>
        /// <param name="caseFile"></param>
        private void SetActualReferencedDataAndDefaults(ICaseFile caseFile, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            //Nicht bezugsgeprüft
            caseFile.Company = MasterDataTransferCacheManager.GetCompanyByGuid(caseFile.Company.Guid, refreshDataFromDataProvider);

            //Bezugsprüfung
            caseFile.Branch = MasterDataTransferCacheManager.GetBranchByGuid(caseFile.Branch.Guid);

            //Bezugsprüfung
            string clientGuid = caseFile.Client.Guid;
            // Every lookup here rewrites the incoming caseFile in place, and SaveCaseFileToDms or
            // the XML path then uses it. A blank client GUID skips the lookup. Whatever client
            // results, one with a blank GUID is replaced by the advocate default client.
            if (!string.IsNullOrWhiteSpace(clientGuid))
            {
                IClient client = MasterDataTransferCacheManager.GetClientByGuid(clientGuid, refreshDataFromDataProvider, dataTransferResult);
                caseFile.Client = client;
            }

            if (string.IsNullOrWhiteSpace(caseFile.Client.Guid))
                caseFile.Client = AdvocateDefaultClient;

            //Bezugsprüfung
            string orderYearNumber = caseFile.Order.YearNumber;
            // Orders follow the same pattern, keyed by year number: resolve the order when a year
            // number is present, and fall back to AdvocateDefaultOrder when the resulting order
            // has no year number.
            if (!string.IsNullOrWhiteSpace(orderYearNumber))
            {
                IOrder order = MasterDataTransferCacheManager.GetOrderByYearNumber(orderYearNumber, refreshDataFromDataProvider, dataTransferResult);
                caseFile.Order = order;
            }

            //Bezugsprüfung
            if (string.IsNullOrWhiteSpace(caseFile.Order.YearNumber))
                caseFile.Order = AdvocateDefaultOrder;

            //Bezugsprüfung
            string unitNumber = caseFile.UnitNumber;
            // The unit is kept only if the text of the cached unit's Number equals the file's unit
            // number under ordinal comparison. For example, "07" against a Number whose text is
            // "7" does not match, so both unit fields are cleared.
            IUnit unit = MasterDataTransferCacheManager.GetUnitByNumber(unitNumber, refreshDataFromDataProvider);
            if (unit != null && String.CompareOrdinal((unit.Number).ToString(), unitNumber) == 0)
            {
                caseFile.UnitName = unit.Name;
            }
            else
            {
                caseFile.UnitNumber = null;
                caseFile.UnitName = null;
            }

            //Bezugsprüfung
            string accountingClerkGuid = caseFile.AccountingClerkGuid;

            // The clerk is looked up with the cached format type. A miss clears the GUID and name
            // and sets the number to 0, so no unresolved clerk is stored.
            IClerk clerk = MasterDataTransferCacheManager.GetClerkByGuidFromDataProvider(GetFormatTypeResponsibleEmployeeOrPartner(), accountingClerkGuid);
            if (clerk != null)
            {
                caseFile.AccountingClerkNumber = clerk.Number;
                caseFile.AccountingClerkName = clerk.Name;
            }
            else
            {
                caseFile.AccountingClerkGuid = null;
                caseFile.AccountingClerkNumber = 0;
                caseFile.AccountingClerkName = null;
            }

            //Bezugsprüfung
            string partnerGuid = caseFile.PartnerGuid;

            // The partner uses the same clerk lookup and clearing rules as the accounting clerk.
            IClerk partner = MasterDataTransferCacheManager.GetClerkByGuidFromDataProvider(GetFormatTypeResponsibleEmployeeOrPartner(), partnerGuid);
            if (partner != null)
            {
                caseFile.PartnerNumber = partner.Number;
                caseFile.Partner = partner.Name;
            }
            else
            {
                caseFile.PartnerGuid = null;
                caseFile.PartnerNumber = 0;
                caseFile.Partner = null;
            }
        }

        private ICaseFile SaveCaseFileToDms(ICaseFile caseFile, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileToDms, Namespace.TraceCategory, this))
            {
                // The number is read before references are resolved and serves as the key for
                // finding an existing DMS case file. Matching is by number, not GUID, and on
                // update the stored GUID is overwritten by the source GUID.
                string number = caseFile.CaseFileReference.Number;

                SetActualReferencedDataAndDefaults(caseFile, refreshDataFromDataProvider, dataTransferResult);

                ICaseFile caseFileFromDms = GetCaseFileByNumber(number);
                if (caseFileFromDms != null)
                {
                    // Only a difference according to CaseFileEqualityComparer triggers
                    // UpdateCaseFile. An equal file is logged as unchanged and returned as stored.
                    if (!caseFileFromDms.EqualsTo(caseFile, CaseFileEqualityComparer))
                    {
                        // Update - wenn kein Unterschied, dann kann auch kein Update durchgeführt werden.
                        SetRelevantData(caseFileFromDms, caseFile);
                   

                        CaseFilePersistenceService.UpdateCaseFile(caseFileFromDms);
                        DmsRecorder.RecordInformation(Reasons.StateInformation, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileToDms, Namespace.TraceCategory, "Update CaseFile: {0}", number);

                    }
                    else
                    {
                        DmsRecorder.RecordInformation(Reasons.StateInformation, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileToDms, Namespace.TraceCategory, "No Change in CaseFile: {0}", number);

                    }
                }
                else
                {
                    // A new DTO from DmsServiceProvider is filled from the incoming file and
                    // inserted. This new object, not the incoming one, is returned.
                    caseFileFromDms = DmsServiceProvider.GetDto<ICaseFile>();
                    SetRelevantData(caseFileFromDms, caseFile);
                   

                    CaseFilePersistenceService.InsertCaseFile(caseFileFromDms);
                    DmsRecorder.RecordInformation(Reasons.StateInformation, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileToDms, Namespace.TraceCategory, "Insert CaseFile: {0}", number);

                }

                return caseFileFromDms;
            }
        }

        private void SaveCaseFileReferenceToDms(ICaseFile caseFile)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileReferenceToDms, Namespace.TraceCategory, this))
            {
                //Untersuchung nach Insert oder Update
                ICaseFileReference sourceCaseFileRef = caseFile.CaseFileReference;
                // The reference is keyed by NumberReference. A blank value means the reference is
                // neither inserted nor updated, although the case file itself was already saved.
                string numberRef = sourceCaseFileRef.NumberReference;
                if (!string.IsNullOrWhiteSpace(numberRef))
                {
                    //CaseFileRef in DMS suchen
                    ICaseFileReference targetCaseFileRef = CaseFileReferencePersistenceService.GetCaseFileReferenceByNumberReference(numberRef);
                    // Same insert-or-update scheme as SaveCaseFileToDms, using
                    // CaseFileReferenceEqualityComparer to skip the write when nothing differs.
                    if (targetCaseFileRef != null)
                    {
                        //GefundeneAkte managen:
                        if (!targetCaseFileRef.EqualsTo(sourceCaseFileRef, CaseFileReferenceEqualityComparer))
                        {
                            // Update - wenn kein Unterschied, dann kann auch kein Update durchgeführt werden.
                            SetRelevantDataToCaseFileReference(targetCaseFileRef, sourceCaseFileRef);
                            CaseFileReferencePersistenceService.UpdateCaseFileReference(targetCaseFileRef);
                            DmsRecorder.RecordInformation(Reasons.StateInformation, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileReferenceToDms, Namespace.TraceCategory, "Update CaseFileReference: {0}", numberRef);
                        }
                        else
                        {
                            DmsRecorder.RecordInformation(Reasons.StateInformation, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileReferenceToDms, Namespace.TraceCategory, "No Change in CaseFileReference: {0}", numberRef);
                        }
                    }
                    else
                    {
                        //Insert CaseFileRef
                        targetCaseFileRef = DmsServiceProvider.GetDto<ICaseFileReference>();
                        SetRelevantDataToCaseFileReference(targetCaseFileRef, sourceCaseFileRef);
                        CaseFileReferencePersistenceService.InsertCaseFileReference(targetCaseFileRef);
                        DmsRecorder.RecordInformation(Reasons.StateInformation, OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileReferenceToDms, Namespace.TraceCategory, "Insert CaseFileReference: {0}", numberRef);
                    }

                }
            }
        }

        private void SetPropertyTransAllCaseFilesOk(TransferResult transferResult)
        {
            // Stores the current time in the property TransAllCaseFilesOk only when the full
            // transfer ended with exactly Success; SuccessArchiveRelated does not qualify here. A
            // DMS failure becomes a warning that carries the property name as a format argument.
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.SetPropertyTransAllCaseFilesOk, Namespace.TraceCategory, Namespace.TraceCategory, this))
            {
                try
                {
                    if (transferResult.ResultCode == ResultCode.Success)
                    {
                        PropertyPersistenceService.SetPropertyDateTimeNow("TransAllCaseFilesOk");
                    }
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.CaseFileMasterDataTransferManagerModule.SetPropertyTransAllCaseFilesOk, Namespace.TraceCategory, transferResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_SetPropertyOk_Error", ex, false, new object[] { "TransAllCaseFilesOk" });
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        private void SetCaseFileSyncDate(TransferResult transferResult, DateTime dateTimeStartTransfer, int countTotal, int countTotalNo)
        {

            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.SetCaseFileSyncDate, Namespace.TraceCategory, this))
            {
                try
                {
                    // Both totals from the reader must match, and the result must be Success or
                    // SuccessArchiveRelated. For example, totals of 50000 and 50000 with Success
                    // store the start time, while UserCancelled or unequal totals only log the
                    // values.
                    if (countTotal == countTotalNo && (transferResult.ResultCode == ResultCode.Success || transferResult.ResultCode == ResultCode.SuccessArchiveRelated))
                    {
                        SysTorderelPersistenceService.UpdateCaseFileSyncDate(dateTimeStartTransfer);
                    }
                    else
                    {
                        recordScope.RecordInformation("CaseFileSyncDate not updated to sysdatev. ResultCode: {0}, CountTotal: {1}, CountTotalNo: {2},", transferResult.ResultCode, countTotal, countTotalNo);
                    }
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.CaseFileMasterDataTransferManagerModule.SetCaseFileSyncDate, Namespace.TraceCategory, transferResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_SetCaseFileSyncDate_Error", ex);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        private ICaseFile GetCaseFileByNumber(string number)
        {
            // SaveCaseFileToDms treats a null result as "not yet in the DMS" and inserts a new
            // case file.
            using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.CaseFileMasterDataTransferManagerModule.GetCaseFileByNumberWithGuids, Namespace.TraceCategory, this))
            {
                return CaseFilePersistenceService.GetCaseFileByNumber(number);
            }
        }

        /// <summary>
        /// Übernimmt fallweise nur die Akten-Referenz-Felder, die sich von der RDS-Lieferung/Akte unterscheiden.
        /// </summary>
        /// <param name="target">Ziel-Akte aus DMS</param>
        /// <param name="source">Quell-Akte aus RDS-Lieferung</param>
        private void SetRelevantDataToCaseFileReference(ICaseFileReference target, ICaseFileReference source)
        {
            using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.CaseFileMasterDataTransferManagerModule.SetRelevantDataToCaseFileReference, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // Every written reference is marked as modified by "transfer" and has
                // SysIndexState reset to 0 before the data fields are copied.
                target.SysModifyUser = "transfer";
                target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

                TransferCaseFileReferenceData(target, source);
            }
        }

        /// <summary>
        /// Übernimmt fallweise nur die Akten-Felder, die sich von der RDS-Lieferung/Akte unterscheiden.
        /// </summary>
        /// <param name="target">Ziel-Akte aus DMS</param>
        /// <param name="source">Quell-Akte aus RDS-Lieferung</param>
        private void SetRelevantData(ICaseFile target, ICaseFile source)
        {
            using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.CaseFileMasterDataTransferManagerModule.SetRelevantData, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // Each listed field is assigned unconditionally; the only difference check is the
                // equality comparison made before this call. Order, Company, Branch and Client are
                // assigned as object references, taken from the source after
                // SetActualReferencedDataAndDefaults resolved them.
                target.SysModifyUser = "transfer";
                target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

                // The reference fields go through the same helper as in
                // SetRelevantDataToCaseFileReference, so both paths copy an identical field set.
                TransferCaseFileReferenceData(target.CaseFileReference, source.CaseFileReference);
                
                target.CastOff = source.CastOff;
                target.Guid = source.Guid;
                target.ProjectNumber = source.ProjectNumber;
                target.Order = source.Order;
                target.UnitNumber = source.UnitNumber;
                target.UnitName = source.UnitName;
                target.AccountingClerkGuid = source.AccountingClerkGuid;
                target.AccountingClerkNumber = source.AccountingClerkNumber;
                target.AccountingClerkName = source.AccountingClerkName;
                target.PartnerGuid = source.PartnerGuid;
                target.PartnerNumber = source.PartnerNumber;
                target.Partner = source.Partner;
                target.Company = source.Company;
                target.Branch = source.Branch;
                target.Client = source.Client;
            }
        }

        private void TransferCaseFileReferenceData(ICaseFileReference target, ICaseFileReference source)
        {
            // Number and NumberReference are copied as well, so the keys that SaveCaseFileToDms
            // and SaveCaseFileReferenceToDms search by come from the source. A reference field not
            // listed here is not transferred.
            target.CompanyLocation = source.CompanyLocation;
            target.CurrentNumber = source.CurrentNumber;
            target.Location = source.Location;
            target.NumberReference = source.NumberReference;
            target.Reference = source.Reference;
            target.RegisterNumber = source.RegisterNumber;
            target.Rubrum = source.Rubrum;
            target.Year = source.Year;
            target.Number = source.Number;
        }

        private bool TransferCaseFileAsXml()
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFileAsXml, Namespace.TraceCategory, this))
            {
                try
                {
                    // The default argument is 1, so XML mode is on when the property yields 1; any
                    // other value, such as 0 or 2, selects per-file saving. A read failure is
                    // wrapped in a business exception, which leaves TransferCaseFiles after the
                    // first package is read but before any file is written.
                    int propValue = PropertyPersistenceService.GetProperty("TransCaseFileXml", MasterDataTransferConsts.TransferCaseFileXmlDefault);
                    bool useXmlMode = (propValue == 1);
                    recordScope.SetScopeReturnValue(useXmlMode);
                    return useXmlMode;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFileAsXml, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;
                    throw new DmsAppComponentsBusinessException("Value 'TransCaseFileXml' could not be read from table 'u_dms_eigenschaften'!", ex);
                }

            }
        }

        private int PackageSizeXml()
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, this))
            {
                try
                {
                    // Group size for one XML document and one SaveCaseFiles call, with 10000
                    // passed as the default argument. See the grouping in TransferCaseFiles for
                    // how the value is applied.
                    int propValue = PropertyPersistenceService.GetProperty("CaseFilePackSizeXml", MasterDataTransferConsts.DefaultCaseFilePackSizeXml);
                    recordScope.SetScopeReturnValue(propValue);
                    return propValue;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;
                    throw new DmsAppComponentsBusinessException("Value 'CaseFilePackSizeXml' could not be read from table 'u_dms_eigenschaften'!", ex);
                }
            }
        }

        private int GetAverageCaseFilePackageSize()
        {

            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.GetAverageCaseFilePackageSize, Namespace.TraceCategory, this))
            {
                try
                {
                    // Package size passed to every package reader, with 50000 as the default
                    // argument. A read failure is wrapped the same way as for the XML settings and
                    // stops the transfer before any reader is opened.
                    int propValue = PropertyPersistenceService.GetProperty("CaseFilePackSize", MasterDataTransferConsts.AverageCaseFilePackSize);
                    recordScope.SetScopeReturnValue(propValue);
                    return propValue;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.Trace, OpCodes.CaseFileMasterDataTransferManagerModule.GetAverageCaseFilePackageSize, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;
                    throw new DmsAppComponentsBusinessException("Case file package size could not be read from table 'u_dms_eigenschaften'!", ex);
                }
            }
        }

        private FormatTypeResponsibleEmployeeOrPartner GetFormatTypeResponsibleEmployeeOrPartner()
        {
            // The configuration is read once per manager. The clerk cache preload and every clerk
            // or partner lookup then use this same value.
            if (!_formatTypeResponsibleEmployeeOrPartner.HasValue)
            {
                _formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
            }
            return _formatTypeResponsibleEmployeeOrPartner.Value;
        }

        /// <summary>
        /// Loaded on the first fallback and cached. Because of the ??, a null from
        /// GetAdvocateDefault leads to a new query on every access.
        /// </summary>
        private IOrder AdvocateDefaultOrder { get { return _advocateDefaultOrder ?? (_advocateDefaultOrder = OrderPersistenceService.GetAdvocateDefault()); } }

        /// <summary>
        /// Same lazy caching as AdvocateDefaultOrder, used when a case file ends up with a client
        /// that has a blank GUID.
        /// </summary>
        private IClient AdvocateDefaultClient { get { return _advocateDefaultClient ?? (_advocateDefaultClient = ClientPersistenceService.GetAdvocateDefault()); } }

        #endregion
    }
}
