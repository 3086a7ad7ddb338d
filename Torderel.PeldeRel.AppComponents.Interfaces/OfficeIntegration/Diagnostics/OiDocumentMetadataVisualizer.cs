/*
 * Shows the metadata of an Office document for diagnosis, when the diagnostics settings ask for it
 * (ShowDocumentMetadata): ShowDocumentMetadata shows the application, the document and the given
 * metadata in a window that stays open beside the application while the use case goes on; while
 * that window is open, a document adapter's request hands it a dictionary through the adapter's
 * callback, which the adapter fills with the metadata it keeps (its document's custom properties),
 * and the window lists them by name and value. Without an open window a request stays unanswered,
 * so with the setting off nothing shows. Showing again refreshes the open window, or opens a new one
 * once the user closed it.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Diagnostics
{
    [DmsService(typeof(IOiDocumentMetadataVisualizer))]
    public class OiDocumentMetadataVisualizer : IOiDocumentMetadataVisualizer
    {
        private OiDocumentMetadataWindow _window;

        public void RequestDocumentMetadata(Action<IDictionary<string, string>> deliverDocumentMetadata)
        {
            if (deliverDocumentMetadata == null)
                throw new ArgumentNullException(nameof(deliverDocumentMetadata), "NO callback given!");
            if (_window == null || _window.IsDisposed)
                return;

            var documentMetadata = new Dictionary<string, string>();
            deliverDocumentMetadata(documentMetadata);
            _window.ShowDeliveredMetadata(documentMetadata);
        }

        public void ShowDocumentMetadata(string applicationName, string documentName, string metadata)
        {
            if (_window == null || _window.IsDisposed)
                _window = new OiDocumentMetadataWindow();
            _window.ShowGivenMetadata(applicationName, documentName, metadata);
            _window.Show();
            _window.Activate();
        }
    }
}
