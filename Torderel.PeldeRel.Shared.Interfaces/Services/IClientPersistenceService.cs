/*
 * Persists the clients (N_MANDANT) and refreshes the company values they copy.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Reads clients by Guid or string id, or the advocate default client, and inserts or updates
    /// single clients. Bulk changes arrive either as XML or as typed mappings, together with the
    /// modifying user's name.
    /// </summary>
    public interface IClientPersistenceService
    {
        IClient GetAdvocateDefault();

        IClient GetClientByGuid(Guid guid);

        IClient GetClientById(string id);

        IClient InsertClient(IClient client);

        void UpdateClient(IClient client);

        /// <summary>
        /// This overload takes the Guid mappings as one XML string, and the overload below takes
        /// them as a sequence of IGuidIdMapping.
        /// </summary>
        void UpdateAllClientGuids(string xml, string sysModifyUserName);

        void UpdateAllClientGuids(IEnumerable<IGuidIdMapping> enumerable, string sysModifyUserName);

        void RefreshRedundantRelationCompanyAndStructures(ICompany company);

        void RefreshRedundantRelationCompaniesAndStructures();

        void SaveClients(string xml, string sysModifyUserName);
    }
}
