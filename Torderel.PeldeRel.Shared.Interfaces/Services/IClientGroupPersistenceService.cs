/*
 * Persists the client groups (N_MANDANT_GRUPPE).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Checks whether a group name exists and inserts client groups; it offers no read, update or
    /// delete.
    /// </summary>
    public interface IClientGroupPersistenceService
    {
        bool ExistsClientGroupByName(string groupName);

        IClientGroup InsertClientGroup(IClientGroup clientGroupt);
    }
}
