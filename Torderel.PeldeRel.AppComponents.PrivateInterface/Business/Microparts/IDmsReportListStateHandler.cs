/*
 * IDmsReportListStateHandler of the app components.
 */

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Holds the current report list model as a settable property, beside Reset.
    /// </summary>
    public interface IDmsReportListStateHandler
    {
        IDmsReportListModel ReportListModel { get; set; }
        void Reset();
    }
}
