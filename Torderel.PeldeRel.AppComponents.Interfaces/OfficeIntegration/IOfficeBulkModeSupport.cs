/*
 * An application adapter that works on a selection of several items (Outlook's explorer): archiving
 * them, or adding the first to a DMS document.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeBulkModeSupport
    {
        void ArchiveSelectedDocuments();

        void AddSelectedDocumentsToDocument();
    }
}
