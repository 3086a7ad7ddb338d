/*
 * Contract for applying field mappings to one OiDocument.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiFieldMappingService {
        void ProcessFieldMappings(OiDocument oiDocument);
    }
}
