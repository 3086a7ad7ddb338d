/*
 * Persists the kinds of outbound post (N_PA_ART).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IOutboundTypePersistenceService
    {
        int DeleteAllOutboundTypes();

        IOutboundType InsertOutboundType(IOutboundType outboundType);
    }
}
