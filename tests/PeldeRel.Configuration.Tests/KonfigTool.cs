/*
 * The configuration tool as the shell starts it, once for the test assembly: the workplace with
 * the tool's plug-ins (work items, views, data layer) and the shared data layer (021), the archive
 * client stand-in with settings made for the test (the machine's user without password in the
 * group Administratoren, the status fields of I_ARCHIV and I_BELEG, documents and INI settings in a
 * folder of the test), component K0000128 installed, Word 2016 registered (Mono's registry in the
 * test's folder), and the main work item run in a shell window.
 * A test's database changes run in a transaction of the data layer's connection handler that is
 * rolled back after it (Rows); messages are answered without a box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Data.Services;
using PeldeRel.Configuration.Presentation;
using PeldeRel.Configuration.Workflow;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Base.Data.DataAccess;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PeldeRel.Configuration.Tests
{
    internal static class KonfigTool
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "KonfigToolTests_" + Path.GetRandomFileName());

        private static readonly Lazy<Workplace> Started = new Lazy<Workplace>(Start);

        public static Workplace Workplace => Started.Value;

        public static WorkItem Root => Workplace.RootWorkItem;

        private static ShellWorkspace shell;

        public static ShellWorkspace Shell => Workplace == null ? null : shell;

        public static MainWorkItem Main => Root.WorkItems.OfType<MainWorkItem>().First();

        public static WorkItem Content => Main.WorkItems.Get("PeldeRel.Configuration.ContentWorkItem");

        public static MessageManager Messages => (MessageManager)Root.Services.Get<IMessageManager>();

        public static T Service<T>() => Root.Services.Get<T>();

        /// <summary>Writes the archive client's settings for the test and names them for the stand-in.</summary>
        public static void Prepare(string groups = "ARCHIV;Administratoren", string file = "Saperion.settings.xml")
        {
            Directory.CreateDirectory(Folder);
            string bin = Path.GetDirectoryName(typeof(KonfigTool).Assembly.Location);
            string settings = File.ReadAllText(Path.Combine(bin, "Saperion.settings.xml"))
                .Replace("Masks=\"Saperion/Masks\"", "Masks=\"" + Path.Combine(bin, "Saperion", "Masks") + "\"")
                .Replace("Documents=\"~/.local/share/Saperion/Documents\" Ini=\"~/.config/Saperion\"", "Documents=\"" + Folder + "/Documents\" Ini=\"" + Folder + "/Ini\"")
                .Replace("<Field Name=\"UNIQUE_DOK_ID\" Type=\"Text\" Length=\"40\" Index=\"true\" />\n    </Database>",
                         "<Field Name=\"UNIQUE_DOK_ID\" Type=\"Text\" Length=\"40\" Index=\"true\" />\n      <Field Name=\"DOKU_STATUS\" Type=\"Text\" Length=\"100\" />\n    </Database>\n" +
                         "    <Database Name=\"I_BELEG\">\n      <Field Name=\"BELEG_NR\" Type=\"Integer\" Length=\"10\" Index=\"true\" />\n      <Field Name=\"BELEG_STATUS\" Type=\"Text\" Length=\"100\" />\n    </Database>")
                .Replace("</Users>", "<User Name=\"" + Environment.UserName + "\" Password=\"\" Fullname=\"Konfiguration\" ID=\"12\" EMail=\"\" Groups=\"" + groups + "\" PasswordRequired=\"false\" />\n  </Users>")
                .Replace("</Groups>", "<Group Name=\"Administratoren\" FullName=\"DMS-Administratoren\" ID=\"102\" Description=\"\" Role=\"\" />\n  </Groups>");
            File.WriteAllText(Path.Combine(Folder, file), settings);
            File.WriteAllText(Path.Combine(Folder, "InstalledComponents.ini"), "[K0000128]\n");
            string curVer = Path.Combine(Folder, "registry", "ClassesRoot", "word.application", "curver");
            Directory.CreateDirectory(curVer);
            File.WriteAllText(Path.Combine(curVer, "values.xml"), "<values><value name=\"\" type=\"string\">Word.Application.16</value></values>");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(Folder, file));
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_COMPONENTS", Path.Combine(Folder, "InstalledComponents.ini"));
        }

        private static Workplace Start()
        {
            Prepare();
            var workplace = Workplace.Start(new[] { typeof(MainWorkItem).Assembly, typeof(MainView).Assembly, typeof(DmsDataManager).Assembly, typeof(DmsDataModelAccessService).Assembly });
            ((MessageManager)workplace.RootWorkItem.Services.Get<IMessageManager>()).Answer = MessageResult.Yes;
            shell = new ShellWorkspace("IShellWorkItem", workplace.RootWorkItem);
            workplace.RootWorkItem.Workspaces.Add(shell, "ShellWorkspace");
            var tool = (MainWorkItem)workplace.RootWorkItem.WorkItems.AddNew(typeof(MainWorkItem));
            ((Torderel.Framework.PresentationModel.IShellWorkItem)tool).Run(shell);
            shell.Show();
            Application.DoEvents();
            return workplace;
        }

        /// <summary>Runs one more configuration tool in a shell window of its own (whose topics reach no one, as those of a second start of the shell).</summary>
        public static ShellWorkspace StartAnother()
        {
            var another = new ShellWorkspace("IShellWorkItem");
            var tool = (Torderel.Framework.PresentationModel.IShellWorkItem)Root.WorkItems.AddNew(typeof(MainWorkItem));
            tool.Run(another);
            if (!another.IsDisposed)
                another.Show();
            Application.DoEvents();
            return another;
        }

        /// <summary>Opens the page of the navigation tree with the text, as a click on it does, and gives its work item.</summary>
        public static WorkItem Open(string page)
        {
            var explorer = Workplace.RootWorkItem.Services.Get<ITypeCatalog>();
            HierarchicalCollectionItem item = Content.WorkItems.OfType<Torderel.Framework.MicroParts.ItemExplorer.ItemExplorerWorkItem>().Single()
                .ExplorerItems.Cast<HierarchicalCollectionItem>().SelectMany(folder => folder.Children.Cast<HierarchicalCollectionItem>())
                .First(entry => entry.ToString() == page);
            item.Execute();
            Application.DoEvents();
            var data = (KeyValueDictionary<string, string>)item.Data;
            return Content.WorkItems.Get(data.Keys.Single() + data.Values.Single());
        }

        public static bool Execute(string action)
        {
            bool done = Service<IActionManager>().Execute(action);
            for (int round = 0; round < 5; round++)
                Application.DoEvents();
            return done;
        }

        /// <summary>
        /// Runs the action that opens a dialog and, once the dialog shows, the steps in it (inside
        /// its modal loop); a dialog still open after them is closed, as the user closes it.
        /// </summary>
        public static void InDialog(string action, Action<WorkItem> steps)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<SdiShellWorkspace>().LastOrDefault(form => form.Visible && form.WorkItem != null);
                if (dialog == null)
                    return;
                timer.Stop();
                steps(dialog.WorkItem);
                if (!dialog.IsDisposed && dialog.Visible)
                    dialog.Close();
            };
            timer.Start();
            try
            {
                Execute(action);
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>A transaction of the data layer, rolled back when it is disposed.</summary>
        public static IDisposable Rows()
        {
            var handler = Service<IDmsDataModelConnectionManager>().GetConnectionHandler();
            handler.BeginTransaction();
            return handler;
        }
    }
}
