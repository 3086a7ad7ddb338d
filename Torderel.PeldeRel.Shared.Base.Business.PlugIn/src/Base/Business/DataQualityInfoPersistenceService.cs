/*
 * Stores the audit records of changes to archive documents (IDataQualityInfo) through a lazily
 * cached data-model access taken from the work item's IDmsDataModelAccessService; a data access
 * error reaches the caller wrapped in a DmsBusinessException.
 */
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// Registered as the IDataQualityInfoPersistenceService; besides the work item, its only state
    /// is the data-model access, which is made on first use and then kept.
    /// </summary>
    [Service(typeof(IDataQualityInfoPersistenceService))]
    public sealed class DataQualityInfoPersistenceService : IDataQualityInfoPersistenceService
    {
        private readonly WorkItem _workItem;
        /// <summary>
        /// Null until DataQualityInfoDataModelAccess is first read; after that it holds the access
        /// that every later insert reuses.
        /// </summary>
        private IDmsDataModelAccess<IDataQualityInfo> _dataQualityInfoDataModelAccess;

        public DataQualityInfoPersistenceService([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        private IDmsDataModelAccess<IDataQualityInfo> DataQualityInfoDataModelAccess
        {
            get { return _dataQualityInfoDataModelAccess ?? (_dataQualityInfoDataModelAccess = _workItem.Services.Get<IDmsDataModelAccessService>(true).AsDataModelAccess<IDataQualityInfo>()); }
        }

        public void InsertDataQualityInfo(IDataQualityInfo dataQualityInfo)
        {
            // A null record is rejected before the access property is read, so an invalid call
            // never creates the data-model access.
            if (dataQualityInfo == null)
                throw new System.ArgumentNullException("dataQualityInfo", "NO data-quality-info given!");
            try
            {
                DataQualityInfoDataModelAccess.Insert(dataQualityInfo);
            }
            catch (DmsDataAccessException da)
            {
                // Only DmsDataAccessException is wrapped, with the original as the inner
                // exception; other exceptions from the insert or from getting the access pass
                // through unchanged.
                throw new DmsBusinessException("Error while inserting data-quality-info.", da);
            }
        }
    }
}
