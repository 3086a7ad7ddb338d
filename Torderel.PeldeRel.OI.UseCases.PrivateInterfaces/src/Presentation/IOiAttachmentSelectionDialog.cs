/*
 * Contract for a dialog that returns the attachments chosen from those given for an Outlook item.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiAttachmentSelectionDialog {
        IReadOnlyList<IOfficeAttachmentAdapter> SelectAttachments(
            IOfficeDocumentAdapter outlookItem,
            IReadOnlyList<IOfficeAttachmentAdapter> attachments
        );
    }
}
