/*
 * Wraps the generic data-model access layer in business services for orders, user schemas, clients
 * and the single system settings row. Each persistence service receives a WorkItem and resolves
 * its data services from it only on first use, caching them in fields. Data-layer failures are
 * turned into DmsBusinessException, with the original exception kept as the inner one. Reads of
 * orders and user schemas always add the condition SysIndexState < 65000 to the caller's filter.
 * Order relation refreshes are handed to IOrderDataConsistencyManager inside a recorder scope. The
 * case-file sync date is changed by reading the settings row, setting one field and writing the
 * row back.
 */
namespace Torderel.PeldeRel.Shared.Base.Business
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Base.Data;
    using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
    using Torderel.PeldeRel.Shared.Base.Data.SqlServer;
    using Torderel.PeldeRel.Shared.Base.PlugIn;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.Framework;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.DiagnosticsModel;
    using Torderel.Framework.MicroKernel;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    /// <summary>
    /// Registered under IOrderPersistenceService. Single orders are read and written through
    /// IDmsDataModelAccess&lt;IOrder&gt;, and every bulk or relation refresh is handed to
    /// IOrderDataConsistencyManager.
    /// </summary>
    [Service(typeof(IOrderPersistenceService))]
    public sealed class OrderPersistenceService : IOrderPersistenceService
    {
        private readonly WorkItem _workItem;
        private IConfigurationService _configurationService;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IOrder> _orderDataModelAccess;
        private IOrderDataConsistencyManager _orderDataConsistencyManager;

        /// <summary>
        /// Only stores the work item; no service is looked up here, so construction succeeds even
        /// before the data services are registered.
        /// </summary>
        public OrderPersistenceService([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        /// <summary>
        /// Each of these getters looks its service up in _workItem.Services on first access and
        /// reuses the cached field afterwards.
        /// </summary>
        private IConfigurationService ConfigurationService
        {
            get { return _configurationService ?? (_configurationService = _workItem.Services.Get<IConfigurationService>()); }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>()); }
        }

        private IOrderDataConsistencyManager OrderDataConsistencyManager
        {
            get { return _orderDataConsistencyManager ?? (_orderDataConsistencyManager = _workItem.Services.Get<IOrderDataConsistencyManager>()); }
        }

        /// <summary>
        /// Depends on DataModelAccessService, so the first order operation resolves both the access
        /// service and the typed IOrder accessor in that order.
        /// </summary>
        private IDmsDataModelAccess<IOrder> OrderDataModelAccess
        {
            get { return _orderDataModelAccess ?? (_orderDataModelAccess = DataModelAccessService.AsDataModelAccess<IOrder>()); }
        }

        /// <summary>
        /// Looks up the order whose YearNumber equals the argument exactly. The argument is checked
        /// with Guard before any query runs.
        /// </summary>
        public IOrder GetOrderByYearNumber(string yearNumber)
        {
            Guard.ArgumentNotNull(yearNumber, "yearNumber");

            IOrder order;

            try
            {
                // The year-number test and the SysIndexState < 65000 test share one expression, so
                // an order at or above that state is not returned even when its year number
                // matches.
                order = OrderDataModelAccess.ReadSingle(c => c.YearNumber == yearNumber && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException soe)
            {
                throw new DmsBusinessException("Error while reading order by yearNumber : " + yearNumber, soe);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while reading order by yearNumber: " + yearNumber, da);
            }

            return order;
        }

        /// <summary>
        /// Reads the configured AdvocateDefaultOrder and resolves its YearNumber through
        /// GetOrderByYearNumber, so the same SysIndexState limit and Guard check apply to the
        /// configured value.
        /// </summary>
        public IOrder GetAdvocateDefault()
        {
            try
            {
                // Only DmsDataAccessException from this configuration read or the lookup is
                // wrapped here. GetOrderByYearNumber already rethrows its own failures as
                // DmsBusinessException.
                AdvocateDefaultOrder advocateDefaultOrder = ConfigurationService.GetAdvocateDefaultOrder();
                return GetOrderByYearNumber(advocateDefaultOrder.YearNumber);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while reading the order for advodate default.", da);
            }
        }

        /// <summary>
        /// Accepts any caller-built filter over IOrder. The filter is passed to ReadSingle together
        /// with the SysIndexState &lt; 65000 condition rather than merged into it here.
        /// </summary>
        public IOrder GetOrder(Expression<Func<IOrder, bool>> filterExpression)
        {
            try
            {
                // InvalidOperationException and DmsDataAccessException from the read are both
                // rethrown as DmsBusinessException. Any other exception type propagates unchanged.
                return OrderDataModelAccess.ReadSingle(filterExpression, o => o.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException soe)
            {
                throw new DmsBusinessException("Error while reading single user.", soe);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while reading single user.", da);
            }
        }

        /// <summary>
        /// Returns the same instance it was given, not a fresh read, so any values the insert
        /// writes back onto the object are what the caller sees.
        /// </summary>
        public IOrder InsertOrder(IOrder order)
        {
            try
            {
                OrderDataModelAccess.Insert(order);
                // The return sits inside the try, so a failed insert never returns the order.
                return order;
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while inserting a order.", da);
            }
        }

        public void UpdateOrder(IOrder order)
        {
            try
            {
                OrderDataModelAccess.Update(order);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while updating a order.", da);
            }
        }

        /// <summary>
        /// Save is delegated to the accessor unchanged; like InsertOrder, the argument itself is
        /// returned.
        /// </summary>
        public IOrder SaveOrder(IOrder order)
        {
            try
            {
                OrderDataModelAccess.Save(order);
                return order;
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while saving a order.", da);
            }
        }

        /// <summary>
        /// Refreshes stored order data that depends on one company. A null company or an Identifier
        /// of zero or below, for example 0 or -1, returns without touching the data layer.
        /// </summary>
        public void RefreshRedundantRelationCompanyAndStructures(ICompany company)
        {
            // The using block disposes the recorder scope on every exit path, including the early
            // return and a rethrown exception.
            using (DmsRecorder.RecordScope(Reasons.Trying, OpCodes.OrderPersistenceServiceModule.RefreshRedundantRelationCompanyAndStructures))
            {
                try
                {
                    // This check sits inside the try, but it cannot raise DmsDataAccessException,
                    // so its position does not change which errors are wrapped.
                    if (company == null || company.Identifier <= 0)
                    {
                        return;
                    }
                    OrderDataConsistencyManager.RefreshRedundantRelationCompanyAndStructures(company.Identifier);
                }
                catch (DmsDataAccessException da)
                {
                    throw new DmsBusinessException("Error while refreshing redundant order data - company and structures.", da);
                }
            }
        }

        /// <summary>
        /// Bulk version of the company refresh with no argument; the consistency manager decides
        /// which orders are touched.
        /// </summary>
        public void RefreshRedundantRelationCompaniesAndStructures()
        {
            using (DmsRecorder.RecordScope(Reasons.Trying, OpCodes.OrderPersistenceServiceModule.RefreshRedundantRelationCompaniesAndStructures))
            {
                try
                {
                    OrderDataConsistencyManager.RefreshRedundantRelationCompaniesAndStructures();
                }
                catch (DmsDataAccessException da)
                {
                    throw new DmsBusinessException("Error while refreshing redundant order data - company and structures.", da);
                }
            }
        }

        public void RefreshRedundantRelationClients()
        {
            using (DmsRecorder.RecordScope(Reasons.Trying, OpCodes.OrderPersistenceServiceModule.RefreshRedundantRelationClients))
            {
                try
                {
                    OrderDataConsistencyManager.RefreshRedundantRelationClients();
                }
                catch (DmsDataAccessException da)
                {
                    throw new DmsBusinessException("Error while refreshing redundant order data - clients.", da);
                }
            }
        }

        /// <summary>
        /// A client whose Identifier is null, empty or whitespace, such as " ", is skipped. The
        /// check runs before the try, inside the recorder scope.
        /// </summary>
        public void RefreshRedundantRelationClient(IClient client)
        {
            using (DmsRecorder.RecordScope(Reasons.Trying, OpCodes.OrderPersistenceServiceModule.RefreshRedundantRelationClient))
            {
                if (client == null || string.IsNullOrWhiteSpace(client.Identifier))
                {
                    return;
                }
                try
                {
                    OrderDataConsistencyManager.RefreshRedundantRelationClient(client.Identifier);
                }
                catch (DmsDataAccessException da)
                {
                    // The client identifier is put into the message so a failed refresh can be
                    // traced to one client.
                    throw new DmsBusinessException("Error while refreshing redundant order data - clientId: " + client.Identifier, da);
                }
            }
        }

        /// <summary>
        /// Refreshes order links to one case file, keyed by CaseFileReference.Number rather than by
        /// an identifier of the case file itself.
        /// </summary>
        public void RefreshRelationToCaseFile(ICaseFile caseFile)
        {
            using (DmsRecorder.RecordScope(Reasons.Trying, OpCodes.OrderPersistenceServiceModule.RefreshRelationToCaseFile))
            {
                // A null case file or a blank reference number returns without any call to the
                // consistency manager.
                if (caseFile == null || string.IsNullOrWhiteSpace(caseFile.CaseFileReference.Number))
                {
                    return;
                }

                try
                {
                    OrderDataConsistencyManager.RefreshRelationToCaseFile(caseFile.CaseFileReference.Number);
                }
                catch (DmsDataAccessException da)
                {
                    throw new DmsBusinessException("Error while refreshing relation to casefile: " + caseFile.CaseFileReference.Number, da);
                }
            }
        }

        public void RefreshRelationToCaseFiles()
        {
            using (DmsRecorder.RecordScope(Reasons.Trying, OpCodes.OrderPersistenceServiceModule.RefreshRelationToCaseFiles))
            {
                try
                {
                    OrderDataConsistencyManager.RefreshRelationToCaseFiles();
                }
                catch (DmsDataAccessException da)
                {
                    throw new DmsBusinessException("Error while refreshing relation to casefiles.", da);
                }
            }
        }

        /// <summary>
        /// Passes the XML and the modifying user name through unchanged. Neither value is parsed or
        /// checked here; the consistency manager does all the work.
        /// </summary>
        public void SaveOrders(string xml, string sysModifyUserName)
        {
            try
            {
                OrderDataConsistencyManager.SaveOrders(xml, sysModifyUserName);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while saving orders as xml.", da);
            }
        }
    }
}
namespace Torderel.PeldeRel.Shared.Base.Business
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Base.Data;
    using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
    using Torderel.PeldeRel.Shared.Base.PlugIn;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.Framework;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.DiagnosticsModel;
    using Torderel.Framework.MicroKernel;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    /// <summary>
    /// Registered under IUserSchemaPersistenceService. It uses the same lazy WorkItem lookup
    /// pattern as the order service, but only for IUserSchema reads.
    /// </summary>
    [Service(typeof(IUserSchemaPersistenceService))]
    public sealed class UserSchemaPersistenceService : IUserSchemaPersistenceService
    {
        private readonly WorkItem _workItem;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IUserSchema> _userSchemaDataModelAccess;

        public UserSchemaPersistenceService(
            [ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>()); }
        }

        private IDmsDataModelAccess<IUserSchema> UserSchemaDataModelAccess
        {
            get { return _userSchemaDataModelAccess ?? (_userSchemaDataModelAccess = DataModelAccessService.AsDataModelAccess<IUserSchema>()); }
        }

        /// <summary>
        /// Returns the single user schema matching the caller's filter. Rows with SysIndexState at
        /// or above 65000 are excluded by the extra condition passed to ReadSingle.
        /// </summary>
        public IUserSchema GetUser(Expression<Func<IUserSchema, bool>> filterExpression)
        {
            try
            {
                return UserSchemaDataModelAccess.ReadSingle(filterExpression, u => u.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException soe)
            {
                throw new DmsBusinessException("Error while reading single user.", soe);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while reading single user.", da);
            }
        }
    }
}
namespace Torderel.PeldeRel.Shared.Base.Business
{
    using System.Diagnostics.CodeAnalysis;
    using Torderel.PeldeRel.Shared.Base.PlugIn;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.PlugInModel;

