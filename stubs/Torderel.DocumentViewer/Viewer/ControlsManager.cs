/*
 * Stand-in for the document viewer's factory (see IControlsManager), a service of the viewer's
 * plug-in package.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Torderel.DocumentViewer.Contracts;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;
using Torderel.DocumentViewer.Interface;
using Torderel.Framework.PlugInModel;

namespace Torderel.DocumentViewer.Viewer
{
    [Service(typeof(IControlsManager))]
    public sealed class ControlsManager : IControlsManager
    {
        public IDocumentViewerUC CreateDocumentViewer()
        {
            return new DocumentViewerUC();
        }

        public IDocument createDocument(IEnumerable<FileDefinition> fileDefinitions)
        {
            return new Document(fileDefinitions.Select(file => new DocumentPart(file)));
        }

        public void setBelegGuidToDocument(IDocument document, string belegGuid)
        {
            ((Document)document).BelegGuid = belegGuid;
        }

        public IMarker createMarker(string id, MarkerType type, MarkerConfidence confidence, Rect rectangle, string name, string value)
        {
            return new Marker(id, type, confidence, rectangle, name, value);
        }
    }
}
