/*
 * The office integration's settings, in groups; OiSettingsService reads them from XML.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public class OiSettings
    {
        public OiInfrastructureSettings InfrastructureSettings { get; set; } = new OiInfrastructureSettings();

        public OiOutlookSettings OutlookSettings { get; set; } = new OiOutlookSettings();

        public OiUseCaseParameter UseCaseParameter { get; set; } = new OiUseCaseParameter();

        public OiDiagnosticsSettings DiagnosticsSettings { get; set; } = new OiDiagnosticsSettings();
    }
}
