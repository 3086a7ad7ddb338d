/*
 * Contract for writing DMS values into Office captions, fields and document properties, and for
 * filling Office property values from a root document. UpdateCaptions takes forceRefresh, which
 * defaults to false when the caller leaves it out.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiDocumentPropertiesProvider {
        void UpdateCaptions(OiDocument oiDocument, IDmsDocument rootDocument, bool forceRefresh = false);

        void UpdateFields(OiDocument oiDocument, IDmsDocument rootDocument);

        void PassLawyerDocumentPropertiesToOffice(
            OiDocument oiDocument,
            IReadOnlyDictionary<string, OiDocumentProperty> documentProperties
        );

        void GetValueForDocumentProperties(
            IReadOnlyDictionary<string, OiDocumentProperty> officeProperties,
            IDmsDocument rootDocument
        );
    }
}
