/*
 * Exposes case file references to business callers: it reads all of them, reads one by number, by
 * number reference or by a caller's filter, and inserts, updates or saves one. Every method goes
 * through a typed accessor that is resolved lazily and then cached. That accessor comes from the
 * IDmsDataModelAccessService in the work item's services, so the first call resolves both services
 * and later calls reuse them. Single reads add a condition that SysIndexState is below 65000. Read
 * failures of either caught type, and write failures of type DmsDataAccessException, come back as
 * DmsBusinessException with the original as the inner exception.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// represents a case file reference persistence service.
    /// </summary>
    [Service(typeof(ICaseFileReferencePersistenceService))]
    public sealed class CaseFileReferencePersistenceService : ICaseFileReferencePersistenceService
    {
        /// <summary>
        /// Work item whose service collection supplies the data model access service; it is the
        /// only state set at construction.
        /// </summary>
        private readonly WorkItem _workItem;
        /// <summary>
        /// Caches for the resolved service and the typed accessor; both start null and are filled
        /// by the properties below on first use, so no lookup runs until a method is called.
        /// </summary>
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<ICaseFileReference> _CaseFileReferenceDataModelAccess;

        /// <summary>
        /// initializes a new instance.
        /// </summary>
        /// <param name="workItem">has to be unique</param>
        public CaseFileReferencePersistenceService([ServiceDependency] WorkItem workItem)
        {
            // Only stores the work item; resolving services is left to first use, so constructing
            // the service does not touch the work item's services.
            _workItem = workItem;
        }

        /// <summary>
        /// Gets the data model access service
        /// </summary>
        private IDmsDataModelAccessService DataModelAccessService
        {
            // The ?? assignment resolves once and reuses the result; if the lookup yields null,
            // nothing is cached and the next access tries again.
            get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>()); }
        }

        /// <summary>
        /// Gets the caseFileReference data model access service
        /// </summary>
        private IDmsDataModelAccess<ICaseFileReference> CaseFileReferenceDataModelAccess
        {
            // Built from DataModelAccessService, so the first access here can trigger both
            // lookups; all public methods go through this property.
            get { return _CaseFileReferenceDataModelAccess ?? (_CaseFileReferenceDataModelAccess = DataModelAccessService.AsDataModelAccess<ICaseFileReference>()); }
        }

        /// <summary>
        /// returns all case file references.
        /// </summary>
        /// <returns>
        /// list of case file references or empty list
        /// </returns>
        public IEnumerable<ICaseFileReference> GetCaseFileReferences()
        {
            try
            {
                // Returns whatever Read yields, with no SysIndexState condition, unlike the single
                // reads below.
                return CaseFileReferenceDataModelAccess.Read();
            }
            catch (InvalidOperationException ex)
            {
                // Both catch clauses rethrow with the same message and keep the original as the
                // inner exception, so callers of the read methods only need to handle
                // DmsBusinessException for these two cases.
                throw new DmsBusinessException("Error while reading all CaseFileReferences.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading all CaseFileReferences.", ex);
            }
        }

        public ICaseFileReference GetCaseFileReference(Expression<Func<ICaseFileReference, bool>> filterExpression)
        {
            try
            {
                // Passes the caller's filter to ReadSingle together with a second expression that
                // requires SysIndexState below 65000.
                return CaseFileReferenceDataModelAccess.ReadSingle(filterExpression, cfr => cfr.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading single case file reference.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading single case file reference.", ex);
            }
        }

        /// <summary>
        /// returns case file reference with number.
        /// </summary>
        /// <param name="number">the number of the case file reference to read</param>
        /// <returns>an case file reference</returns>
        public ICaseFileReference GetCaseFileReferenceByNumber(string number)
        {
            // The null check runs before the try block, so whatever it throws is not turned into a
            // DmsBusinessException.
            Guard.ArgumentNotNull(number, "number");
            try
            {
                // Matches on Number and requires SysIndexState below 65000: an entry with 64999
                // qualifies, one with 65000 does not.
                return CaseFileReferenceDataModelAccess.ReadSingle(c => c.Number == number && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading caseFileReference by number.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading caseFileReference by number.", ex);
            }
        }

        /// <summary>
        /// returns case file reference with number reference.
        /// </summary>
        /// <param name="numberReference">the numberReference of the case file reference to read</param>
        /// <returns>an case file reference</returns>
        public ICaseFileReference GetCaseFileReferenceByNumberReference(string numberReference)
        {
            Guard.ArgumentNotNull(numberReference, "numberReference");
            try
            {
                // Same pattern as the number lookup but on NumberReference; the guard again sits
                // outside the try.
                return CaseFileReferenceDataModelAccess.ReadSingle(c => c.NumberReference == numberReference && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading caseFileReference by numberReference.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading caseFileReference by numberReference.", ex);
            }
        }

        /// <summary>
        /// inserts the specified case file reference.
        /// </summary>
        /// <param name="caseFileReference">the caseFileReference to insert</param>
        /// <returns>the caseFileReference with setted Number and SysIndexState values</returns>
        public ICaseFileReference InsertCaseFileReference(ICaseFileReference caseFileReference)
        {
            try
            {
                // The write methods wrap only DmsDataAccessException; an InvalidOperationException
                // or any other exception from Insert reaches the caller unchanged.
                CaseFileReferenceDataModelAccess.Insert(caseFileReference);
                // Returns the very object that was passed in, not a newly read one.
                return caseFileReference;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting a caseFileReference.", ex);
            }
        }

        /// <summary>
        /// updates the specified case file reference.
        /// </summary>
        /// <param name="caseFileReference">the caseFileReference to update</param>
        public void UpdateCaseFileReference(ICaseFileReference caseFileReference)
        {
            try
            {
                // Same wrapping as insert; nothing is returned, so callers keep working with their
                // own reference.
                CaseFileReferenceDataModelAccess.Update(caseFileReference);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while updating a CaseFileReference.", ex);
            }
        }

        /// <summary>
        /// insert or update the specified case file reference .
        /// </summary>
        /// <param name="caseFileReference">the caseFileReference to save</param>
        public ICaseFileReference SaveCaseFileReference(ICaseFileReference caseFileReference)
        {
            try
            {
                // Like InsertCaseFileReference, returns the caller's instance after Save rather
                // than reading it again.
                CaseFileReferenceDataModelAccess.Save(caseFileReference);
                return caseFileReference;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while saving a CaseFileReference.", ex);
            }
        }
    }
}
