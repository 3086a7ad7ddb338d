/*
 * Shows the metadata of an Office document for diagnosis: it asks a document adapter for the
 * metadata it keeps (through the given callback) and shows the metadata of an application's
 * document.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Diagnostics
{
    public interface IOiDocumentMetadataVisualizer
    {
        void RequestDocumentMetadata(Action<IDictionary<string, string>> deliverDocumentMetadata);

        void ShowDocumentMetadata(string applicationName, string documentName, string metadata);
    }
}
