/*
 * Persists the kinds of inbound post (N_PE_ART).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IInboundTypePersistenceService
    {
        int DeleteAllInboundTypes();

        IInboundType InsertInboundType(IInboundType inboundType);
    }
}
