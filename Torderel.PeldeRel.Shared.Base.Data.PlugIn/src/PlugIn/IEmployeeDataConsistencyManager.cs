/*
 * Keeps the client numbers that the employees (N_PERSONAL) copy up to date.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    public interface IEmployeeDataConsistencyManager
    {
        void RefreshRedundantRelationClients();

        void RefreshRedundantRelationClient(string clientId);
    }
}
