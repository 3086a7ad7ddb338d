/*
 * The document tray plug-in (032) as the workplace joins it, for all tests of the assembly: the
 * archive is the archive client stand-in with a copy of its settings in a new folder (without the
 * DMS database, so that its documents leave no rows there) and the
 * machine's user as archive user; user and enterprise settings go to a new folder; the installed
 * environment is that of the chambers and associations. Start gives a workplace with the plug-in,
 * the archive access controller, the tray's contracts and views, the tray plug-in's business,
 * interface and data layers, the shared data layer, the tray stand-in's services and the master-data
 * system's browsing, its messages answered without a window. The rows a test writes to the DMS
 * database are written in a transaction of the data layer's connection handler (Rows), which is
 * rolled back at its end.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.Shared.Base.Data.DataAccess;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    internal static class DocTray
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "doctray-" + Guid.NewGuid().ToString("N"));

        static DocTray()
        {
            string bin = Path.GetDirectoryName(typeof(Workplace).Assembly.Location);
            var archive = XDocument.Load(Path.Combine(bin, "Saperion.settings.xml"));
            XElement folders = archive.Root.Element("Folders");
            folders.SetAttributeValue("Masks", Path.Combine(bin, "Saperion", "Masks"));
            foreach (string name in new[] { "SysFileCache", "Documents", "Ini" })
                folders.SetAttributeValue(name, Path.Combine(Folder, name));
            archive.Root.Element("Users").Add(new XElement("User", new XAttribute("Name", Environment.UserName), new XAttribute("Fullname", "Kim Korb"),
                                                          new XAttribute("ID", "98"), new XAttribute("Groups", "ARCHIV")));
            Directory.CreateDirectory(Folder);
            archive.Root.Element("DmsDatabase")?.Remove();
            archive.Save(Path.Combine(Folder, "Saperion.settings.xml"));
            File.WriteAllText(Path.Combine(Folder, "InstalledEnvironment.ini"), "MasterActiveDMS=DMSPro\nIsKammernUndVerbaende=true\n");
            Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(Folder, "Saperion.settings.xml"));
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", Path.Combine(Folder, "Settings"));
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_ENVIRONMENT", Path.Combine(Folder, "InstalledEnvironment.ini"));
        }

        public static Workplace Start()
        {
            var workplace = Workplace.Start(new[]
            {
                typeof(DocTrayPlugIn).Assembly, typeof(ISaperionAccessController).Assembly, typeof(global::PeldeRel.Dokumentekorb.Public.ITrayDocument).Assembly,
                typeof(GlobalSettingsView).Assembly, typeof(IMaskConfigurationManager).Assembly, typeof(IDmsDataAccess).Assembly,
                typeof(DmsDataModelAccessService).Assembly, typeof(global::PeldeRel.Dokumentekorb.Host.DocTrayViewerManager).Assembly,
                typeof(Interface.Business.Zugferd.IZugferdManager).Assembly, typeof(Sdd.UI.ClientPlugIn.WindowPresentationService).Assembly
            });
            ((MessageManager)workplace.RootWorkItem.Services.Get<IMessageManager>()).Answer = MessageResult.No;
            return workplace;
        }

        /// <summary>The main window of the workplace, in which the tray shows the mask.</summary>
        public static ShellWorkspace Shell(Workplace workplace)
        {
            var shell = new ShellWorkspace("PeldeRel.Dokumentekorb.Host", workplace.RootWorkItem);
            workplace.RootWorkItem.Workspaces.Add(shell, "ShellWorkspace");
            return shell;
        }

        /// <summary>A transaction of the data layer on this thread, rolled back when disposed.</summary>
        public static IConnectionHandler Rows(Workplace workplace)
        {
            IConnectionHandler handler = workplace.RootWorkItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler();
            handler.BeginTransaction();
            return handler;
        }

        public static void Sql(IConnectionHandler rows, string statement, params object[] namesAndValues)
        {
            using (var command = new System.Data.SqlClient.SqlCommand(statement, rows.SqlConnection, rows.SqlTransaction))
            {
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>A value no other test run uses, of the given length.</summary>
        public static string Unique(int length)
        {
            return string.Concat(Guid.NewGuid().ToString("N").Where(char.IsDigit)).PadRight(length, '7').Substring(0, length);
        }

        /// <summary>A file of the tray: a new file in a folder of its own (the container's folder when given).</summary>
        public static string NewFile(string name, string container = null)
        {
            string folder = Path.Combine(Folder, "korb-" + Guid.NewGuid().ToString("N"), container ?? string.Empty);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, "%PDF-1.4 " + name);
            return path;
        }
    }
}
