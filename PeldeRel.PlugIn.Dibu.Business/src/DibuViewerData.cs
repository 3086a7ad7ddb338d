/*
 * Wraps one document's index data as the viewer's data context. Id and Notiz are read straight
 * from the index data, while the OCR elements are built by the injected builder on first request
 * and then kept for later reads.
 */
namespace PeldeRel.PlugIn.Dibu.Business
{
    using System.Collections.Generic;
    using Torderel.Framework.Diagnostics;

    /// <summary>
    /// Data class that serves as DataContext for the DocumentViewer
    /// </summary>
    public class DibuViewerData : IDibuViewerData
    {
        /// <summary>
        /// Beinhaltet die fuer die Anzeige von dibu notwendigen Daten
        /// </summary>
        private readonly DibuIndexData indexData;

        /// <summary>
        /// The converter passes itself here, so one object both converts the index data and builds
        /// its OCR elements.
        /// </summary>
        private readonly IOcrDataBuilder ocrDataBuilder;

        private IEnumerable<IOcrElement> ocrData;

        /// <summary>
        /// Initializes a new instance of the <see cref="DibuViewerData" /> class.
        /// </summary>
        /// <param name="indexData">DibuIndexData object for the displayed document</param>
        /// <param name="ocrDataBuilder">The ocr data builder for a dibu document.</param>
        public DibuViewerData(DibuIndexData indexData, IOcrDataBuilder ocrDataBuilder)
        {
            this.indexData = indexData;
            this.ocrDataBuilder = ocrDataBuilder;
        }

        /// <summary>
        /// Gets the TextBlocks with OCR information
        /// </summary>
        public IEnumerable<IOcrElement> OcrElements
        {
            // Built once on first access and cached in ocrData. A null result would be rebuilt on
            // every read, but the shown builder returns an empty list, never null.
            get { return this.ocrData ?? (this.ocrData = this.ocrDataBuilder.BuildOcrElements(this.indexData)); }
        }

        /// <summary>
        /// Gets a string id with the unique documentId contained in this DataContext instance
        /// </summary>
        public string Id
        {
            get { return this.indexData.Id; }
        }

        /// <summary>
        /// Gets the note that is attached to the documentId specified
        /// </summary>
        public string Notiz
        {
            get { return this.indexData.Notiz; }
        }
    }
}
