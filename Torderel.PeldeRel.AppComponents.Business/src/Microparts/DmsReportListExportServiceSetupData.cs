/*
 * This is an XML-serializable settings record with root element "ExportService". Version is
 * written as an attribute and every other property as an element. Only BaseFilename has logic. Its
 * getter substitutes the default name when the stored one is empty and replaces characters that
 * are invalid in file names with underscores. It stores the cleaned value back, so later reads and
 * serializations see the corrected name. TimestampFormat and HtmlStyleTemplate get no defaults
 * here; the setup class's default instance supplies them.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
    [Serializable]
    [XmlSerializerAssembly]
    [XmlRoot("ExportService")]
    public sealed class DmsReportListExportServiceSetupData : IDmsReportListExportServiceSetupData
    {
        /// <summary>
        /// Version number of this Data-Object to be serialized.
        /// </summary>
        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// Flag if the generated export file will be opened with the default application afterwards.
        /// </summary>
        [XmlElement]
        public bool OpenAfterExport { get; set; }

        [XmlElement]
        public bool ExportToCsv { get; set; }

        [XmlElement]
        public bool UseDmsIniPath { get; set; }

        [XmlElement]
        public bool SkipFolderBrowser { get; set; }

        /// <summary>
        /// Basename for the export file.
        /// </summary>
        /// <value>
        /// The base filename.
        /// </value>
        [XmlElement]
        public string BaseFilename
        {
            get
            {
                // This getter writes to the field. A null or empty name becomes "ReportListData"
                // permanently, not just for this read.
                if (string.IsNullOrEmpty(_baseFileName))
                    _baseFileName = DmsReportListExportServiceSetup.ReportListFileName;

                // we do not want to function to fail because of incorrect
                // filenames in the future or corrupt filenames, so
                // we make sure its always OK on get
                GuardValidFileName();

                return _baseFileName;
            }
            set
            {
                // The raw value is stored unchanged. Cleaning happens only on the next get.
                _baseFileName = value;
            }
        }

        /// <summary>
        /// Gets or sets the timestamp format.
        /// </summary>
        /// <value>
        /// The timestamp format.
        /// </value>
        [XmlElement]
        public string TimestampFormat { get; set; }

        /// <summary>
        /// Flag if the generated export file will be opened with the default application afterwards.
        /// </summary>
        [XmlElement]
        public bool HtmlAutoOpen { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [HTML use style template].
        /// </summary>
        /// <value>
        /// <c>true</c> if [HTML use style template]; otherwise, <c>false</c>.
        /// </value>
        [XmlElement]
        public bool HtmlUseStyleTemplate { get; set; }

        /// <summary>
        /// Gets or sets the HTML style template.
        /// </summary>
        /// <value>
        /// The HTML style template.
        /// </value>
        [XmlElement]
        public string HtmlStyleTemplate { get; set; }

        private string _baseFileName;

        /// <summary>
        /// This copies the name to a char array and overwrites, by position, every character found
        /// in Path.GetInvalidFileNameChars() with an underscore. The length stays the same. For
        /// example, on Windows "Report:List?" becomes "Report_List_". Slashes and backslashes are
        /// also in that set, so the result stays a single file name without folder parts.
        /// </summary>
        private void GuardValidFileName()
        {
            var invalidChars = Path.GetInvalidFileNameChars();
            if (!String.IsNullOrEmpty(_baseFileName))
            {
                var chars = _baseFileName.ToCharArray();
                // j counts the position alongside the foreach, so each replacement lands at the
                // matching index in chars.
                int j = 0;
                foreach (Char c in _baseFileName)
                {
                    if (Array.IndexOf(invalidChars, c) > -1)
                        chars[j] = '_';
                    j++;
                }
                _baseFileName = new string(chars);
            }
        }
    }
}
