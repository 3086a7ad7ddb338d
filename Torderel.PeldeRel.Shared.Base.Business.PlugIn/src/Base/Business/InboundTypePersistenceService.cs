/*
 * Handles inbound type records by forwarding each request to a typed data access object that is
 * looked up through the work item the first time any method needs it. Single-record reads, whether
 * by caller filter or by name, only consider records with SysIndexState below 65000, while the
 * read-all and delete-all paths pass null to the data layer. Data access failures, plus
 * InvalidOperationException in the single reads, are rethrown as DmsBusinessException with the
 * cause attached, giving callers one error type for all operations.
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
	/// Persistence class for inboundType entities without user context.
	/// </summary>
	[Service(typeof(IInboundTypePersistenceService))]
	public sealed class InboundTypePersistenceService : IInboundTypePersistenceService
	{
		/// <summary>
		/// Set once in the constructor and used only to find services later.
		/// </summary>
		private readonly WorkItem _workItem;
        /// <summary>
        /// Lazily assigned and never reset, so the first resolved service serves the whole lifetime
        /// of the instance.
        /// </summary>
        private IDmsDataModelAccessService _dataModelAccessService;
        /// <summary>
        /// Also lazily assigned and never reset; all public methods share this one instance.
        /// </summary>
        private IDmsDataModelAccess<IInboundType> _inboundTypeDataModelAccess;

        /// <summary>
        /// initializing class for creating PersistenceService.
        /// </summary>
        /// <param name="workItem">the current workItem.</param>
        public InboundTypePersistenceService([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        #region helper
        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                // Lookup is deferred to first use, so whether the service is available matters
                // only once a data method runs, not at construction.
                return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>());
            }
        }

        private IDmsDataModelAccess<IInboundType> InboundTypeDataModelAccess
        {
            get
            {
                // Built from the cached service and stored, so the typed access object is also
                // created just once per instance.
                return _inboundTypeDataModelAccess ?? (_inboundTypeDataModelAccess = DataModelAccessService.AsDataModelAccess<IInboundType>(null));
            }
        }
        #endregion


        #region inboundType methods
        /// <summary>
        /// Get all inboundTypes.
        /// </summary>
        /// <returns>A list of inboundTypes (can be empty).</returns>
        public IEnumerable<IInboundType> GetInboundTypes() 
		{
            // The returned sequence is not materialized here; only exceptions thrown inside the
            // Read call itself are turned into DmsBusinessException.
            try
            {
                //retrieve all inboundType
                return InboundTypeDataModelAccess.Read(null);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading all inboundTypes.", ex);
            }
        }
		
	    /// <summary>
        /// Get a single inboundType by several filter criteria.
        /// </summary>
        /// <param name="filterExpression">filterExpression object</param>
        /// <returns>inboundType objects if found, otherwise null.</returns>
        public IInboundType GetInboundType(System.Linq.Expressions.Expression<System.Func<IInboundType, bool>> filterExpression)
		{
            // The index-state bound is always supplied alongside the caller's filter, whatever
            // that filter contains.
            try
            {
                //retrieve a inboundType entry
                return InboundTypeDataModelAccess.ReadSingle(
                    filterExpression,
                    cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

            }
            catch (InvalidOperationException ex)
            {
                // Both exception types produce the same message and keep the original as inner
                // exception.
                throw new DmsBusinessException("Error while reading single inbound type.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading single inbound type.", ex);
            }
        }
		
        /// <summary>
        /// Get a inboundType entry that has a certain name.
        /// </summary>
        /// <param name="name">The name of the inboundType entry.</param>
        /// <returns>inboundType that match the name, otherwise null.</returns>
        public IInboundType GetInboundTypeByName(string name)
		{
            // Matching needs both an equal name and SysIndexState below 65000; a name held only by
            // a record with state 65000 is not matched.
            try
            {
                //retrieve a inboundType entry
                return InboundTypeDataModelAccess.ReadSingle(
                    c => c.Name == name && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

            }
            catch (InvalidOperationException ex)
            {
                // A name such as "Mail" yields "Error while reading inboundType by name: Mail"; a
                // null name is concatenated as an empty string.
                throw new DmsBusinessException("Error while reading inboundType by name: " + name, ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading inboundType by name: " + name, ex);
            }
        }
		
		/// <summary>
        /// Insert a new inboundType entry.
        /// </summary>
        /// <param name="inboundType">the inboundType to be inserted.</param>
        /// <returns>The new entry if insertion succeeded.</returns>
        public IInboundType InsertInboundType(IInboundType inboundType)
		{
            try
            {
                //insert a inboundType entry
                InboundTypeDataModelAccess.Insert(inboundType);
                // The argument is returned as is; no reread confirms what was stored.
                return inboundType;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting a inboundType.", ex);
            }
        }
		
		/// <summary>
        /// Update a  entry.
        /// </summary>
        /// <param name="inboundType">the inboundType to be updateed.</param>
        public void UpdateInboundType(IInboundType inboundType)
		{
            // Update returns nothing, so success shows only as the absence of an exception.
            try
            {
                //update a inboundType entry
                InboundTypeDataModelAccess.Update(inboundType);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while updating a inboundType.", ex);
            }
        }
		
		/// <summary>
        /// Save a new inboundType entry.
        /// </summary>
        /// <param name="inboundType">the inboundType to be saved.</param>
        public IInboundType SaveInboundType(IInboundType inboundType)
		{
            try
            {
                //save a inboundType entry
                InboundTypeDataModelAccess.Save(inboundType);
                // Same pattern as insert: the object given is the object returned.
                return inboundType;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while saving a inboundType.", ex);
            }
        }
		
        /// <summary>
        /// Delete all inboundType entries.
        /// </summary>
        /// <returns>The amount of deleted inboundType entries.</returns>
        public int DeleteAllInboundTypes()
        {
            // Only DmsDataAccessException is converted; other exceptions from Delete propagate
            // unchanged.
            try
            {
                //delete all inboundType entries
                var deletedEntityCount = InboundTypeDataModelAccess.Delete(null);
                // The count from Delete is returned without changes.
                return deletedEntityCount;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while deleting all inboundTypes.", ex);
            }
        }
        #endregion inboundType methods
    }
}
