/*
 * Stand-in for the export engine: writes documents into a structured export folder (the archive),
 * the format the export viewer reads. The archive is a new folder DMSExport_<date>_<time> in the
 * settings' target folder; each document becomes the folder <client>/<number> in it (client: the
 * index field MANDANT_BEZ, else MANDANT_NR; number: its position in the export, five digits) with
 * its files under an order prefix NN_, an index.txt of its index fields (NAME=VALUE, UTF-8, its
 * unique id last as UNIQUE_DOK_ID) and, when it has any, a customProperties.txt. The archive's root
 * holds archive.txt (description, client, consultant and client numbers, export date, counts) and
 * the log PELDEREL_StructuredExport.log with a line per document and per error. The archive can be
 * renamed, compressed into <archive>.zip (replacing the folder), shown, or deleted. Settings are
 * kept as XML; the target folder is chosen in a small dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TORDEREL.DMS.Exchange
{
    public class Export : IExport
    {
        public const string IndexFileName = "index.txt";
        public const string CustomPropertiesFileName = "customProperties.txt";
        public const string ArchiveDataFileName = "archive.txt";
        public const string LogFileName = "PELDEREL_StructuredExport.log";
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private string archive;
        private DateTime exportDate;
        private int written;
        private readonly List<string> errors = new List<string>();

        public IExportSettings Settings { get; set; } = new ExportSettings();

        /// <summary>The archive folder (or, once compressed, the archive file).</summary>
        public string ArchivePath => archive;

        public void LoadSettings(string fileName)
        {
            if (File.Exists(fileName))
            {
                using (var stream = File.OpenRead(fileName))
                    Settings = (ExportSettings)new XmlSerializer(typeof(ExportSettings)).Deserialize(stream);
            }
            else
            {
                Settings = new ExportSettings { TargetPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) };
            }
        }

        public void SaveSettings(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            var settings = new ExportSettings
            {
                TargetPath = Settings.TargetPath, Description = Settings.Description, ConsultantNumber = Settings.ConsultantNumber,
                ClientNumber = Settings.ClientNumber, ClientName = Settings.ClientName, Compress = Settings.Compress, ShowInExplorer = Settings.ShowInExplorer
            };
            using (var stream = File.Create(fileName))
                new XmlSerializer(typeof(ExportSettings)).Serialize(stream, settings);
        }

        /// <summary>
        /// Asks for the target folder and the description of the export; false when the dialog is
        /// cancelled or the folder left empty.
        /// </summary>
        public bool SelectPath()
        {
            using (var dialog = new Form { Text = "Dokumente exportieren", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen,
                                           ClientSize = new Size(440, 130), MaximizeBox = false, MinimizeBox = false, ShowInTaskbar = false })
            {
                var path = new TextBox { Name = "TargetPath", Text = Settings.TargetPath, Location = new Point(110, 12), Size = new Size(280, 20) };
                var browse = new Button { Text = "...", Location = new Point(396, 11), Size = new Size(32, 22) };
                var description = new TextBox { Name = "Description", Text = Settings.Description, Location = new Point(110, 44), Size = new Size(318, 20) };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(272, 92) };
                var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(353, 92) };
                browse.Click += delegate
                {
                    using (var folder = new FolderBrowserDialog { SelectedPath = path.Text })
                        if (folder.ShowDialog(dialog) == DialogResult.OK)
                            path.Text = folder.SelectedPath;
                };
                dialog.Controls.AddRange(new Control[]
                {
                    new Label { Text = "Exportverzeichnis:", Location = new Point(8, 15), AutoSize = true }, path, browse,
                    new Label { Text = "Beschreibung:", Location = new Point(8, 47), AutoSize = true }, description, ok, cancel
                });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog() != DialogResult.OK || path.Text.Trim().Length == 0)
                    return false;
                Settings.TargetPath = path.Text.Trim();
                Settings.Description = description.Text;
                return true;
            }
        }

        public void InitWriter()
        {
            exportDate = DateTime.Now;
            written = 0;
            errors.Clear();
            string name = "DMSExport_" + exportDate.ToString("yyyyMMdd_HHmmss");
            archive = Path.Combine(Settings.TargetPath, name);
            for (int i = 2; Directory.Exists(archive) || File.Exists(archive + ".zip"); i++)
                archive = Path.Combine(Settings.TargetPath, name + "_" + i);
            Directory.CreateDirectory(archive);
            File.WriteAllText(Path.Combine(archive, LogFileName), string.Format("{0:dd.MM.yyyy HH:mm:ss} Export nach {1}{2}", exportDate, archive, Environment.NewLine), Utf8);
        }

        public void WriteDocument(IDocument document)
        {
            string client = Field(document, "MANDANT_BEZ") ?? Field(document, "MANDANT_NR") ?? "Ohne Mandant";
            string folder = Path.Combine(archive, FileName(client), (written + 1).ToString("00000"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < document.Files.Count; i++)
                File.Copy(document.Files[i], Path.Combine(folder, (i + 1).ToString("00") + "_" + Path.GetFileName(document.Files[i])), true);
            var index = document.IndexData.Where(field => !field.Key.Equals("UNIQUE_DOK_ID", StringComparison.OrdinalIgnoreCase))
                                .Select(field => field.Key + "=" + field.Value).ToList();
            index.Add("UNIQUE_DOK_ID=" + document.GUID);
            File.WriteAllLines(Path.Combine(folder, IndexFileName), index, Utf8);
            if (document.CustomProperties.Count > 0)
                File.WriteAllLines(Path.Combine(folder, CustomPropertiesFileName), document.CustomProperties.Select(p => p.Key + "=" + p.Value), Utf8);
            written++;
            Log(string.Format("Dokument {0} ({1}) exportiert nach {2}", document.GUID, document.Description, folder));
        }

        public void AddErrorInfo(int index, string description, string guid, string message)
        {
            string error = string.Format("Fehler bei Dokument {0} {1} {2}: {3}", index + 1, description, guid, message);
            errors.Add(error);
            Log(error);
        }

        public void CloseWriter()
        {
            WriteArchiveData();
            Log(string.Format("{0} Dokument(e) exportiert, {1} Fehler", written, errors.Count));
        }

        public void DeleteAll()
        {
            if (Directory.Exists(archive))
                Directory.Delete(archive, true);
            else if (File.Exists(archive))
                File.Delete(archive);
        }

        public string GetDescription()
        {
            return Settings.Description;
        }

        public void ShowCompletionDialog()
        {
            string text = string.Format("Es wurden {0} Dokument(e) exportiert nach\n{1}", written, archive);
            if (errors.Count > 0)
                text += string.Format("\n\n{0} Dokument(e) konnten nicht exportiert werden (siehe {1}).", errors.Count, LogFileName);
            MessageBox.Show(text, "Dokumente exportieren", MessageBoxButtons.OK, errors.Count > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }

        public void UpdateArchiveData(string description, string clientName, int consultantNumber, int clientNumber)
        {
            Settings.Description = description;
            Settings.ClientName = clientName;
            Settings.ConsultantNumber = consultantNumber;
            Settings.ClientNumber = clientNumber;
            WriteArchiveData();
        }

        public void RenameArchive(string archiveName)
        {
            string renamed = Path.Combine(Path.GetDirectoryName(archive), FileName(archiveName));
            Directory.Move(archive, renamed);
            archive = renamed;
        }

        public void CompressArchive()
        {
            string zip = archive + ".zip";
            ZipFile.CreateFromDirectory(archive, zip);
            Directory.Delete(archive, true);
            archive = zip;
        }

        public void ShowArchiveInExplorer()
        {
            Process.Start(new ProcessStartInfo(Directory.Exists(archive) ? archive : Path.GetDirectoryName(archive)) { UseShellExecute = true });
        }

        private void WriteArchiveData()
        {
            File.WriteAllLines(Path.Combine(archive, ArchiveDataFileName), new[]
            {
                "Description=" + Settings.Description,
                "ClientName=" + Settings.ClientName,
                "ConsultantNumber=" + Settings.ConsultantNumber,
                "ClientNumber=" + Settings.ClientNumber,
                "ExportDate=" + exportDate.ToString("dd.MM.yyyy HH:mm:ss"),
                "Documents=" + written,
                "Errors=" + errors.Count
            }, Utf8);
        }

        private void Log(string line)
        {
            File.AppendAllText(Path.Combine(archive, LogFileName), string.Format("{0:dd.MM.yyyy HH:mm:ss} {1}{2}", DateTime.Now, line, Environment.NewLine), Utf8);
        }

        private static string Field(IDocument document, string name)
        {
            string value;
            return document.IndexData.TryGetValue(name, out value) && value.Length > 0 ? value : null;
        }

        private static string FileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/' }))
                name = name.Replace(c, '_');
            return name;
        }
    }
}
