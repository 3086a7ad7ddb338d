/*
 * Manages outbound document type records through a typed data access object that is created lazily
 * from the work item's IDmsDataModelAccessService and kept for the life of the instance. Reads of
 * all records return the data layer's sequence directly. Single reads combine the caller's
 * condition, or a number match, with a SysIndexState below 65000. Insert and save hand the given
 * object back to the caller. Failures from the data layer surface as DmsBusinessException carrying
 * the original exception, so callers deal with one exception type; InvalidOperationException is
 * converted only in the single-record reads.
 */
namespace Torderel.PeldeRel.Shared.Base.Business
{
	using System;
	using System.Collections.Generic;
	using Framework.PlugInModel;
	using Framework.ServiceModel;
	using Framework.WorkItemModel;
	using Interfaces;
	using Interfaces.DomainModel;
	using Interfaces.Services;
	using Interfaces.Services.Data;

	/// <summary>
	/// Persistence class for outboundDocumentType entities without user context.
	/// </summary>
	[Service(typeof(IOutboundDocumentTypePersistenceService))]
	public sealed class OutboundDocumentTypePersistenceService : IOutboundDocumentTypePersistenceService
	{
		/// <summary>
		/// Kept only to reach the service container later; it is never replaced after construction.
		/// </summary>
		private readonly WorkItem _workItem;
        /// <summary>
        /// Null until the first property access resolves it.
        /// </summary>
        private IDmsDataModelAccessService _dataModelAccessService;
        /// <summary>
        /// Depends on _dataModelAccessService being resolved first, which the property getter below
        /// takes care of.
        /// </summary>
        private IDmsDataModelAccess<IOutboundDocumentType> _outboundDocumentTypeDataModelAccess;

        /// <summary>
        /// initializing class for creating PersistenceService.
        /// </summary>
        /// <param name="workItem">the current workItem.</param>
        public OutboundDocumentTypePersistenceService([ServiceDependency] WorkItem workItem)
        {
            // No lookup happens here, so the required service may be registered after this object
            // is built, as long as it exists before the first data call.
            _workItem = workItem;
        }

