/*
 * Contract that adds revision information for a root document and reports success.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiRevisionInfoService {
        bool AddRevisionInfo(OiDocument oiDocument, IDmsDocument rootDocument);
    }
}
