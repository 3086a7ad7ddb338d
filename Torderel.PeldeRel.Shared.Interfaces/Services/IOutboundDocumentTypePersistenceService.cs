/*
 * Persists the document types of outbound post (N_PA_DOKUART).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IOutboundDocumentTypePersistenceService
    {
        int DeleteAllOutboundDocumentTypes();

        IOutboundDocumentType InsertOutboundDocumentType(IOutboundDocumentType outboundDocumentType);
    }
}
