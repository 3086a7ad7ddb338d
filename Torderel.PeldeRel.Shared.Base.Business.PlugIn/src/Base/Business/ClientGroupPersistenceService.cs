/*
 * Reads and adds IClientGroup records through the generic data model access and reports data-layer
 * failures as DmsBusinessException. The data model access service and the typed accessor are
 * resolved from the WorkItem on first use and cached in fields. The two name-based methods check
 * their argument with Guard before any data access. That check sits outside the try blocks, so its
 * exception reaches the caller unwrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// Mandantengruppen Persistenz Service
    /// </summary>
    [Service(typeof(IClientGroupPersistenceService))]
    public sealed class ClientGroupPersistenceService : IClientGroupPersistenceService
    {
        private readonly WorkItem _workItem;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IClientGroup> _clientGroupDataModelAccess;

        /// <summary>
        /// Konstruktor
        /// </summary>        
        public ClientGroupPersistenceService([ServiceDependency] WorkItem workItem)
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
                    _dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>();
                }

                return _dataModelAccessService;
            }
        }

        /// <summary>
        /// Datenmodellzugriff fuer Mandantengruppen
        /// </summary>
        private IDmsDataModelAccess<IClientGroup> ClientGroupDataModelAccess
        {
            get
            {
                if (_clientGroupDataModelAccess == null)
                {
                    // Depends on DataModelAccessService, so the first use of this property can
                    // trigger both lookups in turn; the typed accessor is then reused for every
                    // later call.
                    _clientGroupDataModelAccess = DataModelAccessService.AsDataModelAccess<IClientGroup>();
                }

                return _clientGroupDataModelAccess;
            }
        }

        /// <summary>
        /// Ermittelt alle Mandantengruppen
        /// </summary>
        /// <returns>alle Mandantengruppen</returns>
        /// <exception cref="DmsBusinessException">DmsBusinessException</exception>
        public IEnumerable<IClientGroup> GetClientGroups()
        {
            try
            {
                // A null filter is given and no SysIndexState condition is added, so the result is
                // whatever the accessor reads for a null filter.
                return ClientGroupDataModelAccess.Read(null);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while reading all clientgroups.", exc);
            }
        }

        /// <summary>
        /// Holt eine in der Datenbank persistierte Mandantengruppe (Instanz von <see cref="IClientGroup"/>) ueber Filterkriterien.
        /// Dabei nur nicht geloeschte Mandantengruppen beruecksichtigen.
        /// </summary>
        /// <param name="filterExpression">Filter fuer DbExpress</param>
        /// <returns>Instanz von <see cref="IClientGroup"/></returns>
        /// <exception cref="DmsBusinessException">DmsBusinessException</exception>
        public IClientGroup GetClientGroup(System.Linq.Expressions.Expression<Func<IClientGroup, bool>> filterExpression)
        {
            try
            {
                // The second expression restricts matches to SysIndexState below 65000 in addition
                // to the caller's filter. An InvalidOperationException and a data access error
                // from ReadSingle both become the same DmsBusinessException.
                return ClientGroupDataModelAccess.ReadSingle(filterExpression, cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exc)
            {
                throw new DmsBusinessException("Error while reading single client group.", exc);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while reading single client group.", exc);
            }
        }

        /// <summary>
        /// Indizieren ob eine Mandantengruppe mit dem gegebenen Namen in der Datenbank vorhanden ist.
        /// </summary>
        /// <param name="groupName">Name der Mandantengruppe</param>
        /// <returns>ja wenn die Mandantengruppe in der Datenbank vorhanden ist, sonst nein</returns>
        /// <exception cref="DmsBusinessException">DmsBusinessException</exception>
        public bool ExistsClientGroupByName(string groupName)
        {
            // Runs before the try, so a null or empty name fails here without touching the data
            // layer, and the resulting exception is not wrapped in DmsBusinessException.
            Guard.ArgumentNotNullOrEmptyString(groupName, "groupName");

            try
            {
                var clientGroups = ClientGroupDataModelAccess.Read(c => c.Name == groupName);
                // A null result from Read counts as no match, as does an empty sequence. Any stops
                // at the first element, so two groups with the same name still give true rather
                // than an error.
                return clientGroups != null && clientGroups.Any();
            }
            catch (InvalidOperationException exc)
            {
                throw new DmsBusinessException("Error while reading single client group with name: " + groupName, exc);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while reading single client groupwith name: " + groupName, exc);
            }
        }

        /// <summary>
        /// Ermittelt eine Mandantengruppe anhand des Namens 
        /// </summary>
        /// <param name="groupName">Name der Mandantengruppe</param>
        /// <returns>Mandantengruppe</returns>
        /// <exception cref="DmsBusinessException">DmsBusinessException</exception>
        public IClientGroup GetClientGroupByName(string groupName)
        {
            Guard.ArgumentNotNullOrEmptyString(groupName, "groupName");

            try
            {
                // As in GetClientGroup, the name is matched and only records with SysIndexState
                // below 65000 take part in the single-record read.
                return ClientGroupDataModelAccess.ReadSingle(c => c.Name == groupName, cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exc)
            {
                throw new DmsBusinessException("Error while reading single client group with name: " + groupName, exc);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while reading single client groupwith name: " + groupName, exc);
            }
        }

        /// <summary>
        /// Fuegt Mandantengruppe hinzu.
        /// </summary>
        /// <param name="clientGroupt">Mandantengruppe</param>
        /// <returns>Mandantengruppe</returns>
        /// <exception cref="DmsBusinessException">DmsBusinessException</exception>
        public IClientGroup InsertClientGroup(IClientGroup clientGroupt)
        {
            try
            {
                // Returns the instance it was given after Insert. No name check is made here
                // before inserting; ExistsClientGroupByName is the separate call for that.
                ClientGroupDataModelAccess.Insert(clientGroupt);
                return clientGroupt;
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while inserting a clientGroupt.", exc);
            }
        }
    }
}
