/*
 * The archive of the tests: the archive client stand-in with its settings copied into a folder of
 * the run (its documents there), logged in as OCR. A document is archived in I_ARCHIV with its
 * number, subject and a new UNIQUE_DOK_ID; the archive writes its row of the DMS database's index
 * table I_ARCHIV, where the DMS finds it, outside the test's transaction, so the documents a test
 * archived are deleted (with their rows) after it. The users OCR and MUELLER of the archive are
 * users of the DMS database too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    internal static class Archive
    {
        private static readonly Lazy<ISaperionApplication> Started = new Lazy<ISaperionApplication>(() =>
        {
            var bin = Path.GetDirectoryName(typeof(Archive).Assembly.Location);
            var folder = Directory.CreateDirectory(Path.Combine(AppComponents.Settings, "Archive")).FullName;
            var settings = XDocument.Load(Path.Combine(bin, "Saperion.settings.xml"));
            var folders = settings.Root.Element("Folders");
            foreach (var name in new[] { "Documents", "Ini", "SysFileCache" })
                folders.SetAttributeValue(name, Path.Combine(folder, name));
            folders.SetAttributeValue("Masks", Path.Combine(bin, "Saperion", "Masks"));
            settings.Save(Path.Combine(folder, "Saperion.settings.xml"));
            Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(folder, "Saperion.settings.xml"));
            var client = DmsServiceProvider.GetService<ISaperionApplication>();
            client.Login("OCR", "geheim");
            return client;
        });

        private static readonly List<IDocument> ArchivedByTest = new List<IDocument>();

        public static ISaperionApplication Client => Started.Value;

        /// <summary>The DMS users of the archive's users OCR and MUELLER; gives OCR's id.</summary>
        public static int Users()
        {
            int ocr = new Random().Next(100000, 900000);
            AppComponents.Sql("INSERT INTO XSUSR_Schema (ID, ANMELDENAME, LANGNAME, VOLLNAME, SYSINDEXSTATE) VALUES (@id, 'ocr', 'Scanner, Otto', 'OCR', 0)", "@id", ocr);
            AppComponents.Sql("INSERT INTO XSUSR_Schema (ID, ANMELDENAME, LANGNAME, VOLLNAME, SYSINDEXSTATE) VALUES (@id, 'mueller', 'Müller, Hans', 'MUELLER', 0)", "@id", ocr + 1);
            return ocr;
        }

        /// <summary>Has MUELLER lock the document (he holds it then), and logs OCR in again.</summary>
        public static void HeldByMueller(IDocument document)
        {
            Client.Login("MUELLER", "mueller");
            try
            {
                Stored(document).Lock();
            }
            finally
            {
                Client.Login("OCR", "geheim");
            }
        }

        /// <summary>Archives a document and gives its archive document.</summary>
        public static IDocument Archived(int number, string subject)
        {
            var document = Client.CreateDoc();
            document.Dbname = "I_ARCHIV";
            document.SetProperty("DOKU_NR", number.ToString());
            document.SetProperty("BETREFF", subject);
            document.SetProperty("UNIQUE_DOK_ID", Guid.NewGuid().ToString());
            if (!document.Store())
                throw new InvalidOperationException(document.LastErrorMsg);
            ArchivedByTest.Add(document);
            return document;
        }

        /// <summary>Deletes the documents the test archived that the archive still holds; MUELLER those he holds.</summary>
        public static void Clear()
        {
            List<IDocument> held = ArchivedByTest.Select(Stored).Where(stored => stored != null && !stored.Delete()).ToList();
            ArchivedByTest.Clear();
            if (held.Count == 0)
                return;
            Client.Login("MUELLER", "mueller");
            try
            {
                held.ForEach(document => document.Delete());
            }
            finally
            {
                Client.Login("OCR", "geheim");
            }
        }

        /// <summary>The archive document as the archive holds it now; null when it holds none.</summary>
        public static IDocument Stored(IDocument document)
        {
            using (var cursor = Client.SelectQuery("I_ARCHIV", "XHDOC = '" + document.HexUid + "'"))
                return cursor.Count == 0 || !cursor.First() ? null : cursor.Document;
        }

        public static int Number()
        {
            return new Random().Next(10000000, 99999999);
        }
    }
}
