/*
 * Contract for building link information for DMS documents and sub-documents, for converting and
 * processing legacy links on an OiDocument, and for producing a link file path from a DMS
 * document.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiDocumentLinkService {
        OiDocumentLinkInfo GetDocumentLinkInfo(IDmsDocument document);
        void ConvertLegacyDocumentLinks(OiDocument oiDocument);
        OiOutlookDocumentLinkInfo GetOutlookDocumentLinkInfo(OiDocument oiDocument, IDmsDocument documentToLink);
        OiOutlookDocumentLinkInfo GetOutlookSubDocumentLinkInfoAsFile(IDmsDocument subDocument);
        void ProcessLegacyDocumentLinks(OiDocument oiDocument, IDmsDocument rootDocument);
        string CreateDlkLinkFileFromDmsDocument(IDmsDocument dmsDocument);
    }
}
