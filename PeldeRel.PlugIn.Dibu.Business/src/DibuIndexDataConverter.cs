/*
 * Turns a document's index data into booking data and into viewer data, and builds the
 * recognised-text elements shown in the viewer. Null index data gives null from both conversions.
 * The viewer data gets this converter as its OCR builder, so BuildOcrElements runs only when the
 * viewer first reads OcrElements. That method parses only TorderelInfo, records it, and adds one
 * element per recognised field, skipping empty ones.
 */
namespace PeldeRel.PlugIn.Dibu.Business
{
    using System;
    using System.Collections.Generic;
    using PeldeRel.PlugIn.Dibu.Business.OpCodes;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ResourceDataModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;

    /// <summary>
    /// Converts the DibuIndexData to a standard formated object IDocumentData.
    /// </summary>
    [Service(typeof(IDibuIndexDataConverter))]
    public class DibuIndexDataConverter : IDibuIndexDataConverter, IOcrDataBuilder
    {
        /// <summary>
        /// Resolved from the work item's services on first use, so creating the converter does not
        /// need the resource manager; only building OCR elements uses it.
        /// </summary>
        private readonly Lazy<IResourceDataManager> resourceDataManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DibuIndexDataConverter"/> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        public DibuIndexDataConverter([ServiceDependency] WorkItem workItem)
        {
            resourceDataManager = new Lazy<IResourceDataManager>(() => workItem.Services.Get<IResourceDataManager>(true));
        }

        private IResourceDataManager ResourceDataManager
        {
            get { return this.resourceDataManager.Value; }
        }

        /// <summary>
        /// Converts the specified <see cref="DibuIndexData"/> to <see cref="IDocumentData"/>.
        /// </summary>
        /// <param name="dibuIndexData">
        /// Data class, in which the index data of a Dibu Document are stored.
        /// </param>
        /// <returns>A new instance of <see cref="IDocumentData" />.</returns>
        public IDocumentData ConvertToDocumentData(DibuIndexData dibuIndexData)
        {
            // Returns null for null input instead of throwing; the DocumentData constructor does
            // all the mapping.
            return dibuIndexData == null ? null : new DocumentData(dibuIndexData);
        }

        /// <summary>
        /// Converts the specified <see cref="DibuIndexData"/> to <see cref="IDibuViewerData" />.
        /// </summary>
        /// <param name="dibuIndexData">
        /// Data class, in which the index data of a Dibu Document are stored.
        /// </param>
        /// <returns>A new instance of <see cref="IDibuViewerData" />.</returns>
        public IDibuViewerData ConvertToViewerData(DibuIndexData dibuIndexData)
        {
            // No OCR work happens here; it is deferred until the viewer data's OcrElements is
            // read.
            return dibuIndexData == null ? null : new DibuViewerData(dibuIndexData, this);
        }

        /// <inheritdoc />
        public IEnumerable<IOcrElement> BuildOcrElements(DibuIndexData dibuIndexData)
        {
            // Null data or blank TorderelInfo gives an empty list rather than null, so
            // DibuViewerData caches it and does not rebuild.
            if (dibuIndexData == null || string.IsNullOrWhiteSpace(dibuIndexData.TorderelInfo))
            {
                return new List<OcrElement>();
            }

            DmsRecorder.RecordInformation(Reasons.ProcessFlow, DibuIndexDataConverterOpCodes.BuildOcrElements, dibuIndexData.TorderelInfo);

            var voucherInfo = new VoucherInfo();
            // Unlike DocumentData, only TorderelInfo is parsed here, not Stichworte, so keywords
            // found only in Stichworte produce no OCR element.
            voucherInfo.Parse(dibuIndexData.TorderelInfo, null);
            var ocrElements = new List<OcrElement>();

            // Without a Belegtyp keyword the list stays empty, even if other keywords exist.
            if (ContainsOcrInfos(voucherInfo))
            {
                // The order of these calls sets the order of the elements in the returned list.
                AddOcrElementIfNotEmpty(ocrElements, new OcrElementBetrag(voucherInfo, ResourceDataManager));
                AddOcrElementIfNotEmpty(ocrElements, new OcrElementBelegnummer(voucherInfo, ResourceDataManager));
                AddOcrElementIfNotEmpty(ocrElements, new OcrElementBelegdatum(voucherInfo, ResourceDataManager));
                AddOcrElementIfNotEmpty(ocrElements, new OcrElementGegenkonto(voucherInfo, ResourceDataManager));
                AddOcrElementIfNotEmpty(ocrElements, new OcrElementKonto(voucherInfo, ResourceDataManager));
                AddOcrElementIfNotEmpty(ocrElements, new OcrElementKost1(voucherInfo, ResourceDataManager));
                AddOcrElementIfNotEmpty(ocrElements, new OcrElementKost2(voucherInfo, ResourceDataManager));
                AddOcrElementIfNotEmpty(ocrElements, new OcrElementBuchungstext(voucherInfo, ResourceDataManager));
            }

            return ocrElements;
        }

        private static bool ContainsOcrInfos(VoucherInfo voucherInfo)
        {
            return voucherInfo.ExistsKeyword(VoucherKeyword.Belegtyp);
        }

        private static void AddOcrElementIfNotEmpty(ICollection<OcrElement> ocrElements, OcrElement newElement)
        {
            // Elements that report IsEmpty are dropped.
            if (!newElement.IsEmpty)
            {
                ocrElements.Add(newElement);
            }
        }
    }
}
