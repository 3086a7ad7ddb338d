/*
 * IDmsReportListExportService of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Exports the report list; its settings come from Setup, which exposes them through
    /// Configuration.
    /// </summary>
    public interface IDmsReportListExportService
    {
        IDmsReportListExportServiceSetup Setup { get; }
        /// <summary>
        /// autoOpenHtml is passed on each call, beside the HtmlAutoOpen setting of the
        /// configuration.
        /// </summary>
        void ExportReportList(bool autoOpenHtml);
    }
}
