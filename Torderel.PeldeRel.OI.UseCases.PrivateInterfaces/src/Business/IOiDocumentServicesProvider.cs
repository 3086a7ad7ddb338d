/*
 * Contract for creating an empty DMS document for a given name.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiDocumentServicesProvider {
        IDmsDocument CreateNewEmptyDmsDocument(string ddcName);
    }
}
