/*
 * Gives business callers access to addressor recipients: it lists them, reads one by its integer
 * number, inserts, updates or saves one, and deletes them all. Every method uses a typed accessor.
 * That accessor is built from an IDmsDataModelAccessService taken from the work item on first use,
 * and both are cached afterwards. DmsDataAccessException is rethrown as DmsBusinessException with
 * the original inside. The single read also wraps InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// represents a addressor recipient persistence service.
    /// </summary>
    [Service(typeof(IAddressorRecipientPersistenceService))]
    public sealed class AddressorRecipientPersistenceService : IAddressorRecipientPersistenceService
    {
        /// <summary>
        /// Source of the data model access service; the two fields below stay null until first use
        /// and then cache the resolved objects.
        /// </summary>
        private readonly WorkItem _workItem;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IAddressorRecipient> _addressorRecipientDataModelAccess;

        /// <summary>
        /// initializes a new instance.
        /// </summary>
        /// <param name="workItem">has to be unique</param>
        public AddressorRecipientPersistenceService([ServiceDependency] WorkItem workItem)
        {
            // No lookups happen here; resolution waits for the first property access.
            _workItem = workItem;
        }

        /// <summary>
        /// Gets the data model access service
        /// </summary>
        private IDmsDataModelAccessService DataModelAccessService
        {
            // Resolved at most once as long as the result is non-null; a null result is not
            // cached, so the lookup repeats on the next access.
            get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>()); }
        }

        /// <summary>
        /// Gets the addressorRecipient data model access service
        /// </summary>
        private IDmsDataModelAccess<IAddressorRecipient> AddressorRecipientDataModelAccess
        {
            // Depends on DataModelAccessService, so the first call of any public method resolves
            // both.
            get { return _addressorRecipientDataModelAccess ?? (_addressorRecipientDataModelAccess = DataModelAccessService.AsDataModelAccess<IAddressorRecipient>()); }
        }

        /// <summary>
        /// returns all addressor recipients.
        /// </summary>
        /// <returns>
        /// list of addressor recipient or empty list
        /// </returns>
        public IEnumerable<IAddressorRecipient> GetAddressorRecipients()
        {
            try
            {
                // Only DmsDataAccessException is wrapped here; unlike the single read, an
                // InvalidOperationException from Read is not caught.
                return AddressorRecipientDataModelAccess.Read();
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading all addressorRecipients.", ex);
            }
        }

        /// <summary>
        /// returns addressor recipient with number.
        /// </summary>
        /// <param name="number">the number of the addressor recipient to read</param>
        /// <returns>an addressor recipient</returns>
        public IAddressorRecipient GetAddressorRecipientByNumber(int number)
        {
            try
            {
                // Number is an int, so no null guard is needed; entries with SysIndexState of
                // 65000 or more are excluded, so 64999 matches and 65000 does not.
                return AddressorRecipientDataModelAccess.ReadSingle(c => c.Number == number && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                // The number is appended to the message, so a failed lookup for 17 reports "Error
                // while reading addressorRecipient by number: 17".
                throw new DmsBusinessException("Error while reading addressorRecipient by number: " + number, ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading addressorRecipient by number: " + number, ex);
            }
        }

        /// <summary>
        /// inserts the specified addressor recipient.
        /// </summary>
        /// <param name="addressorRecipient">the addressorRecipient to insert</param>
        /// <returns>the addressorRecipient with setted Number and SysIndexState values</returns>
        public IAddressorRecipient InsertAddressorRecipient(IAddressorRecipient addressorRecipient)
        {
            try
            {
                AddressorRecipientDataModelAccess.Insert(addressorRecipient);
                // Hands back the caller's instance rather than reading it again; exceptions other
                // than DmsDataAccessException pass through unwrapped.
                return addressorRecipient;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting a addressorRecipient.", ex);
            }
        }

        /// <summary>
        /// updates the specified addressor recipient.
        /// </summary>
        /// <param name="addressorRecipient">the addressorRecipient to update</param>
        public void UpdateAddressorRecipient(IAddressorRecipient addressorRecipient)
        {
            try
            {
                // Same wrapping as insert; exceptions of other types from Update propagate
                // unchanged.
                AddressorRecipientDataModelAccess.Update(addressorRecipient);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while updating a addressorRecipient.", ex);
            }
        }

        /// <summary>
        /// insert or update the specified addressor recipient .
        /// </summary>
        /// <param name="addressorRecipient">the addressorRecipient to save</param>
        public IAddressorRecipient SaveAddressorRecipient(IAddressorRecipient addressorRecipient)
        {
            try
            {
                // Same return convention as insert: the object passed in is returned after Save.
                AddressorRecipientDataModelAccess.Save(addressorRecipient);
                return addressorRecipient;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while saving a addressorRecipient.", ex);
            }
        }

        /// <summary>
        /// deletes all addressor recipients
        /// </summary>
        public int DeleteAllAddressorRecipients()
        {
            try
            {
                // Delete is called without any filter, unlike the SysIndexState-limited read, and
                // its reported count is returned as is.
                return AddressorRecipientDataModelAccess.Delete();
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while deleting all addressorRecipientTypes.", ex);
            }
        }
    }
}
