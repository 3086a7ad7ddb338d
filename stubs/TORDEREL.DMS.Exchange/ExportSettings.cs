/*
 * Stand-in for the settings of an export: the folder the export archive is written into, its
 * description, the consultant and client numbers and the client name it is made for, and whether
 * the archive is compressed and shown afterwards. Saved as XML.
 */
namespace TORDEREL.DMS.Exchange
{
    public class ExportSettings : IExportSettings
    {
        public string TargetPath { get; set; }

        public string Description { get; set; }

        public int ConsultantNumber { get; set; }

        public int ClientNumber { get; set; }

        public string ClientName { get; set; }

        public bool Compress { get; set; }

        public bool ShowInExplorer { get; set; }
    }
}
