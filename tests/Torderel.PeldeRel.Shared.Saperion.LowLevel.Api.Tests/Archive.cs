/*
 * The archive of a test run: the archive client stand-in with a copy of its settings in a new
 * folder, where its documents, INI files and cache of system files go too (without the DMS
 * database, so that its documents leave no rows there), reached as the program
 * reaches it: the ISaperionApplication service of DmsServiceProvider, logged in as OCR.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Tests
{
    internal static class Archive
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "archive-" + Guid.NewGuid().ToString("N"));

        static Archive()
        {
            var bin = Path.GetDirectoryName(typeof(SaperionApplication).Assembly.Location);
            var settings = XDocument.Load(Path.Combine(bin, "Saperion.settings.xml"));
            var folders = settings.Root.Element("Folders");
            folders.SetAttributeValue("Masks", Path.Combine(bin, "Saperion", "Masks"));
            foreach (var name in new[] { "SysFileCache", "Documents", "Ini" })
                folders.SetAttributeValue(name, Path.Combine(Folder, name));
            Directory.CreateDirectory(Folder);
            settings.Root.Element("DmsDatabase")?.Remove();
            settings.Save(Path.Combine(Folder, "Saperion.settings.xml"));
            Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(Folder, "Saperion.settings.xml"));
        }

        public static ISaperionApplication Application
        {
            get
            {
                var application = DmsServiceProvider.GetService<ISaperionApplication>();
                if (application.UserName != "OCR")
                    application.Login("OCR", "geheim");
                return application;
            }
        }

        /// <summary>A new archived document of I_ARCHIV with these index values (name, value, ...).</summary>
        public static IDocument Store(params string[] namesAndValues)
        {
            var document = Application.CreateDoc();
            document.Dbname = "I_ARCHIV";
            for (var i = 0; i < namesAndValues.Length; i += 2)
                document.SetProperty(namesAndValues[i], namesAndValues[i + 1]);
            Assert(document.Store());
            return document;
        }

        public static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();

        private static void Assert(bool condition)
        {
            if (!condition)
                throw new InvalidOperationException("The document was not stored.");
        }
    }
}
