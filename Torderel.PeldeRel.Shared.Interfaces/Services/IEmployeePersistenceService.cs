/*
 * Refreshes the client values that the employees (N_PERSONAL) copy.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IEmployeePersistenceService
    {
        void RefreshRedundantRelationClient(IClient client);

        void RefreshRedundantRelationClients();
    }
}
