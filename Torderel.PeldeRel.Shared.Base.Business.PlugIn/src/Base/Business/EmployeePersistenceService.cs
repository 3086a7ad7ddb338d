/*
 * Looks up single IEmployee records and triggers the refresh of the stored relations between
 * employees and clients, reporting data-layer failures as DmsBusinessException. Reads go through
 * the generic data model access for IEmployee, while both refresh methods delegate to an
 * IEmployeeDataConsistencyManager. All three collaborators are resolved from the WorkItem's
 * services on first use and cached. The refresh for a single client skips the call entirely when
 * there is no usable client identifier.
 */
using System;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// Mitarbeiter Persistenz Service
    /// </summary>
    [Service(typeof(IEmployeePersistenceService))]
    public sealed class EmployeePersistenceService : IEmployeePersistenceService
    {
        private readonly WorkItem _workItem;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IEmployee> _employeeDataModelAccess;
        /// <summary>
        /// Cached like the data accessors, but fetched directly from the WorkItem rather than built
        /// from the data model access service.
        /// </summary>
        private IEmployeeDataConsistencyManager _employeeDataConsistencyManager;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="workItem">WorkItem.</param>
        public EmployeePersistenceService([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        /// <summary>
        /// Dms Datenmodell Zugriff
        /// </summary>
        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                if (_dataModelAccessService == null)
                {
                    _dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>(true);
                }

                return _dataModelAccessService;
            }
        }

        /// <summary>
        /// Datenmodellzugriff fuer Mitarbeiter
        /// </summary>
        private IDmsDataModelAccess<IEmployee> EmployeeDataModelAccess
        {
            get
            {
                if (_employeeDataModelAccess == null)
                {
                    _employeeDataModelAccess = DataModelAccessService.AsDataModelAccess<IEmployee>();
                }

                return _employeeDataModelAccess;
            }
        }

        /// <summary>
        /// Resolved on the first refresh call and reused afterwards; GetEmployee never touches it.
        /// </summary>
        private IEmployeeDataConsistencyManager EmployeeDataConsistencyManager
        {
            get
            {
                if (_employeeDataConsistencyManager == null)
                {
                    _employeeDataConsistencyManager = _workItem.Services.Get<IEmployeeDataConsistencyManager>();
                }

                return _employeeDataConsistencyManager;
            }
        }

        /// <summary>
        /// Holt einen in der Datenbank persistierten Mitarbeiter (Instanz von <see cref="IEmployee"/>) ueber Filterkriterien
        /// </summary>
        /// <param name="filterExpression">Filter fuer DbExpress</param>
        /// <returns>Instanz von <see cref="IEmployee"/></returns>
        /// <exception cref="IDmsBusinessException">DmsBusinessException</exception>
        public IEmployee GetEmployee(Expression<Func<IEmployee, bool>> filterExpression)
        {
            try
            {
                // The caller's filter is paired with a limit of SysIndexState below 65000. An
                // InvalidOperationException from ReadSingle and a data access error both surface
                // as the same DmsBusinessException.
                return EmployeeDataModelAccess.ReadSingle(filterExpression, e => e.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exc)
            {
                throw new DmsBusinessException("Error while reading single employee.", exc);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while reading single employee.", exc);
            }
        }

        /// <summary>
        /// Aktualisiert die redundanten Mitarbeiter-Mandanten Relationen neu.
        /// </summary>
        /// <exception cref="IDmsBusinessException">DmsBusinessException.</exception>
        public void RefreshRedundantRelationClients()
        {
            try
            {
                // Only DmsDataAccessException is wrapped here; any other exception from the
                // consistency manager reaches the caller unchanged.
                EmployeeDataConsistencyManager.RefreshRedundantRelationClients();
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while refreshing redundant employee data - clients.", exc);
            }
        }

        /// <summary>
        /// Aktualisiert die redundanten Mitarbeiter-Mandanten Relationen neu.
        /// </summary>
        /// <param name="client">Mandant.</param>
        /// <exception cref="IDmsBusinessException">DmsBusinessException.</exception>
        public void RefreshRedundantRelationClient(IClient client)
        {
            // A null client, or one whose Identifier is null, empty or only whitespace such as "
            // ", makes the method return without calling the consistency manager and without an
            // exception.
            if (client == null || string.IsNullOrWhiteSpace(client.Identifier))
            {
                return;
            }

            try
            {
                // Only the Identifier is passed on, and the error message repeats it so a failed
                // refresh can be tied to that client.
                EmployeeDataConsistencyManager.RefreshRedundantRelationClient(client.Identifier);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while refreshing redundant employee data - clientId: " + client.Identifier, exc);
            }
        }
    }
}
