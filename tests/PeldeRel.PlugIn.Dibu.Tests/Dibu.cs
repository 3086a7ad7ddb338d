/*
 * The receipt-booking plug-in as the accounting host joins it, for the tests: the shell's
 * workplace loads the plug-in's work items (012), services (027) and views (024); the work items
 * load the document management package (026 with the program's services) by name. The archive is
 * the archive client stand-in with a copy of its settings in a new folder (without the DMS
 * database, so that its documents leave no rows there) and the machine's user
 * as archive user; the configuration database names the plug-in's default settings in bin/; the
 * user settings go to a new folder. Clients and receipt states are rows of the DMS database that
 * the fixture adds and removes again.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.PlugIn.Dibu.Business;
using PeldeRel.PlugIn.Dibu.Presentation;
using PeldeRel.PlugIn.Dibu.Workflow;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PeldeRel.PlugIn.Dibu.Tests
{
    internal static class Dibu
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "dibu-" + Guid.NewGuid().ToString("N"));
        private static readonly Random Numbers = new Random();
        private const string RowPrefix = "DIBUTEST";

        static Dibu()
        {
            string bin = Path.GetDirectoryName(typeof(Workplace).Assembly.Location);
            var archive = XDocument.Load(Path.Combine(bin, "Saperion.settings.xml"));
            XElement folders = archive.Root.Element("Folders");
            folders.SetAttributeValue("Masks", Path.Combine(bin, "Saperion", "Masks"));
            foreach (string name in new[] { "SysFileCache", "Documents", "Ini" })
                folders.SetAttributeValue(name, Path.Combine(Folder, name));
            archive.Root.Element("Users").Add(new XElement("User", new XAttribute("Name", Environment.UserName), new XAttribute("Fullname", "Bea Buchhalter"),
                                                          new XAttribute("ID", "99"), new XAttribute("Groups", "ARCHIV")));
            Directory.CreateDirectory(Folder);
            archive.Root.Element("DmsDatabase")?.Remove();
            archive.Save(Path.Combine(Folder, "Saperion.settings.xml"));
            Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(Folder, "Saperion.settings.xml"));

            var configDb = XDocument.Load(Path.Combine(bin, "DmsConfigDb.xml"));
            configDb.Root.Elements("Component").Single(component => (string)component.Attribute("Id") == "K0005161")
                    .SetAttributeValue("ConfigPath", Path.Combine(bin, "K0005161"));
            configDb.Save(Path.Combine(Folder, "DmsConfigDb.xml"));
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", Path.Combine(Folder, "DmsConfigDb.xml"));
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", Path.Combine(Folder, "Settings"));
            ExceptionInfo.ShowWindows = false;
        }

        /// <summary>A workplace with the plug-in loaded, its messages answered without a window.</summary>
        public static Workplace Start()
        {
            var workplace = Workplace.Start(new[] { typeof(DibuWorkItem).Assembly, typeof(DibuPlugInLoader).Assembly, typeof(BelegDetailView).Assembly });
            ((MessageManager)workplace.RootWorkItem.Services.Get<IMessageManager>()).Answer = MessageResult.OK;
            return workplace;
        }

        /// <summary>The plug-in's work item of a host function (Anzeige, Buchen, Import), by its key.</summary>
        public static WorkItem PlugIn(Workplace workplace, string function)
        {
            return workplace.RootWorkItem.Services.Get<IWorkItemManager>(true)
                            .GetWorkItem(workplace.RootWorkItem, "Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface." + function + ".DDMS");
        }

        public static ISaperionAccessController Archive(Workplace workplace)
        {
            return workplace.RootWorkItem.Services.Get<ISaperionAccessController>(true);
        }

        /// <summary>Adds a new client and the receipt states to the DMS database; gives the client's number.</summary>
        public static string AddRows(Workplace workplace)
        {
            string client = "7" + Numbers.Next(10000, 99999);
            workplace.RootWorkItem.Services.Get<IDibuPlugInLoader>(true).LoadDocumentManagement();
            Sql(workplace, "INSERT INTO N_MANDANT (MANDANT_ID, MANDANT_NR, MANDANT_BEZ, SYSINDEXSTATE, SYSROWID) VALUES (@id, @number, 'Probe GmbH', 0, @row)",
                "@id", "MD" + client, "@number", client, "@row", RowPrefix + client);
            Sql(workplace, "INSERT INTO N_BELEG_STATUS (BELEG_STATUS_ID, BELEG_STATUS_BEZ, BELEG_STATUS_REIHENFOLGE, SYSINDEXSTATE, SYSROWID) VALUES (1, 'zu buchen', 1, 0, @row), (2, 'gebucht', 2, 0, @row)",
                "@row", RowPrefix + client);
            return client;
        }

        public static void RemoveRows(Workplace workplace, string client)
        {
            Sql(workplace, "DELETE FROM N_MANDANT WHERE SYSROWID = @row", "@row", RowPrefix + client);
            Sql(workplace, "DELETE FROM N_BELEG_STATUS WHERE SYSROWID = @row", "@row", RowPrefix + client);
        }

        /// <summary>An index file with the receipts (uuid, number, note) and an image file each.</summary>
        public static string IndexFile(params string[] idsNumbersAndNotes)
        {
            string folder = Path.Combine(Folder, "import-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var import = new XElement("import");
            for (int i = 0; i < idsNumbersAndNotes.Length; i += 3)
            {
                string file = "Beleg" + i + ".png";
                using (var image = new System.Drawing.Bitmap(60, 80))
                    image.Save(Path.Combine(folder, file), System.Drawing.Imaging.ImageFormat.Png);
                import.Add(new XElement("dokument",
                    new XElement("uuid", idsNumbersAndNotes[i]), new XElement("belegdatum", "03.02.2024"), new XElement("belegnr", idsNumbersAndNotes[i + 1]),
                    new XElement("betragbrutto", "119,50"), new XElement("waehrung", "EUR"), new XElement("bezeichnung", "Bürobedarf"),
                    new XElement("belegart", "Rechnung"), new XElement("notiz", idsNumbersAndNotes[i + 2]),
                    new XElement("datei", new XElement("uuid", "f" + i), new XElement("erstelltam", "03.02.2024 10:1" + i / 3 + ":00"), new XElement("name", file))));
            }
            string path = Path.Combine(folder, "DMSImport.xml");
            new XDocument(import).Save(path);
            return path;
        }

        /// <summary>Imports the receipts of the index file for the client through the import work item.</summary>
        public static void Import(Workplace workplace, string client, string indexFile)
        {
            Archive(workplace).WriteString("TORDEREL DiBu", "ImportStatus", "zu buchen", SaperionWriteStringTarget.PROGRAM_INI);
            var import = (Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface.IDibuImport)PlugIn(workplace, "Import");
            ((WorkItem)import).Run();
            import.Import(indexFile, import.GetSettings(new Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface.ContextData { ZmsdNumber = int.Parse(client) }));
        }

        /// <summary>Pumps the window messages until the condition holds; false after thirty seconds.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(30))
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Shows the control in a window of its own.</summary>
        public static Form Show(Control control)
        {
            var window = new Form { Width = 900, Height = 600 };
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            window.Show();
            Application.DoEvents();
            return window;
        }

        /// <summary>Runs the action on the window with the title once it is open (a modal dialog).</summary>
        public static void WhenOpen(string title, Action<Form> action)
        {
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == title && form.Visible);
                if (window == null)
                    return;
                Application.Idle -= idle;
                action(window);
            };
            Application.Idle += idle;
        }

        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T found && match(found))
                    return found;
                T inner = Find(child, match);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        private static void Sql(Workplace workplace, string statement, params object[] namesAndValues)
        {
            using (IConnectionHandler handler = workplace.RootWorkItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler())
            using (var command = new SqlCommand(statement, handler.SqlConnection, handler.SqlTransaction))
            {
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
                command.ExecuteNonQuery();
            }
        }
    }
}
