/*
 * Stand-in for the document viewer's document (Torderel.DocumentViewer.Contracts.Interfaces
 * .IDocument): its parts, in order.
 */
using System.Collections.Generic;

namespace Torderel.DocumentViewer.Contracts.Interfaces
{
    public interface IDocument
    {
        IEnumerable<IDocumentPart> DocumentParts { get; }
    }
}
