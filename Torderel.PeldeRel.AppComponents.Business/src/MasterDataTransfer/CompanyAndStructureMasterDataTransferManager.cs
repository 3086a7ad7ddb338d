/*
 * Copies companies and their branches, subject groups and cost centres from a company data
 * provider into persistence services. The public entry point checks the options and then either
 * reads one company by Guid or number, or reads all companies. For each source company it loads
 * the stored copy, or creates a new DTO if none exists. It merges the source fields and child
 * lists into that copy, updates or inserts the company, and inserts any children that were never
 * stored. Client, order and case file records are then refreshed. Progress and cancellation go
 * through an optional wait dialog, and every outcome is written to the shared TransferResult
 * through the protocol manager.
 */
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Registered as the implementation of ICompanyAndStructureMasterDataTransferManager. All
    /// collaborators except the work item are resolved lazily from that work item's services, so
    /// the only constructor dependency is the WorkItem.
    /// </summary>
    [Torderel.Framework.PlugInModel.Service(typeof(ICompanyAndStructureMasterDataTransferManager))]
    public sealed class CompanyAndStructureMasterDataTransferManager : ICompanyAndStructureMasterDataTransferManager
    {
        #region Private fields

        /// <summary>
        /// Source of every service that the lazy properties below resolve; set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly WorkItem workItem;
        private IResourceDataManager _resourceDataManager;
        private ICompanyDataProvider _companyDataProvider;
        private ICompanyPersistenceService _companyPersistenceService;
        private IBranchPersistenceService _branchPersistenceService;
        private ISubjectGroupPersistenceService _subjectGroupPersistenceService;
        private ICostCentrePersistenceService _costCentrePersistenceService;
        private IClientPersistenceService _clientPersistenceService;
        private IOrderPersistenceService _orderPersistenceService;
        private ICaseFilePersistenceService _caseFilePersistenceService;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
        /// <summary>
        /// Equals default(DateTime), i.e. DateTime.MinValue; IsNewDto compares child time stamps
        /// against it to detect records that were never stored.
        /// </summary>
        private readonly DateTime emptyDateTime = new DateTime();

        #endregion Private fields

        #region Construction and Initializazion

        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyAndStructureMasterDataTransferManager"/> class.
        /// </summary>
        /// <param name="workItem">The Work item.</param>
        public CompanyAndStructureMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>
        /// Each of these properties resolves its service on first access and caches it in the
        /// matching backing field, so later accesses reuse the same instance instead of querying
        /// the work item again.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get { return this._resourceDataManager ?? (this._resourceDataManager = this.workItem.Services.Get<IResourceDataManager>(true)); }
        }

        private ICompanyDataProvider CompanyDataProvider
        {
            get { return this._companyDataProvider ?? (this._companyDataProvider = this.workItem.Services.Get<ICompanyDataProvider>(true)); }
        }

        private ICompanyPersistenceService CompanyPersistenceService
        {
            get { return this._companyPersistenceService ?? (this._companyPersistenceService = this.workItem.Services.Get<ICompanyPersistenceService>(true)); }
        }

        private IBranchPersistenceService BranchPersistenceService
        {
            get { return this._branchPersistenceService ?? (this._branchPersistenceService = this.workItem.Services.Get<IBranchPersistenceService>(true)); }
        }

        private ISubjectGroupPersistenceService SubjectGroupPersistenceService
        {
            get { return this._subjectGroupPersistenceService ?? (this._subjectGroupPersistenceService = this.workItem.Services.Get<ISubjectGroupPersistenceService>(true)); }
        }

        private ICostCentrePersistenceService CostCentrePersistenceService
        {
            get { return this._costCentrePersistenceService ?? (this._costCentrePersistenceService = this.workItem.Services.Get<ICostCentrePersistenceService>(true)); }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get { return this._clientPersistenceService ?? (this._clientPersistenceService = this.workItem.Services.Get<IClientPersistenceService>(true)); }
        }

        private IOrderPersistenceService OrderPersistenceService
        {
            get { return this._orderPersistenceService ?? (this._orderPersistenceService = this.workItem.Services.Get<IOrderPersistenceService>(true)); }
        }

        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get { return this._caseFilePersistenceService ?? (this._caseFilePersistenceService = this.workItem.Services.Get<ICaseFilePersistenceService>(true)); }
        }
        /// <summary>
        /// Writes headers, warnings, errors and counts into the protocol and into the
        /// TransferResult that the transfer methods pass around.
        /// </summary>
        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return this._protocolMasterDataTransferManager ?? (this._protocolMasterDataTransferManager = this.workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        #endregion Construction and Initializazion

        #region Import Master Data

        /// <summary>
        /// Execute the master data transfer.
        /// </summary>
        /// <param name="waitingDialog">Contains the waiting dialog.</param>
        /// <param name="dataTransferOptions">Contains the transfer options.</param>
        /// <returns>Returns the transfer result.</returns>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions)
        {
            // The record scope wraps the whole transfer, including the single or multiple branch,
            // so both run inside it.
            using (DmsRecorder.RecordScope(Reasons.Application, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                // Only the options are guarded; a null wait dialog is allowed and is tolerated by
                // SetWaitingSubText and CheckWaitingCanceled.
                Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");

                var transferResult = new TransferResult();
                try
                {
                    // When company transfer is not selected, the result is returned as freshly
                    // constructed, with nothing logged.
                    if (!dataTransferOptions.CompaniesAndStructures)
                    {
                        return transferResult;
                    }

                    // SpecificCompany selects the single-company path; anything else falls through
                    // to the bulk path, where GetCompanyList only reads data when NoFilter is set.
                    if (dataTransferOptions.FilterCompaniesAndStructures.SpecificCompany)
                    {
                        // With neither a Guid nor a number there is nothing to look up, so the
                        // method returns without a protocol entry. This check uses IsNullOrEmpty,
                        // while GetCompany uses IsNullOrWhiteSpace. A number of only blanks
                        // therefore passes here, and GetCompany then returns null.
                        if (dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyGuid == Guid.Empty
                            && string.IsNullOrEmpty(dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyNumber))
                        {
                            return transferResult;
                        }
                        return TransferSingleCompany(waitingDialog, dataTransferOptions, transferResult);
                    }
                    return TransferMultipleCompanies(waitingDialog, dataTransferOptions, transferResult);
                }
                catch (PrivateInterface.DmsAppComponentsBusinessException exception)
                {
                    // Business exceptions are logged as an error on transferResult and swallowed,
                    // so the caller still receives a result instead of an exception.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_Result_Error");
                }
                catch (Exception exception)
                {
                    // Every other exception is logged the same way first. It is rethrown only when
                    // IsSystemException reports it; otherwise it ends in the returned result like
                    // a business exception.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_Result_Error");
                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }
                }
                // Reached only after a swallowed exception; the normal paths return from inside
                // the try.
                return transferResult;
            }
        }

        /// <summary>
        /// Transfers every company the provider returns, one by one. A DMS exception for one
        /// company becomes a warning and the loop continues. Any other exception ends the loop and
        /// propagates to ExecuteMasterDataTransfer.
        /// </summary>
        private TransferResult TransferMultipleCompanies(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Application, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferMultipleCompanies, null, Namespace.TraceCategory, this))
            {
                // GetCompanyList never returns null, but it may return an empty list after logging
                // a read error.
                var companies = GetCompanyList(waitingDialog, dataTransferOptions, transferResult);

                // Stops before writing when the result no longer allows work to continue, for
                // example after GetCompanyList recorded a read failure.
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                try
                {
                    var count = 0;
                    // Materialises the sequence once, so the count and the loop do not enumerate
                    // the provider's result twice. An existing array is reused as it is.
                    var companyList = companies as ICompany[] ?? (companies != null ? companies.ToArray() : new ICompany[0]);
                    var maxCount = companyList.Count();
                    var executedCount = 0;
                    // The resource text is a format string that receives the 1-based position and
                    // the total, e.g. the third of 10 companies is shown with 3 and 10.
                    string progressText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    foreach (var company in companyList)
                    {
                        try
                        {
                            // Cancellation is checked before each company, so the company in
                            // progress always finishes. After a break the counts are still logged
                            // below with the companies written so far.
                            if (CheckWaitingCanceled(waitingDialog, transferResult))
                            {
                                break;
                            }
                            // count is incremented before the Guid check, so companies skipped for
                            // an invalid Guid still advance the progress display.
                            count++;

                            this.SetWaitingSubText(waitingDialog, string.Format(progressText, count, maxCount));

                            Guid guid;
                            // A company whose Guid string does not parse is logged as a warning
                            // and skipped without touching storage; it is not added to
                            // executedCount.
                            if (!Guid.TryParse(company.Guid, out guid))
                            {
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferMultipleCompanies, Namespace.TraceCategory, transferResult, null, string.Format("Invalid Guid: {0} {1}", company.Guid, company.GetBez(ResourceDataManager)));
                                continue;
                            }

                            // executedCount only rises after the save returns. Example: 5
                            // companies, one with a bad Guid and one whose save throws a DMS
                            // exception, gives executedCount 3 and maxCount 5.
                            this.SaveCompanyAndStructuresToDms(guid, company);
                            executedCount++;
                        }
                        catch (Exception exception)
                        {
                            // Only exceptions classified as DMS exceptions are turned into
                            // per-company warnings. Anything else leaves the loop, skips the
                            // counts call and reaches the finally block.
                            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                            {
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferMultipleCompanies, Namespace.TraceCategory, transferResult, exception, company.GetBez(ResourceDataManager));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                    // Records executed against total. This call is skipped when a non-DMS
                    // exception escapes the loop.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferMultipleCompanies, Namespace.TraceCategory, transferResult, executedCount, maxCount, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCompany");
                }
                finally
                {
                    // The client, order and case file refresh runs once for all companies, in a
                    // finally block. It therefore also runs when an exception escapes, but only if
                    // the result already reports at least one successful item.
                    if (transferResult.CountSuccessful > 0)
                    {
                        RefreshRedundantRelationCompaniesAndStructures();
                    }
                }
                return transferResult;
            }
        }

        /// <summary>
        /// Transfers the one company selected by Guid or number. Unlike the bulk path, it refreshes
        /// the related client, order and case file records for just that company, right after
        /// saving it.
        /// </summary>
        private TransferResult TransferSingleCompany(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Application, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferSingleCompany, null, Namespace.TraceCategory, this))
            {
                var company = GetCompany(waitingDialog, dataTransferOptions, transferResult);
                // The lookup found nothing or failed. Since there is no company to name, the item
                // name is built from the filter values, and the transfer is logged as
                // unsuccessful.
                if (company == null)
                {
                    this.ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferSingleCompany, Namespace.TraceCategory, transferResult, writingSuccessful: false, itemName: GetBez(dataTransferOptions.FilterCompaniesAndStructures));
                    return transferResult;
                }

                // Checked after the null test, so a failed lookup is always logged as unsuccessful
                // before this check can stop the work.
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                var writingSuccessful = false;

                try
                {
                    string progressText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_SingleTransfer_ProgressProgress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, progressText);

                    Guid guid;
                    // An unparsable Guid produces a warning, and writingSuccessful stays false, so
                    // the finally block logs the item as not written.
                    if (!Guid.TryParse(company.Guid, out guid))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferSingleCompany, Namespace.TraceCategory, transferResult, null, string.Format("Invalid Guid: {0} {1}", company.Guid, company.GetBez(ResourceDataManager)));
                    }
                    else
                    {
                        // The save comes first and the refresh second, so the refresh sees the
                        // stored company data.
                        this.SaveCompanyAndStructuresToDms(guid, company);
                        RefreshRedundantRelationCompanyAndStructures(company);
                        // Set only after both the save and the refresh return. A DMS exception in
                        // the refresh is therefore reported as unsuccessful even though the
                        // company was already saved.
                        writingSuccessful = true;
                    }
                }
                catch (Exception exception)
                {
                    // DMS exceptions become a warning for this company; all other exceptions are
                    // rethrown after the finally block has logged the outcome.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferSingleCompany, Namespace.TraceCategory, transferResult, exception, company.GetBez(ResourceDataManager));
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    // Always records the single-item outcome, including when an exception is being
                    // rethrown, using the company's own display name.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferSingleCompany, Namespace.TraceCategory, transferResult, writingSuccessful, company.GetBez(ResourceDataManager));
                }
                return transferResult;
            }
        }

        /// <summary>
        /// Builds a display name for a company that could not be loaded, from the search values in
        /// the filter. It returns an empty string when the filter is null.
        /// </summary>
        private string GetBez(FilterCompaniesAndStructures filter)
        {
            if (filter == null)
            {
                return string.Empty;
            }

            var templateSingleCompany = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCompany", "Torderel.PeldeRel.AppComponents.Resources");

            string itemName;
            // The number wins when it contains any non-blank character; otherwise the Guid is
            // formatted, which is Guid.Empty when only a blank number was given.
            if (!string.IsNullOrWhiteSpace(filter.SearchCompanyNumber))
            {
                itemName = string.Format(templateSingleCompany, filter.SearchCompanyNumber);
            }    
            else
            {
                itemName = string.Format(templateSingleCompany, filter.SearchCompanyGuid);
            }
            return itemName;
        }

        /// <summary>
        /// Reads all companies with their structures when the filter is NoFilter. In every other
        /// case the list stays unset, and an empty list is returned.
        /// </summary>
        private IEnumerable<ICompany> GetCompanyList(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Application, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.GetCompanyList, null, Namespace.TraceCategory, this))
            {
                IEnumerable<ICompany> companyList = null;
                try
                {
                    // The protocol header and the read progress text are written before the
                    // provider call, so they appear even if the read fails.
                    if (dataTransferOptions.FilterCompaniesAndStructures.NoFilter)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CompanyAndStructure_Header_All");
                        string progressText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, progressText);
                        companyList = CompanyDataProvider.GetAllCompaniesAndStructures();
                    }
                }
                catch (Exception exception)
                {
                    // A DMS read failure is logged as an error on transferResult and leaves
                    // companyList null, which becomes an empty list below. Other exceptions
                    // propagate.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.GetCompanyList, Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Result_Error");
                    }
                    else
                    {
                        throw;
                    }
                }
                // Callers can rely on a non-null sequence; null from the provider and a failed
                // read both become an empty list.
                if (companyList == null)
                {
                    companyList = new List<ICompany>();
                }
                return companyList;
            }
        }

        /// <summary>
        /// Loads one company with its structures. It returns null when SpecificCompany is off, when
        /// neither search value is usable, when the provider finds nothing, or when a DMS exception
        /// was logged.
        /// </summary>
        private ICompany GetCompany(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Application, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.GetCompany, null, Namespace.TraceCategory, this))
            {
                ICompany company = null;
                try
                {
                    if (dataTransferOptions.FilterCompaniesAndStructures.SpecificCompany)
                    {
                        // The Guid takes precedence; the number is used only when the Guid is
                        // empty and the number contains non-blank characters.
                        if (dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyGuid != Guid.Empty)
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CompanyAndStructure_Header_Specific_Single");
                            string progressText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, progressText);
                            company = CompanyDataProvider.GetCompanyAndStructuresByGuid(dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyGuid);
                        }
                        else if (!string.IsNullOrWhiteSpace(dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyNumber))
                        {
                            // The same header and progress text as in the Guid branch, so the
                            // protocol looks the same whichever key was used.
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CompanyAndStructure_Header_Specific_Single");
                            string progressText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, progressText);
                            company = CompanyDataProvider.GetCompanyAndStructuresByNumber(dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyNumber);
                        }
                    }
                }
                catch (Exception exception)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        // Logged as a read error on transferResult; the null company then makes
                        // TransferSingleCompany log the item as unsuccessful.
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.GetCompany, Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Result_Error");
                    }
                    else
                    {
                        throw;
                    }
                }
                return company;
            }
        }

        /// <summary>
        /// Writes one source company into storage, matched by the parsed Guid. Both branches merge
        /// the source with SetRelevantData, write the company, and then insert the children that
        /// were never stored. Only the lookup and the choice of update or insert differ.
        /// </summary>
        private void SaveCompanyAndStructuresToDms(Guid guid, ICompany company)
        {
            ICompany dmsCompany = CompanyPersistenceService.GetCompanyByGuid(guid);
            if (dmsCompany != null)
            {
                // The stored company's children are loaded before the merge, so that
                // SetRelevantData can match source children to stored ones by Guid instead of
                // adding duplicates. The returned instance replaces dmsCompany.
                dmsCompany = CompanyPersistenceService.FillStructures(dmsCompany);
                this.SetRelevantData(dmsCompany, company);
                CompanyPersistenceService.UpdateCompany(dmsCompany);
                // Runs after the company is written and only inserts children that IsNewDto
                // selects. Stored children changed by the merge are not written by this method.
                this.InsertRelatedChilds(dmsCompany);
            }
            else
            {
                // No stored company has this Guid, so a new DTO is created and filled; all of its
                // children come from the merge and are candidates for insertion.
                dmsCompany = DmsServiceProvider.GetDto<ICompany>();
                this.SetRelevantData(dmsCompany, company);
                CompanyPersistenceService.InsertCompany(dmsCompany);
                this.InsertRelatedChilds(dmsCompany);
            }
        }

        /// <summary>
        /// Decides whether a child was created during the merge and was never stored. It returns
        /// false for null. It returns true only when the child has no identifier and no SysRowId,
        /// its time stamp equals default(DateTime), and its Modified flag is set.
        /// </summary>
        private bool IsNewDto(IDmsBaseDto dmsBaseDto, string identifier, string sysRowId, DateTime sysTimeStamp)
        {
            if (dmsBaseDto == null)
            {
                return false;
            }

            // A child loaded from storage normally carries an identifier, a row id or a time
            // stamp, so failing any of these four conditions keeps it out of the insert lists.
            if (string.IsNullOrWhiteSpace(identifier)
                    && string.IsNullOrWhiteSpace(sysRowId)
                    && DateTime.Equals(this.emptyDateTime, sysTimeStamp)
                    && dmsBaseDto.Modified)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Inserts the new branches, subject groups and cost centres of a company that has just
        /// been written. Each collection is filtered through IsNewDto first, and only then are the
        /// collected children inserted, so no insert runs while a child collection is still being
        /// enumerated.
        /// </summary>
        private void InsertRelatedChilds(ICompany dmsCompany)
        {
            var branches = new List<IBranch>();
            foreach (IBranch branch in dmsCompany.Branches)
            {
                var identifier = branch.Identifier;
                var sysRowId = branch.SysRowId;
                var sysTimeStamp = branch.SysTimeStamp;
                if (this.IsNewDto(branch, identifier, sysRowId, sysTimeStamp))
                {
                    branches.Add(branch);
                }
            }
            
            if (branches.Count > 0)
            {
                foreach (var branch in branches)
                {
                    // The modifying user is set again immediately before the insert, so every
                    // inserted child carries "transfer" regardless of how it was filled.
                    branch.SysModifyUser = "transfer";
                    this.BranchPersistenceService.InsertBranch(branch);
                }
            }

            // Subject groups follow the same two steps as branches: collect the new ones, then
            // insert each with the transfer user.
            var subjectGroups = new List<ISubjectGroup>();
            foreach (ISubjectGroup subjectGroup in dmsCompany.SubjectGroups)
            {
                var identifier = subjectGroup.Identifier;
                var sysRowId = subjectGroup.SysRowId;
                var sysTimeStamp = subjectGroup.SysTimeStamp;
                if (this.IsNewDto(subjectGroup, identifier, sysRowId, sysTimeStamp))
                {
                    subjectGroups.Add(subjectGroup);
                }
            }
            if (subjectGroups.Count > 0)
            {
                foreach (var subjectGroup in subjectGroups)
                {
                    subjectGroup.SysModifyUser = "transfer";
                    this.SubjectGroupPersistenceService.InsertSubjectGroup(subjectGroup);
                }
            }

            // Cost centres are handled last, with the same collect-then-insert steps.
            var costCentres = new List<ICostCentre>();
            foreach (ICostCentre costCentre in dmsCompany.CostCentres)
            {
                var identifier = costCentre.Identifier;
                var sysRowId = costCentre.SysRowId;
                var sysTimeStamp = costCentre.SysTimeStamp;
                if (this.IsNewDto(costCentre, identifier, sysRowId, sysTimeStamp))
                {
                    costCentres.Add(costCentre);
                }
            }
            if (costCentres.Count > 0)
            {
                foreach (var costCentre in costCentres)
                {
                    costCentre.SysModifyUser = "transfer";
                    this.CostCentrePersistenceService.InsertCostCentre(costCentre);
                }
            }
        }

        /// <summary>
        /// Returns true and sets ResultCode.Cancel once the dialog's cancellation token is
        /// signalled. Without a dialog the transfer can never be cancelled here.
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested)
                {
                    transferResult.ResultCode = ResultCode.Cancel;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Updates the dialog's secondary status line and does nothing when no dialog is given, so
        /// the transfer can run without a user interface.
        /// </summary>
        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
        {
            if (waitDialog == null)
            {
                return;
            }
            waitDialog.SubStatusText = subText;
        }

        /// <summary>
        /// Lets the client, order and case file services update the company and structure data they
        /// hold for this one company, in that order.
        /// </summary>
        private void RefreshRedundantRelationCompanyAndStructures(ICompany company)
        {
            using (DmsRecorder.RecordScope(Reasons.Application, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.RefreshRedundantRelationCompanyAndStructures, null, Namespace.TraceCategory, this))
            {
                this.ClientPersistenceService.RefreshRedundantRelationCompanyAndStructures(company);
                this.OrderPersistenceService.RefreshRedundantRelationCompanyAndStructures(company);
                this.CaseFilePersistenceService.RefreshRedundantRelationCompanyAndStructures(company);
            }
        }

        /// <summary>
        /// Bulk counterpart of the single-company refresh, without a company argument; the
        /// multiple-company transfer calls it once after its loop.
        /// </summary>
        private void RefreshRedundantRelationCompaniesAndStructures()
        {
            using (DmsRecorder.RecordScope(Reasons.Application, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.RefreshRedundantRelationCompaniesAndStructures, null, Namespace.TraceCategory, this))
            {
                this.ClientPersistenceService.RefreshRedundantRelationCompaniesAndStructures();
                this.OrderPersistenceService.RefreshRedundantRelationCompaniesAndStructures();
                this.CaseFilePersistenceService.RefreshRedundantRelationCompaniesAndStructures();
            }
        }

        /// <summary>
        /// Merges a source company into a stored or newly created target. Guid, Number and Name are
        /// copied, and the branch, subject group and cost centre lists are merged by Guid. Both
        /// arguments must be non-null; Guard checks them before anything is changed.
        /// </summary>
        private void SetRelevantData(ICompany target, ICompany source)
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // Marks the company as modified by "transfer", the same user name the child copies
                // and inserts use.
                target.SysModifyUser = "transfer";
                target.Guid = source.Guid;
                target.Number = source.Number;
                target.Name = source.Name;
                // The indicator is overwritten with "0" on every transferred company, whatever
                // value the stored copy had before.
                target.MainIndicator = "0";
                // The three child merges are independent of each other; each only reads the source
                // company's matching list.
                this.TranserRelevantBranchData(target, source);
                this.TranserRelevantSubjectGroupData(target, source);
                this.TranserRelevantCostCentreData(target, source);
            }
        }

        /// <summary>
        /// Merges the source branches into the target's branch list. Children are matched by Guid:
        /// matches are updated in place and unmatched source branches are appended as new DTOs.
        /// Target branches with no source counterpart are kept, never removed.
        /// </summary>
        private void TranserRelevantBranchData(ICompany target, ICompany source)
        {
            // With no source branches, the target list is left exactly as it was, including a null
            // list.
            if (source.Branches == null || !source.Branches.Any())
            {
                return;
            }

            // The target list is copied into a new List and assigned back, so that new branches
            // can be appended whatever collection type the target held before.
            var targetBranchList = target.Branches != null ? new List<IBranch>(target.Branches) : new List<IBranch>();
            target.Branches = targetBranchList;

            foreach (var sourceBranch in source.Branches)
            {
                bool createdNew = true;
                // The inner loop does not stop at the first match. If several target branches
                // share a Guid, each one receives the source data, and none of them is appended.
                // Example: source Guid A, with two targets having Guid A, updates both.
                foreach (IBranch targetBranch in targetBranchList)
                {
                    if (targetBranch.Guid.GuidEquals(sourceBranch.Guid))
                    {
                        this.TranserRelevantBranchData(targetBranch, sourceBranch);
                        createdNew = false;
                    }
                }

                // No target branch had this Guid, so a fresh DTO is filled and appended. IsNewDto
                // later selects it for insertion because it has no identifier, row id or time
                // stamp.
                if (createdNew)
                {
                    var newTargetBranch = DmsServiceProvider.GetDto<IBranch>();
                    this.TranserRelevantBranchData(newTargetBranch, sourceBranch);
                    // The new branch points at the target company, so that it is inserted with
                    // that company as its parent.
                    newTargetBranch.Company = target;
                    targetBranchList.Add(newTargetBranch);
                }
            }
        }

        /// <summary>
        /// Same merge as for branches, applied to cost centres: update Guid matches in place,
        /// append new DTOs for the rest, and keep unmatched targets.
        /// </summary>
        private void TranserRelevantCostCentreData(ICompany target, ICompany source)
        {
            if (source.CostCentres == null || !source.CostCentres.Any())
            {
                return;
            }

            var targetCostCentreList = target.CostCentres != null ? new List<ICostCentre>(target.CostCentres) : new List<ICostCentre>();
            target.CostCentres = targetCostCentreList;

            foreach (var sourceCostCentre in source.CostCentres)
            {
                bool createdNew = true;
                foreach (ICostCentre targetCostCentre in targetCostCentreList)
                {
                    if (targetCostCentre.Guid.GuidEquals(sourceCostCentre.Guid))
                    {
                        this.TranserRelevantCostCentreData(targetCostCentre, sourceCostCentre);
                        createdNew = false;
                    }
                }

                if (createdNew)
                {
                    var newTarget = DmsServiceProvider.GetDto<ICostCentre>();
                    this.TranserRelevantCostCentreData(newTarget, sourceCostCentre);
                    newTarget.Company = target;
                    targetCostCentreList.Add(newTarget);
                }
            }
        }

        /// <summary>
        /// Same merge as for branches, applied to subject groups, with every target sharing a Guid
        /// updated and unmatched source entries appended.
        /// </summary>
        private void TranserRelevantSubjectGroupData(ICompany target, ICompany source)
        {
            if (source.SubjectGroups == null || !source.SubjectGroups.Any())
            {
                return;
            }

            var targetSubjectGroupList = target.SubjectGroups != null ? new List<ISubjectGroup>(target.SubjectGroups) : new List<ISubjectGroup>();
            target.SubjectGroups = targetSubjectGroupList;

            foreach (var sourceSubjectGroup in source.SubjectGroups)
            {
                bool createdNew = true;
                foreach (ISubjectGroup targetSubjectGroup in targetSubjectGroupList)
                {
                    if (targetSubjectGroup.Guid.GuidEquals(sourceSubjectGroup.Guid))
                    {
                        this.TranserRelevantSubjectGroupData(targetSubjectGroup, sourceSubjectGroup);
                        createdNew = false;
                    }
                }

                if (createdNew)
                {
                    var newTarget = DmsServiceProvider.GetDto<ISubjectGroup>();
                    this.TranserRelevantSubjectGroupData(newTarget, sourceSubjectGroup);
                    newTarget.Company = target;
                    targetSubjectGroupList.Add(newTarget);
                }
            }
        }

        /// <summary>
        /// Copies Guid, Number and Name from the source child's company into the object referenced
        /// by target.Company. No child is reassigned to a different company. Both children must
        /// already reference a company.
        /// </summary>
        private void TranserRelevantCompanyData(IBranch target, IBranch source)
        {
            target.Company.Guid = source.Company.Guid;
            target.Company.Number = source.Company.Number;
            target.Company.Name = source.Company.Name;
        }

        private void TranserRelevantCompanyData(ISubjectGroup target, ISubjectGroup source)
        {
            target.Company.Guid = source.Company.Guid;
            target.Company.Number = source.Company.Number;
            target.Company.Name = source.Company.Name;
        }

        private void TranserRelevantCompanyData(ICostCentre target, ICostCentre source)
        {
            target.Company.Guid = source.Company.Guid;
            target.Company.Number = source.Company.Number;
            target.Company.Name = source.Company.Name;
        }

        /// <summary>
        /// Copies one branch's fields into the target and stamps it with the transfer user. It then
        /// copies the owning company's identity through the matching TranserRelevantCompanyData
        /// overload.
        /// </summary>
        private void TranserRelevantBranchData(IBranch target, IBranch source)
        {
            target.SysModifyUser = "transfer";
            // SysIndexState is reset to 0 on every merged child; the subject group and cost centre
            // copies below do the same.
            target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            this.TranserRelevantCompanyData(target, source);
        }

        private void TranserRelevantSubjectGroupData(ISubjectGroup target, ISubjectGroup source)
        {
            target.SysModifyUser = "transfer";
            target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            this.TranserRelevantCompanyData(target, source);
        }

        private void TranserRelevantCostCentreData(ICostCentre target, ICostCentre source)
        {
            target.SysModifyUser = "transfer";
            target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            this.TranserRelevantCompanyData(target, source);
        }

        #endregion Import Master Data
    }
}
