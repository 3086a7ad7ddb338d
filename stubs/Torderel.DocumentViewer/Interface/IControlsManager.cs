/*
 * Stand-in for the document viewer's factory (Torderel.DocumentViewer.Interface.IControlsManager):
 * viewer controls, documents of files, and markers.
 */
using System.Collections.Generic;
using System.Windows;
using Torderel.DocumentViewer.Contracts;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;

namespace Torderel.DocumentViewer.Interface
{
    public interface IControlsManager
    {
        IDocumentViewerUC CreateDocumentViewer();

        IDocument createDocument(IEnumerable<FileDefinition> fileDefinitions);

        void setBelegGuidToDocument(IDocument document, string belegGuid);

        IMarker createMarker(string id, MarkerType type, MarkerConfidence confidence, Rect rectangle, string name, string value);
    }
}
