/*
 * Stand-in for the document viewer's part of a document (Torderel.DocumentViewer.Contracts
 * .Interfaces.IDocumentPart): one file with its pages, its note and the markers of its pages.
 */
namespace Torderel.DocumentViewer.Contracts.Interfaces
{
    public interface IDocumentPart
    {
        string Note { get; set; }

        void AddMarker(IMarker marker, int pageIndex);
    }
}
