/*
 * Stand-in: the settings of an export (see ExportSettings).
 */
namespace TORDEREL.DMS.Exchange
{
    public interface IExportSettings
    {
        string TargetPath { get; set; }

        string Description { get; set; }

        int ConsultantNumber { get; set; }

        int ClientNumber { get; set; }

        string ClientName { get; set; }

        bool Compress { get; set; }

        bool ShowInExplorer { get; set; }
    }
}
