/*
 * Diagnostics of the office integration: whether a document's metadata is shown.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public class OiDiagnosticsSettings
    {
        public bool ShowDocumentMetadata { get; set; }
    }
}
