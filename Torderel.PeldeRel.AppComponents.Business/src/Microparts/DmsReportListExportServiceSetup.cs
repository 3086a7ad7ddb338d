/*
 * Wraps an export-settings data object and supplies a lazily built default set when the caller
 * passes none. The constructor falls back to the default's data object on null and fills in a
 * missing Version with "1.0". Configuration exposes the data through its interface. Dispose drops
 * the reference, so Configuration returns null afterwards.
 */
using System;
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.Framework.ConfigurationModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
    /// <seealso cref="Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts.IDmsReportListExportServiceSetup" />
    [ConfigurationSerializable(typeof(DmsReportListExportServiceSetupData))]
    public sealed class DmsReportListExportServiceSetup : IDmsReportListExportServiceSetup, IDisposable
    {
        /// <summary>
        /// This is the fallback base file name. The data class's BaseFilename getter also uses it
        /// whenever the stored name is null or empty.
        /// </summary>
        internal const string ReportListFileName = "ReportListData";
        /// <summary>
        /// This is a .NET custom date-time format. It gives year-month-day and 24-hour time joined
        /// by underscores and dashes, which avoids the colon that is invalid in Windows file names.
        /// </summary>
        internal const string DefaultTimeStamp = "yyyy-MM-dd_HH-mm-ss";
        internal const string DefaultCssTemplate = @"table, th, tr, td {
border: 1px solid #5EB226;
border-collapse: collapse;
padding: 5px;}
th {
font-family: ""Segoe UI"", sans-serif;
}
td {
font-family: ""Segoe UI"", sans-serif;
}
tr:nth-child(even) {
background-color: #E1EFCF;
}
h1 {
font-family: Georgia, serif;
color: #039A9A;
}
";

        /// <summary>
        /// This caches the default instance. It is created on the first read of DefaultSetup and
        /// reused afterwards.
        /// </summary>
        private static DmsReportListExportServiceSetup _defaultSetup;
        private DmsReportListExportServiceSetupData _serviceSetupData;

        internal static DmsReportListExportServiceSetup DefaultSetup { 
            get
            {
                if (_defaultSetup == null)
                {
                    // HtmlAutoOpen is not set here, so the default leaves it false.
                    _defaultSetup = new DmsReportListExportServiceSetup(
                        new DmsReportListExportServiceSetupData
                        {
                            ExportToCsv = true,
                            OpenAfterExport = true,
                            UseDmsIniPath = true,
                            Version = "1.0",
                            SkipFolderBrowser = false,
                            BaseFilename = ReportListFileName,
                            TimestampFormat = DefaultTimeStamp,
                            HtmlUseStyleTemplate = true,
                            HtmlStyleTemplate = DefaultCssTemplate
                        }
                    );
                }
                return _defaultSetup;
            }}

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsReportListExportServiceSetup"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public DmsReportListExportServiceSetup(DmsReportListExportServiceSetupData configuration)
        {
            _serviceSetupData = configuration;

            if (_serviceSetupData == null)
            {
                // With a null argument, this instance holds the very same data object as the
                // default setup, so changes made through either instance are seen by both.
                _serviceSetupData = DefaultSetup.Configuration as DmsReportListExportServiceSetupData;
            }

            // The data can still be null here if the default instance was disposed, because its
            // Configuration then returns null. The Version fix changes the passed object in place.
            if (_serviceSetupData != null && string.IsNullOrEmpty(_serviceSetupData.Version))
            {
                //for compatibility of earlier versions
                _serviceSetupData.Version = "1.0";
            }
        }

        /// <summary>
        /// Gets the configuration of this instance.
        /// </summary>
        public IDmsReportListExportServiceSetupData Configuration
        {
            // This returns null after Dispose has run.
            get { return _serviceSetupData; }
        }

        /// <summary>
        /// Releases the configuration data.
        /// </summary>
        public void Dispose()
        {
            _serviceSetupData = null;
        }
    }
}
