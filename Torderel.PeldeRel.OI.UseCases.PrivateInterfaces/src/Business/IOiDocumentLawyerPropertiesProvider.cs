/*
 * Contract for lawyer-context handling of a document. ExistsLawyerContext takes the XML file name
 * by ref, so an implementation can both read the name and replace it for the caller.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiDocumentLawyerPropertiesProvider {
        void CreateLawyerDocumentProperties(OiDocument oiDocument, IDmsDocument rootDocument);

        void PerformCancellationHandling(IOfficeDocumentAdapter documentAdapter);

        void PerformInitialFilingFinalization(OiDocument oiDocument);

        bool ExistsLawyerContext(IOfficeDocumentAdapter documentAdapter, ref string xmlFileName);

        bool IsLawyerContextDocument(IOfficeDocumentAdapter documentAdapter);
    }
}
