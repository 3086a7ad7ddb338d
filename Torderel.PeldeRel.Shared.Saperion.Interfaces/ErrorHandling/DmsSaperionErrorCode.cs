/*
 * The error codes with which the archive access reports why it could not change a document (the
 * ErrorCode of its exceptions): a mandatory property is missing, saving the changes failed, or
 * another user has the document checked out or locked.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.ErrorHandling
{
    public static class DmsSaperionErrorCode
    {
        public const int MissingMandatoryDocumentProperty = 201;

        public const int DocumentSaveChangesFailed = 202;

        public const int DocumentCheckedOutByUser = 203;

        public const int DocumentLockedByUser = 204;
    }
}
