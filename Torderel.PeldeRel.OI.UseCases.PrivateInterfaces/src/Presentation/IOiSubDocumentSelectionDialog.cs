/*
 * Contract for a dialog that picks one or, with multipleSelect, several sub-documents under a root
 * document and returns them with their parents and positions.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiSubDocumentSelectionDialog {
        IReadOnlyCollection<OiSelectedSubDocument> SelectSubDocuments(
            IDmsDocument rootDocument,
            bool multipleSelect
        );
    }
}
