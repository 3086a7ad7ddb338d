/*
 * Stand-in for the document viewer: a document of files (see IDocument), with the receipt id the
 * program gives it.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.DocumentViewer.Contracts.Interfaces;

namespace Torderel.DocumentViewer.Viewer
{
    internal sealed class Document : IDocument
    {
        public Document(IEnumerable<DocumentPart> parts)
        {
            Parts = parts.ToList();
        }

        public IList<DocumentPart> Parts { get; }

        public IEnumerable<IDocumentPart> DocumentParts => Parts;

        public string BelegGuid { get; set; }

        public int PageCount => Parts.Sum(part => part.PageCount);
    }
}
