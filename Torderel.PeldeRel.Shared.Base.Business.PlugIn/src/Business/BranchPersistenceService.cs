/*
 * Wraps the branch data-model access in a service that reads, inserts and saves IBranch records,
 * and hands guid cleanup to a consistency manager. Each dependency is fetched from the work item's
 * service collection the first time its property is read, then cached in a field, so the
 * constructor only stores the work item. Every public method makes one data-access call and
 * rethrows failures as DmsBusinessException with a message, keeping the original exception as the
 * inner one. The single-record lookups skip records whose SysIndexState is 65000 or higher.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Services.DomainModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Business
{
    /// <summary>
    /// Registers the class with the plug-in service model under IBranchPersistenceService, the
    /// interface it implements.
    /// </summary>
    [Framework.PlugInModel.Service(typeof(IBranchPersistenceService))]
    public sealed class BranchPersistenceService : IBranchPersistenceService
    {
        /// <summary>
        /// Sole source of dependencies; the three fields below stay null until their property is
        /// first read.
        /// </summary>
        private readonly WorkItem _workItem;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IBranch> _branchDataModelAccess;
        private IBranchDataConsistencyManager _branchDataConsistencyManager;

        public BranchPersistenceService([ServiceDependency]WorkItem workItem)
        {
            _workItem = workItem;
        }

        private IBranchDataConsistencyManager BranchDataConsistencyManager
        {
            get
            {
                // The null-coalescing assignment resolves the manager once and returns the cached
                // instance on later reads.
                return _branchDataConsistencyManager ?? (_branchDataConsistencyManager = _workItem.Services.Get<IBranchDataConsistencyManager>());
            }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>());
            }
        }

        private IDmsDataModelAccess<IBranch> BranchDataModelAccess
        {
            get
            {
                // Reading this property also resolves DataModelAccessService if it has not been
                // resolved yet.
                return _branchDataModelAccess ?? (_branchDataModelAccess = DataModelAccessService.AsDataModelAccess<IBranch>());
            }
        }


        public IEnumerable<IBranch> GetBranches()
        {
            try
            {
                // Passes null as the filter expression and returns whatever Read yields for it.
                return BranchDataModelAccess.Read(null);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading all branches.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading all branches.", ex);
            }
        }

        public IEnumerable<IBranch> GetBranches(ICompany company)
        {
            try
            {
                // Matches on Identifier values rather than object references, so a different
                // ICompany instance with the same identifier selects the same branches.
                IDmsDataModelAccessResult<IBranch> result = BranchDataModelAccess.ReadMultiple().Where(branch => branch.Company.Identifier == company.Identifier);

                return result.ResultSet;
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading branches for the company.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading branches for the company.", ex);
            }
        }


        public IEnumerable<IBranch> GetBranchesNonExistentGuids(ICompany company)
        {

            // Rejects a null company before any data access; this method wraps only
            // DmsDataAccessException, so an InvalidOperationException propagates unchanged.
            Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(company, "company");

            try
            {
                IDmsDataModelAccess<IBranch> dataModelAccess = BranchDataModelAccess;

                // Treats a null Guid and an empty Guid alike, so a branch of this company whose
                // Guid is "" is returned along with one whose Guid is null.
                return dataModelAccess.Read(c => (c.Company.Identifier == company.Identifier) && (c.Guid == null || c.Guid == string.Empty));

            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading branches whith non existing Guids ", ex);
            }
        }


        public IBranch GetBranch(System.Linq.Expressions.Expression<Func<IBranch, bool>> filterExpression)
        {
            try
            {
                IDmsDataModelAccess<IBranch> dataModelAccess = BranchDataModelAccess;
                // The caller's filter is joined by a second condition on SysIndexState, so a
                // matching record with state 64999 is found and one with state 65000 is not.
                return dataModelAccess.ReadSingle(filterExpression, cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading single branch.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading single branch.", ex);
            }

        }
        public IBranch GetBranchById(string identifier)
        {
            try
            {
                IDmsDataModelAccess<IBranch> dataModelAccess = BranchDataModelAccess;
                // The SysIndexState limit is part of the same predicate here, so a retired record
                // with this identifier is not returned.
                return dataModelAccess.ReadSingle(branch => branch.Identifier == identifier && branch.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading branch by identifier : " + identifier, ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading branch by identifier : " + identifier, ex);
            }
        }

        public IBranch GetBranchByGuid(Guid guid)
        {
            try
            {
                IDmsDataModelAccess<IBranch> dataModelAccess = BranchDataModelAccess;
                // The stored Guid is compared with guid.ToString(), which gives lowercase
                // hyphenated text, so a stored value in another case or format does not match.
                return dataModelAccess.ReadSingle(branch => branch.Guid == guid.ToString() && branch.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading branch by guid : " + guid, ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading branch by guid : " + guid, ex);
            }
        }

        public IBranch InsertBranch(IBranch branch)
        {
            try
            {
                BranchDataModelAccess.Insert(branch);
                // Returns the argument object itself rather than re-reading the inserted record.
                return branch;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting a branch.", ex);
            }
        }

        public IBranch SaveBranch(IBranch branch)
        {
            try
            {
                BranchDataModelAccess.Save(branch);
                // As with insert, the same object passed in is returned after Save.
                return branch;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while saving a branch.", ex);
            }
        }

        public void DeleteGuidForBranchMissingCompany()
        {
            try
            {
                // The consistency manager does the work; this method only rethrows its data-access
                // failures as a business exception.
                BranchDataConsistencyManager.DeleteGuidForBranchMissingCompany();
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while deleting the guids for branches with missing company.", ex);
            }
        }
    }
}
