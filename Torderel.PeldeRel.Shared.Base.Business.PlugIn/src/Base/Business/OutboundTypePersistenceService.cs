/*
 * Gives callers one gateway to outbound type records: each public method goes through a data
 * access object that is resolved from the work item's services on first use and cached, then
 * reads, inserts, updates, saves or deletes records through it. Single-record reads add a
 * condition that drops records whose SysIndexState is 65000 or higher. Every
 * DmsDataAccessException, and for single reads also InvalidOperationException, is rethrown as
 * DmsBusinessException with the original as inner exception. The only call-order need is that the
 * work item holds an IDmsDataModelAccessService by the time the first method runs.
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
	/// Persistence class for outboundType entities without user context.
	/// </summary>
	[Service(typeof(IOutboundTypePersistenceService))]
	public sealed class OutboundTypePersistenceService : IOutboundTypePersistenceService
	{
		/// <summary>
		/// Only the source the services are resolved from; the constructor does nothing else, so
		/// building the class never touches the data layer.
		/// </summary>
		private readonly WorkItem _workItem;
        /// <summary>
        /// Filled the first time DataModelAccessService is read and reused after that; it stays
        /// null until then.
        /// </summary>
        private IDmsDataModelAccessService _dataModelAccessService;
        /// <summary>
        /// Cache for the typed access object built on top of _dataModelAccessService; every public
        /// method goes through it.
        /// </summary>
        private IDmsDataModelAccess<IOutboundType> _outboundTypeDataModelAccess;

        /// <summary>
        /// initializing class for creating PersistenceService.
        /// </summary>
        /// <param name="workItem">the current workItem.</param>
        public OutboundTypePersistenceService([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        #region helper
        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                // The ?? with assignment looks the service up once; later calls return the cached
                // reference without asking the work item again.
                return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>());
            }
        }

        private IDmsDataModelAccess<IOutboundType> OutboundTypeDataModelAccess
        {
            get
            {
                // Reading DataModelAccessService here means one first call resolves both the
                // service and this typed access object, in that order.
                return _outboundTypeDataModelAccess ?? (_outboundTypeDataModelAccess = DataModelAccessService.AsDataModelAccess<IOutboundType>(null));
            }
        }
        #endregion


        #region outboundType methods
        /// <summary>
        /// Get all outboundTypes.
        /// </summary>
        /// <returns>A list of outboundTypes (can be empty).</returns>
        public IEnumerable<IOutboundType> GetOutboundTypes() 
		{
            // The sequence from Read is returned as is, so this catch only covers exceptions
            // raised during the Read call; anything thrown while the caller later enumerates it
            // passes through unconverted.
            try
            {
                //retrieve all outboundType
                return OutboundTypeDataModelAccess.Read(null);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading all outboundTypes.", ex);
            }
        }
		
	    /// <summary>
        /// Get a single outboundType by several filter criteria.
        /// </summary>
        /// <param name="filterExpression">filterExpression object</param>
        /// <returns>outboundType objects if found, otherwise null.</returns>
        public IOutboundType GetOutboundType(System.Linq.Expressions.Expression<System.Func<IOutboundType, bool>> filterExpression)
		{
            // The caller's filter and the SysIndexState bound are both handed to ReadSingle; a
            // record with SysIndexState 64999 can match, one with 65000 cannot.
            try
            {
                //retrieve a outboundType entry
                return OutboundTypeDataModelAccess.ReadSingle(
                    filterExpression,
                    cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException from ReadSingle is wrapped the same way as data access
                // errors, so callers only need to catch DmsBusinessException.
                throw new DmsBusinessException("Error while reading single outbound type.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading single outbound type.", ex);
            }
        }
		
        /// <summary>
        /// Get a outboundType entry that has a certain name.
        /// </summary>
        /// <param name="name">The name of the outboundType entry.</param>
        /// <returns>outboundType that match the name, otherwise null.</returns>
        public IOutboundType GetOutboundTypeByName(string name)
		{
            // Name and index-state checks sit in one expression, so a record with the right name
            // but SysIndexState 65000 or above is treated as not found.
            try
            {
                //retrieve a outboundType entry
                return OutboundTypeDataModelAccess.ReadSingle(
                    c => c.Name == name && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

            }
            catch (InvalidOperationException ex)
            {
                // The name is appended to the message; for name "Letter" it ends "by name:
                // Letter", and a null name leaves the suffix empty.
                throw new DmsBusinessException("Error while reading outboundType by name: " + name, ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading outboundType by name: " + name, ex);
            }
        }
		
		/// <summary>
        /// Insert a new outboundType entry.
        /// </summary>
        /// <param name="outboundType">the outboundType to be inserted.</param>
        /// <returns>The new entry if insertion succeeded.</returns>
        public IOutboundType InsertOutboundType(IOutboundType outboundType)
		{
            try
            {
                //insert a outboundType entry
                OutboundTypeDataModelAccess.Insert(outboundType);
                // Returns the same reference that was passed in, not a record read back from the
                // store.
                return outboundType;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting a outboundType.", ex);
            }
        }
		
		/// <summary>
        /// Update a  entry.
        /// </summary>
        /// <param name="outboundType">the outboundType to be updateed.</param>
        public void UpdateOutboundType(IOutboundType outboundType)
		{
            // Unlike insert and save, nothing is returned; the caller keeps its own reference.
            try
            {
                //update a outboundType entry
                OutboundTypeDataModelAccess.Update(outboundType);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while updating a outboundType.", ex);
            }
        }
		
		/// <summary>
        /// Save a new outboundType entry.
        /// </summary>
        /// <param name="outboundType">the outboundType to be saved.</param>
        public IOutboundType SaveOutboundType(IOutboundType outboundType)
		{
            try
            {
                //save a outboundType entry
                OutboundTypeDataModelAccess.Save(outboundType);
                // As with insert, the argument itself is handed back once Save completes.
                return outboundType;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while saving a outboundType.", ex);
            }
        }
		
        /// <summary>
        /// Delete all outboundType entries.
        /// </summary>
        /// <returns>The amount of deleted outboundType entries.</returns>
        public int DeleteAllOutboundTypes()
        {
            // Other exception types from Delete are not caught and reach the caller unchanged.
            try
            {
                //delete all outboundType entries
                var deletedEntityCount = OutboundTypeDataModelAccess.Delete(null);
                // The count reported by Delete is passed on without checks, so zero is a valid
                // result when nothing was removed.
                return deletedEntityCount;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while deleting all outboundTypes.", ex);
            }
        }
        #endregion outboundType methods
    }
}
