/*
 * A document adapter whose item carries attachments (an Outlook item): the attachments it has and
 * adding a file as a new one.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeDocumentAttachmentProvider
    {
        IReadOnlyList<IOfficeAttachmentAdapter> ProvideAttachments();

        void AddNewAttachment(string fullName, string displayName);
    }
}
