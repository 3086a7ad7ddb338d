/*
 * Persists the document types of inbound post (N_PE_DOKUART).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IInboundDocumentTypePersistenceService
    {
        int DeleteAllInboundDocumentTypes();

        IInboundDocumentType InsertInboundDocumentType(IInboundDocumentType inboundDocumentType);
    }
}
