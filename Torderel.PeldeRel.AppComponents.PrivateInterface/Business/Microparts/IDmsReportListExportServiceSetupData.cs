/*
 * IDmsReportListExportServiceSetupData of the app components.
 */

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Settings of the report list export: flags for the output, the base file name and timestamp
    /// format, and HTML options.
    /// </summary>
    public interface IDmsReportListExportServiceSetupData
    {
        string Version { get; set; }
        bool OpenAfterExport { get; set; }
        bool ExportToCsv { get; set; }
        bool UseDmsIniPath { get; set; }
        bool SkipFolderBrowser { get; set; }
        string BaseFilename { get; set; }
        string TimestampFormat { get; set; }
        bool HtmlAutoOpen { get; set; }
        /// <summary>
        /// HtmlStyleTemplate is a string that goes with this flag.
        /// </summary>
        bool HtmlUseStyleTemplate { get; set; }
        string HtmlStyleTemplate { get; set; }
    }
}
