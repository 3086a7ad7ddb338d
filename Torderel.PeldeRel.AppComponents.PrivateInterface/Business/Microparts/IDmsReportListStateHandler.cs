/*
 * IDmsReportListStateHandler of the app components.
 */
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsReportListStateHandler
    {
        IDmsReportListModel ReportListModel { get; set; }
        void Reset();
    }
}