    /// <summary>
    /// Has no dependencies or state. It only checks required client fields and writes nothing.
    /// </summary>
    [Service(typeof(IClientBusinessService))]
    public class ClientBusinessService : IClientBusinessService
    {
        /// <summary>
        /// Throws DmsBusinessException at the first missing field. A client with both Number and
        /// Name blank gets only the number message.
        /// </summary>
        public void Validate (IClient client)
        {
            Guard.ArgumentNotNull (client, "client");
            // IsNullOrWhiteSpace also rejects numbers made only of spaces, such as "  ".
            if (string.IsNullOrWhiteSpace (client.Number)) {
                throw new DmsBusinessException ("the number of the client is null or empty!");
            }

            if (string.IsNullOrWhiteSpace (client.Name)) {
                throw new DmsBusinessException ("the name of the client is null or empty!");
            }
        }
    }
}
namespace Torderel.PeldeRel.Shared.Base.Business
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Base.PlugIn;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.DiagnosticsModel;
    using Torderel.Framework.MicroKernel;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    /// <summary>
    /// Registered under ISysTorderelPersistenceService. It reads and updates the ISysTorderel
    /// settings row, including the case-file sync date.
    /// </summary>
    [Service(typeof(ISysTorderelPersistenceService))]
    public sealed class SysTorderelPersistenceService : ISysTorderelPersistenceService
    {
        private readonly WorkItem workItem;
        private IDmsDataModelAccessService dataModelAccessService;
        private IDmsDataModelAccess<ISysTorderel> sysTorderelDataModelAccess;

        public SysTorderelPersistenceService([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get { return dataModelAccessService ?? (dataModelAccessService = workItem.Services.Get<IDmsDataModelAccessService>()); }
        }

        /// <summary>
        /// Built from DataModelAccessService on first use; both fields stay null until a method
        /// needs them.
        /// </summary>
        private IDmsDataModelAccess<ISysTorderel> SysTorderelDataModelAccess
        {
            get { return sysTorderelDataModelAccess ?? (sysTorderelDataModelAccess = DataModelAccessService.AsDataModelAccess<ISysTorderel>()); }
        }

        /// <summary>
        /// Returns the settings row and treats its absence as an installation problem rather than
        /// returning null.
        /// </summary>
        public ISysTorderel GetSysTorderel()
        {
            try
            {
                // The filter argument is null, so no condition is passed and whichever single
                // entry ReadSingle yields is used.
                var sysTorderel = SysTorderelDataModelAccess.ReadSingle(null);

                // A null result is turned into a business exception with setup instructions, so
                // callers such as UpdateCaseFileSyncDate never receive null from this method.
                if (sysTorderel == null)
                {
                    throw new DmsBusinessException("No entry exists in table dbo.sys_torderel! Execute PELDEREL as admin, check installation and try again!");
                }

                return sysTorderel;
            }
            catch (InvalidOperationException fe)
            {
                throw new DmsBusinessException("Error while reading sysdatev.", fe);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while reading sysdatev.", da);
            }
        }
        
        /// <summary>
        /// Writes back a settings object the caller has already changed; the argument is checked
        /// with Guard before the update.
        /// </summary>
        public void UpdateSysTorderel(ISysTorderel sysTorderel)
        {
            Guard.ArgumentNotNull(sysTorderel, nameof(sysTorderel));

            try
            {
                SysTorderelDataModelAccess.Update(sysTorderel);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while updating case file sync date.", da);
            }
        }

        /// <summary>
        /// Performs a read-modify-write. It loads the current row through GetSysTorderel, replaces
        /// only CaseFileSyncDate, then updates the whole row.
        /// </summary>
        public void UpdateCaseFileSyncDate(DateTime caseFileSyncTime)
        {
            try
            {
                // Going through GetSysTorderel means a missing settings row fails with that
                // method's setup message before any update is attempted.
                var sysTorderel = GetSysTorderel();
                // The value passed through TrimMilliseconds is stored, not the raw
                // caseFileSyncTime argument.
                DateTime trimmedMilliseconds = caseFileSyncTime.TrimMilliseconds();
                sysTorderel.CaseFileSyncDate = trimmedMilliseconds;
                SysTorderelDataModelAccess.Update(sysTorderel);
            }
            catch (DmsDataAccessException da)
            {
                throw new DmsBusinessException("Error while updating case file sync date.", da);
            }
        }
    }
}