        #region helper
        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                // First access asks the work item for the service and stores it; every later
                // access reuses the stored reference.
                return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>());
            }
        }

        private IDmsDataModelAccess<IOutboundDocumentType> OutboundDocumentTypeDataModelAccess
        {
            get
            {
                // The null argument is passed on every first build; the resulting typed access
                // object is cached for all later calls.
                return _outboundDocumentTypeDataModelAccess ?? (_outboundDocumentTypeDataModelAccess = DataModelAccessService.AsDataModelAccess<IOutboundDocumentType>(null));
            }
        }
        #endregion


        #region outboundDocumentType methods
        /// <summary>
        /// Get all outboundDocumentTypes.
        /// </summary>
        /// <returns>A list of outboundDocumentTypes (can be empty).</returns>
        public IEnumerable<IOutboundDocumentType> GetOutboundDocumentTypes() 
		{
            // Because the sequence is returned without being copied, exceptions raised while the
            // caller iterates it are outside this try block and are not converted.
            try
            {
                //retrieve all outboundDocumentType
                return OutboundDocumentTypeDataModelAccess.Read(null);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading all outboundDocumentTypes.", ex);
            }
        }
		
	    /// <summary>
        /// Get a single outboundDocumentType by several filter criteria.
        /// </summary>
        /// <param name="filterExpression">filterExpression object</param>
        /// <returns>outboundDocumentType objects if found, otherwise null.</returns>
        public IOutboundDocumentType GetOutboundDocumentType(System.Linq.Expressions.Expression<System.Func<IOutboundDocumentType, bool>> filterExpression)
		{
            // Two expressions go to ReadSingle: the caller's filter and the index-state bound; a
            // record matching the filter with SysIndexState 65000 is still excluded.
            try
            {
                //retrieve a outboundDocumentType entry
                return OutboundDocumentTypeDataModelAccess.ReadSingle(
                    filterExpression,
                    cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

            }
            catch (InvalidOperationException ex)
            {
                // Wrapping InvalidOperationException here keeps the rule that failures leave this
                // method as DmsBusinessException.
                throw new DmsBusinessException("Error while reading single outbound document type.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading single outbound document type.", ex);
            }
        }
		
        /// <summary>
        /// Get a outboundDocumentType entry that has a certain number.
        /// </summary>
        /// <param name="number">The number of the outboundDocumentType entry.</param>
        /// <returns>outboundDocumentType that match the number, otherwise null.</returns>
        public IOutboundDocumentType GetOutboundDocumentTypeByNumber(int number)
		{
            // The lookup is by number rather than name; the number must match exactly and the
            // record must have SysIndexState below 65000, so number 7 with state 65001 yields no
            // match.
            try
            {
                //retrieve a outboundDocumentType entry
                return OutboundDocumentTypeDataModelAccess.ReadSingle(
                    c => c.Number == number && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

            }
            catch (InvalidOperationException ex)
            {
                // The int is turned into text in the message, so number 42 gives "Error while
                // reading outboundDocumentType by number: 42".
                throw new DmsBusinessException("Error while reading outboundDocumentType by number: " + number, ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading outboundDocumentType by number: " + number, ex);
            }
        }
		
		/// <summary>
        /// Insert a new outboundDocumentType entry.
        /// </summary>
        /// <param name="outboundDocumentType">the outboundDocumentType to be inserted.</param>
        /// <returns>The new entry if insertion succeeded.</returns>
        public IOutboundDocumentType InsertOutboundDocumentType(IOutboundDocumentType outboundDocumentType)
		{
            try
            {
                //insert a outboundDocumentType entry
                OutboundDocumentTypeDataModelAccess.Insert(outboundDocumentType);
                // The caller's object comes back as the same reference; nothing is reread from
                // storage.
                return outboundDocumentType;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting a outboundDocumentType.", ex);
            }
        }
		
		/// <summary>
        /// Update a  entry.
        /// </summary>
        /// <param name="outboundDocumentType">the outboundDocumentType to be updateed.</param>
        public void UpdateOutboundDocumentType(IOutboundDocumentType outboundDocumentType)
		{
            // Only DmsDataAccessException is turned into a business error; any other exception
            // from Update reaches the caller as it was thrown.
            try
            {
                //update a outboundDocumentType entry
                OutboundDocumentTypeDataModelAccess.Update(outboundDocumentType);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while updating a outboundDocumentType.", ex);
            }
        }
		
		/// <summary>
        /// Save a new outboundDocumentType entry.
        /// </summary>
        /// <param name="outboundDocumentType">the outboundDocumentType to be saved.</param>
        public IOutboundDocumentType SaveOutboundDocumentType(IOutboundDocumentType outboundDocumentType)
		{
            try
            {
                //save a outboundDocumentType entry
                OutboundDocumentTypeDataModelAccess.Save(outboundDocumentType);
                // The result is the same object the caller passed, matching the behaviour of
                // InsertOutboundDocumentType.
                return outboundDocumentType;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while saving a outboundDocumentType.", ex);
            }
        }
		
        /// <summary>
        /// Delete all outboundDocumentType entries.
        /// </summary>
        /// <returns>The amount of deleted outboundDocumentType entries.</returns>
        public int DeleteAllOutboundDocumentTypes()
        {
            // Delete receives null as its argument; the value it reports is treated as the number
            // of removed records.
            try
            {
                //delete all outboundDocumentType entries
                var deletedEntityCount = OutboundDocumentTypeDataModelAccess.Delete(null);
                // No adjustment or validation is applied; the method's result is exactly Delete's
                // return value.
                return deletedEntityCount;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while deleting all outboundDocumentTypes.", ex);
            }
        }
        #endregion outboundDocumentType methods
    }
}
