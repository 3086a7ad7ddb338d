/*
 * Converts the document ids of the archive's user interface (frontend uids): to the hexadecimal
 * uid of the archive, and to the GUID (UNIQUE_DOK_ID) of the document in the archive named.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IDmsDocumentHelper
    {
        string ConvertFrontendUidToHexUid(string frontendUid);

        string ConvertFrontendUidToGuid(string frontendUid, string archiveName);
    }
}
