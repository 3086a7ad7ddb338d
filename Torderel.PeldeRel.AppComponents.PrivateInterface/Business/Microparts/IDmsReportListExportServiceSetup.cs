/*
 * IDmsReportListExportServiceSetup of the app components.
 */

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Wraps the export settings; Configuration has only a getter, while the object it returns has
    /// settable members.
    /// </summary>
    public interface IDmsReportListExportServiceSetup
    {
        IDmsReportListExportServiceSetupData Configuration { get; }
    }
}
