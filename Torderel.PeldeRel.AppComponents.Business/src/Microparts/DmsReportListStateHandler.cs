/*
 * Registered as the IDmsReportListStateHandler service, this class holds the current report list
 * model between steps. Reset clears it to null.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
    [Service(typeof(IDmsReportListStateHandler))]
    public sealed class DmsReportListStateHandler : DmsBaseMicropartService, IDmsReportListStateHandler
    {
        public IDmsReportListModel ReportListModel
        {
            get;
            set;
        }

        public void Reset()
        {
            ReportListModel = null;
        }
    }
}
