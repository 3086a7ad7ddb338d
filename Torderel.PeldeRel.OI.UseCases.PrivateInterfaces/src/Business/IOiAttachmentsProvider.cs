/*
 * Contract for selecting a mail's attachments under an archive-mail profile, saving them below a
 * temporary path, removing that path, and adding an attachment to a document adapter.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiAttachmentsProvider {
        void SelectAttachments(OiDocument oiDocument, OiProfileArchiveMail archiveMailProfile);

        void SaveAttachments(string temporaryPath, OiDocument oiDocument);

        void RemoveAttachmentsPath(string temporaryPath);

        void AddNewAttachment(IOfficeDocumentAdapter documentAdapter, string fullName, string displayName);
    }
}
