/*
 * Reads and writes company records through a data-model access object for ICompany and turns
 * data-layer failures into DmsBusinessException, keeping the original as the inner exception. The
 * data access object and the branch, subject group and cost centre services are resolved from the
 * work item's service container on first use and cached in fields, so the constructor only stores
 * the work item. Every single-company lookup goes through ReadSingle with a condition that
 * SysIndexState is below 65000. The two Fill methods call the three structure services in turn,
 * assign their results onto the given company and return that same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// Registered against ICompanyPersistenceService, so consumers obtain it through that interface
    /// rather than the concrete type.
    /// </summary>
    [Service(typeof(ICompanyPersistenceService))]
    public sealed class CompanyPersistenceService : ICompanyPersistenceService
    {
        /// <summary>
        /// WorkItem of the CompanyPersistenceService object.
        /// </summary>
        private readonly WorkItem _workItem;

        /// <summary>
        /// Data model access service of the CompanyPersistenceService object.
        /// </summary>
        private IDmsDataModelAccessService _dataModelAccessService;

        /// <summary>
        /// CompanyDataModelAccess of the CompanyPersistenceService object.
        /// </summary>
        private IDmsDataModelAccess<ICompany> _companyDataModelAccess;

        /// <summary>
        /// BranchPersistenceService of the CompanyPersistenceService object.
        /// </summary>
        private IBranchPersistenceService _branchPersistenceService;

        /// <summary>
        /// SubjectGroupPersistenceService of the CompanyPersistenceService object.
        /// </summary>
        private ISubjectGroupPersistenceService _subjectGroupPersistenceService;

        /// <summary>
        /// CostCentrePersistenceService of the CompanyPersistenceService object.
        /// </summary>
        private ICostCentrePersistenceService _costCentrePersistenceService;

        /// <summary>
        /// Initializes a new instance of the <cref>CompanyPersistenceService</cref> type.
        /// </summary>
        /// <param name="workItem">Working context</param>
        public CompanyPersistenceService([ServiceDependency] WorkItem workItem)
        {
            // Only the work item is kept here; every other dependency is looked up lazily through
            // the properties below, so none of them has to exist when this object is built.
            _workItem = workItem;
        }

        /// <summary>
        /// Gets the data model access service.
        /// </summary>
        private IDmsDataModelAccessService DataModelAccessService
        {
            // The ?? assignment resolves the service once and stores it, so later reads reuse the
            // cached instance instead of querying the container again.
            get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>(true)); }
        }

        /// <summary>
        /// Gets the data model access of ICompany DMS objects .
        /// </summary>
        private IDmsDataModelAccess<ICompany> CompanyDataModelAccess
        {
            // Depends on DataModelAccessService, so the first read of this property may resolve
            // two services in sequence; the result is cached the same way.
            get { return _companyDataModelAccess ?? (_companyDataModelAccess = DataModelAccessService.AsDataModelAccess<ICompany>(null)); }
        }

        /// <summary>
        /// Gets the BranchPersistenceService.
        /// </summary>
        private IBranchPersistenceService BranchPersistenceService
        {
            // Cached after first use like the other dependencies; only FillStructures and
            // FillStructuresNonExistentGuids reach this and the two properties below.
            get { return _branchPersistenceService ?? (_branchPersistenceService = _workItem.Services.Get<IBranchPersistenceService>(true)); }
        }

        /// <summary>
        /// Gets the SubjectGroupPersistenceService.
        /// </summary>
        private ISubjectGroupPersistenceService SubjectGroupPersistenceService
        {
            get { return _subjectGroupPersistenceService ?? (_subjectGroupPersistenceService = _workItem.Services.Get<ISubjectGroupPersistenceService>(true)); }
        }

        /// <summary>
        /// Gets the CostCentrePersistenceService.
        /// </summary>
        private ICostCentrePersistenceService CostCentrePersistenceService
        {
            get { return _costCentrePersistenceService ?? (_costCentrePersistenceService = _workItem.Services.Get<ICostCentrePersistenceService>(true)); }
        }

        /// <summary>
        /// Gets all companies.
        /// </summary>
        /// <returns>All companies</returns>
        public IEnumerable<ICompany> GetCompanies()
        {
            try
            {
                // The null filter reads every company; unlike the single lookups, no SysIndexState
                // condition is applied, so records at 65000 or above are returned too.
                return CompanyDataModelAccess.Read(null);
            }
            catch (DmsDataAccessException exception)
            {
                // Only DmsDataAccessException is translated; any other exception type passes
                // through unchanged.
                throw new DmsBusinessException("Error while reading all companies.", exception);
            }
        }

        /// <summary>
        /// Gets the companies with non existent guids.
        /// </summary>
        /// <returns>The companies with non existent guids.</returns>
        public IEnumerable<ICompany> GetCompaniesNonExistentGuids()
        {
            IEnumerable<ICompany> result;
            try
            {
                // Matches a Guid that is null or exactly the empty string; a Guid holding only
                // spaces is not matched.
                result = CompanyDataModelAccess.Read(c => c.Guid == null || c.Guid == string.Empty);
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while reading companies whith non existing Guids.", exception);
            }

            // Returning after the try block gives the same result as returning inside it; any
            // translated error has already been thrown by this point.
            return result;
        }

        /// <summary>
        /// Gets the company.
        /// </summary>
        /// <param name="filterExpression">Filterexpression.</param>
        /// <returns>The company.</returns>
        public ICompany GetCompany(Expression<Func<ICompany, bool>> filterExpression)
        {
            try
            {
                // The caller's filter and the SysIndexState condition are both passed, so a record
                // that matches the filter but has state 65000 or higher is not returned.
                return CompanyDataModelAccess.ReadSingle(filterExpression, cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exception)
            {
                // Both catch blocks use the same message, so callers only ever see
                // DmsBusinessException whether the failure came from the query or from the data
                // layer.
                throw new DmsBusinessException("Error while reading single company.", exception);
            }
            //Sequence empty and sequence with more than one element
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while reading single company.", exception);
            }
        }

        /// <summary>
        /// Gets the company by identifier.
        /// </summary>
        /// <param name="identifier">Identifier of company.</param>
        /// <returns>company with id "identifier".</returns>
        public ICompany GetCompanyById(int identifier)
        {
            try
            {
                // The id test and the state test sit in one predicate; for identifier 42 a failure
                // reads "Error while reading company by identifier : 42".
                return CompanyDataModelAccess.ReadSingle((c => c.Identifier == identifier && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst));
            }
            catch (InvalidOperationException exception)
            {
                throw new DmsBusinessException("Error while reading company by identifier : " + identifier, exception);
            }
            //Sequence empty and sequence with more than one element
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while reading company by identifier : " + identifier, exception);
            }
        }

        /// <summary>
        /// Gets the company by guid.
        /// </summary>
        /// <param name="guid">Guid of company.</param>
        /// <returns>company with guid "guid".</returns>
        public ICompany GetCompanyByGuid(Guid guid)
        {
            try
            {
                // The Guid is compared as text in its default ToString form, lowercase hex with
                // hyphens such as "0f8fad5b-d9cb-469f-a165-70867728950e", so it matches only a
                // stored value with that exact spelling.
                return CompanyDataModelAccess.ReadSingle((c => c.Guid == guid.ToString() && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst));
            }
            catch (InvalidOperationException exception)
            {
                // The Guid is concatenated into the message in that same hyphenated form, which
                // lets the logged text be compared directly with the stored value.
                throw new DmsBusinessException("Error while reading company by guid : " + guid, exception);
            }
            //Sequence empty and sequence with more than one element
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while reading company by guid : " + guid, exception);
            }
        }

        /// <summary>
        /// Fills the structures for the given company.
        /// </summary>
        /// <param name="company">Company.</param>
        /// <returns>Company.</returns>
        public ICompany FillStructures(ICompany company)
        {
            // The check comes before any service is resolved, so a null company never triggers
            // lookups of the three structure services.
            Guard.ArgumentNotNull(company, "company");

            // The three assignments run in order and each one replaces the company's existing
            // collection; if a later call throws, the earlier properties have already been
            // overwritten on the caller's object.
            company.Branches = BranchPersistenceService.GetBranches(company);
            company.SubjectGroups = SubjectGroupPersistenceService.GetSubjectGroups(company);
            company.CostCentres = CostCentrePersistenceService.GetCostCentres(company);
            return company;
        }

        /// <summary>
        /// Fills the structures with non existent guids for the given company.
        /// </summary>
        /// <param name="company">Company.</param>
        /// <returns>Company.</returns>
        public ICompany FillStructuresNonExistentGuids(ICompany company)
        {
            Guard.ArgumentNotNull(company, "company");

            // Same sequence as FillStructures, but each service is asked only for the entries
            // whose Guid is missing, so the collections end up holding that subset rather than the
            // full structure.
            company.Branches = BranchPersistenceService.GetBranchesNonExistentGuids(company);
            company.SubjectGroups = SubjectGroupPersistenceService.GetSubjectGroupsNonExistentGuids(company);
            company.CostCentres = CostCentrePersistenceService.GetCostCentresNonExistentGuids(company);
            return company;
        }

        /// <inheritdoc/>
        public ICompany SaveCompany(ICompany company)
        {
            try
            {
                // The same instance that was passed in is returned, so any changes Save makes to
                // the object are visible to the caller through either reference.
                CompanyDataModelAccess.Save(company);
                return company;
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while saving a company.", exception);
            }
        }

        /// <inheritdoc/>
        public ICompany InsertCompany(ICompany company)
        {
            try
            {
                // Returns the passed instance as well, so any values the insert writes onto the
                // object can be read back from the result.
                CompanyDataModelAccess.Insert(company);
                return company;
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while inserting a company.", exception);
            }
        }

        /// <inheritdoc/>
        public void UpdateCompany(ICompany company)
        {
            try
            {
                // Unlike Save and Insert this returns nothing, and the caller keeps working with
                // its own reference.
                CompanyDataModelAccess.Update(company);
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while updating company.", exception);
            }
        }

    }
}
