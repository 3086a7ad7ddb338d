/*
 * The Office host of a test as Word runs the add-in: the archive client stand-in (its settings
 * copied into a new folder without the DMS database, so that its documents leave no rows there;
 * logged in as OCR), the office integration's profiles of
 * examples/OfficeAddIn in its configuration folder, and a Word that loaded the add-in (Connect) and
 * opens documents with the given bytes and title from files of a new folder; each document carries
 * a new GUID in its property KAW010995, as another program sets it, which archiving makes its
 * UNIQUE_DOK_ID. Before the first test a Word document is archived and closed: it is the first of
 * the archive, which the archive client stand-in's query masks select. Disposing a host closes
 * Word's documents and disconnects the add-in. The tests run one at a time, as one Office user
 * works.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Torderel.PeldeRel.OI.AddIn.OfficeApp;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Torderel.PeldeRel.OI.AddIn.Tests
{
    internal sealed class OfficeHost : IDisposable
    {
        static OfficeHost()
        {
            var bin = Path.GetDirectoryName(typeof(Connect).Assembly.Location);
            var folder = Path.Combine(Path.GetTempPath(), "archive-" + Guid.NewGuid().ToString("N"));
            var settings = XDocument.Load(Path.Combine(bin, "Saperion.settings.xml"));
            var folders = settings.Root.Element("Folders");
            foreach (var name in new[] { "Documents", "Ini" })
                folders.SetAttributeValue(name, Path.Combine(folder, name));
            folders.SetAttributeValue("Masks", Path.Combine(bin, "Saperion", "Masks"));
            Directory.CreateDirectory(folder);
            settings.Root.Element("DmsDatabase")?.Remove();
            settings.Save(Path.Combine(folder, "Saperion.settings.xml"));
            Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(folder, "Saperion.settings.xml"));
            var configuration = DmsConfigDb.GetComponentConfigPath(DmsComponentId.Oi3.ToString());
            Directory.CreateDirectory(configuration);
            File.Copy(Path.Combine(bin, "..", "examples", "OfficeAddIn", "OiProfiles.xml"), Path.Combine(configuration, "OiProfiles.xml"), true);
            Archive = DmsServiceProvider.GetService<ISaperionApplication>();
            Archive.Login("OCR", "geheim");
            using (var host = new OfficeHost())
            {
                host.Open("Rahmenvertrag", Encoding.UTF8.GetBytes("Rahmenvertrag"));
                host.AddIn.Archive(new RibbonControl("cmdArchive"));
            }
        }

        public OfficeHost()
        {
            Array custom = null;
            AddIn.OnConnection(Word, ext_ConnectMode.ext_cm_Startup, null, ref custom);
        }

        public static ISaperionApplication Archive { get; }

        public ApplicationClass Word { get; } = new ApplicationClass();

        public Connect AddIn { get; } = new Connect();

        public Document Open(string title, byte[] content, string fileName = "Brief.docx")
        {
            var folder = Path.Combine(Path.GetTempPath(), "word-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, fileName), content);
            var document = Word.Documents.Open(Path.Combine(folder, fileName));
            document.BuiltInDocumentProperties["Title"].Value = title;
            document.CustomDocumentProperties.Add("KAW010995", false, MsoDocProperties.msoPropertyTypeString, Guid.NewGuid().ToString());
            return document;
        }

        /// <summary>
        /// Puts the given profiles (the children of OiProfiles) in place of the example's until the
        /// result is disposed.
        /// </summary>
        public static IDisposable UseProfiles(string profiles)
        {
            var file = Path.Combine(DmsConfigDb.GetComponentConfigPath(DmsComponentId.Oi3.ToString()), "OiProfiles.xml");
            var example = File.ReadAllText(file);
            File.WriteAllText(file, "<OiProfiles>" + profiles + "</OiProfiles>");
            return new Restorer(() => File.WriteAllText(file, example));
        }

        /// <summary>The archive's document of an Office document that lies in its checkout folder.</summary>
        public static IDocument Archived(Document document)
        {
            var archived = Archive.CreateDoc();
            archived.Load(Path.GetFileName(Path.GetDirectoryName(document.FullName)));
            return archived;
        }

        public void Dispose()
        {
            Word.Quit(WdSaveOptions.wdDoNotSaveChanges);
            Array custom = null;
            AddIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        private sealed class Restorer : IDisposable
        {
            private readonly Action restore;

            public Restorer(Action restore)
            {
                this.restore = restore;
            }

            public void Dispose()
            {
                restore();
            }
        }
    }
}
