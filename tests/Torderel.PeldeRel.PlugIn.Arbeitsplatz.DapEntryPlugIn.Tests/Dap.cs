/*
 * The workplace of the entry plug-in's tests: the archive client stand-in with a copy of its
 * settings in a new folder (its own documents, without the DMS database, so that they leave no rows
 * there) and the machine's user as archive user, and DMS
 * contexts of the test whose saved queries have names of their own, so that their conditions are
 * rows of the DMS database that a test adds in a transaction it rolls back. The workplace loads
 * the entry (011) with the workplace plug-in's work items, the archive access and the data layer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Arbeitsplatz.Shell;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn.Tests
{
    internal static class Dap
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "dap-" + Guid.NewGuid().ToString("N"));

        /// <summary>The names of the saved queries of the test's contexts (12 Dokumente: 2 and 3, 13 Belege: 1).</summary>
        public static readonly string Query2 = "Abfrage " + Guid.NewGuid().ToString("N");
        public static readonly string Query3 = "Abfrage " + Guid.NewGuid().ToString("N");

        static Dap()
        {
            string bin = Path.GetDirectoryName(typeof(Workplace).Assembly.Location);
            var archive = XDocument.Load(Path.Combine(bin, "Saperion.settings.xml"));
            XElement folders = archive.Root.Element("Folders");
            folders.SetAttributeValue("Masks", Path.Combine(bin, "Saperion", "Masks"));
            foreach (string name in new[] { "SysFileCache", "Documents", "Ini" })
                folders.SetAttributeValue(name, Path.Combine(Folder, name));
            archive.Root.Element("Users").Add(new XElement("User", new XAttribute("Name", Environment.UserName), new XAttribute("Fullname", "Paula Platz"),
                                                          new XAttribute("ID", "98"), new XAttribute("Groups", "ARCHIV")));
            Directory.CreateDirectory(Folder);
            archive.Root.Element("DmsDatabase")?.Remove();
            archive.Save(Path.Combine(Folder, "Saperion.settings.xml"));
            Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(Folder, "Saperion.settings.xml"));

            var contexts = XDocument.Load(Path.Combine(bin, "DmsContexts.xml"));
            foreach (XElement query in contexts.Root.Descendants("Query"))
            {
                if ((int)query.Attribute("ID") == 2)
                    query.SetAttributeValue("Name", Query2);
                if ((int)query.Attribute("ID") == 3)
                    query.SetAttributeValue("Name", Query3);
            }
            contexts.Save(Path.Combine(Folder, "DmsContexts.xml"));
            Environment.SetEnvironmentVariable("PELDEREL_DMS_CONTEXTS", Path.Combine(Folder, "DmsContexts.xml"));
        }

        public static Workplace Start(string masterActiveDms, bool kammernUndVerbaende)
        {
            string settings = Path.Combine(Folder, Path.GetRandomFileName());
            File.WriteAllText(settings, "MasterActiveDMS=" + masterActiveDms + "\nIsKammernUndVerbaende=" + kammernUndVerbaende + "\n");
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_ENVIRONMENT", settings);
            return Workplace.Start(new[]
            {
                typeof(UIWorkItemEntryPoint).Assembly, typeof(Workflow.ListExecuterWorkItem).Assembly,
                typeof(Data.Saperion.ISaperionAccessController).Assembly, typeof(DmsQuickInfoLoader.QuickInfoView).Assembly,
                typeof(Shared.Base.Data.DataAccess.DmsDataModelConnectionManager).Assembly
            });
        }

        /// <summary>Archives a document of the table with the index values (name, value, ...); gives its document.</summary>
        public static IDocument Document(string table, params string[] namesAndValues)
        {
            var archive = DmsServiceProvider.GetService<ISaperionApplication>();
            if (string.IsNullOrEmpty(archive.UserName))
                archive.Login(Environment.UserName);
            IDocument document = archive.CreateDoc();
            document.Dbname = table;
            document.Name = namesAndValues[1];
            for (int i = 0; i < namesAndValues.Length; i += 2)
                document.SetProperty(namesAndValues[i], namesAndValues[i + 1]);
            Assert.True(document.Store());
            return document;
        }

        /// <summary>A transaction of the data layer on this thread, rolled back when disposed.</summary>
        public static IConnectionHandler Rows(Workplace workplace)
        {
            IConnectionHandler handler = workplace.RootWorkItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler();
            handler.BeginTransaction();
            return handler;
        }

        /// <summary>Adds the condition (a column of u_dms_filter and a value) to the saved query.</summary>
        public static void Filter(IConnectionHandler rows, string query, string column, string value)
        {
            using (var command = new System.Data.SqlClient.SqlCommand("INSERT INTO u_dms_filter (ersteller, filtername, spalte, wert) VALUES (@ersteller, @name, @spalte, @wert)",
                                                                      rows.SqlConnection, rows.SqlTransaction))
            {
                command.Parameters.AddWithValue("@ersteller", Environment.UserName);
                command.Parameters.AddWithValue("@name", query);
                command.Parameters.AddWithValue("@spalte", column);
                command.Parameters.AddWithValue("@wert", value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>A value no other test run uses, of the given length.</summary>
        public static string Unique(int length)
        {
            return string.Concat(Guid.NewGuid().ToString("N").Where(char.IsDigit)).PadRight(length, '7').Substring(0, length);
        }
    }
}
