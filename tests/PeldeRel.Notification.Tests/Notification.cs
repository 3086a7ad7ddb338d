/*
 * Starts the notification settings as the workplace joins them: the shell's workplace with the
 * notification's plug-ins (presentation, its interfaces with their services, the workplace's
 * business component with the DMS contexts and their saved queries), the DMS client's settings
 * folders and the message components installed in a folder made for the test. Windows the run
 * shows are driven by Ui, which runs steps on a timer of the test's thread while the program waits.
 * The tests run one at a time: they set the process's environment and drive its windows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.Notification.Interface;
using PeldeRel.Notification.Presentation;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Collections;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Business.Queries;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PeldeRel.Notification.Tests
{
    internal sealed class Notification : IDisposable
    {
        public const string Rechnungen = "3b0e5a6c-0d7e-4c1b-9f55-2a6d1c8e7001";
        public const string Vertraege = "3b0e5a6c-0d7e-4c1b-9f55-2a6d1c8e7002";
        public const string OffeneBelege = "3b0e5a6c-0d7e-4c1b-9f55-2a6d1c8e7004";

        public const string Schedules =
            "<TaskScheduler Enabled='true'>" +
            "<Task Key='a1' Name='Rechnungen'><LogonTrigger Tag='TriggerInterval' Enabled='true' Delay='300' Interval='7200' />" +
            "<ExecAction Argument='" + Rechnungen + "," + OffeneBelege + "' Argument2='True a1' /></Task>" +
            "<Task Key='a2' Name='Verträge'><CalendarTrigger Tag='TriggerTimeStamp' Enabled='true' StartHour='8' StartMinute='30' Interval='0' DaysOfWeek='Monday Friday' />" +
            "<ExecAction Argument='" + Vertraege + "' Argument2='False a2' /></Task></TaskScheduler>";

        public Notification()
        {
            Folder = Path.Combine(Path.GetTempPath(), "NotificationTests_" + Path.GetRandomFileName());
            Directory.CreateDirectory(Folder);
            string configDb = Path.Combine(Folder, "DmsConfigDb.xml");
            File.WriteAllText(configDb, "<DmsConfigDb SystemPath='" + Folder + "/SYSTEM'><Component Id='DmsClient' ConfigPath='" + Folder +
                                        "/office' UserConfigPath='" + Folder + "/user' UserLogPath='" + Folder + "/log' /></DmsConfigDb>");
            string components = Path.Combine(Folder, "InstalledComponents.ini");
            File.WriteAllText(components, "[B0000001]\n[A0000122]\n");
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", configDb);
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_COMPONENTS", components);
            Workplace = Workplace.Start(new[] { typeof(SettingsView).Assembly, typeof(TaskSchedulerManager).Assembly, typeof(QueryManager).Assembly });
        }

        public string Folder { get; }

        public Workplace Workplace { get; }

        public string UserFile => Path.Combine(Folder, "user", "Benachrichtigung", Environment.UserName + ".xml");

        public string OfficeFile => Path.Combine(Folder, "office", "Benachrichtigung", "Kanzlei.xml");

        public T Service<T>()
        {
            return Workplace.RootWorkItem.Services.Get<T>();
        }

        public static void Write(string file, string xml)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, xml);
        }

        public static List<XElement> Tasks(string file)
        {
            return XDocument.Load(file).Root.Elements("Task").ToList();
        }

        /// <summary>Runs the work item registered under the key, as the shell does.</summary>
        public WorkItem Run(string key)
        {
            WorkItem workItem = Workplace.RootWorkItem.WorkItems.AddNew(Workplace.RootWorkItem.Services.Get<ITypeCatalog>().GetRegisteredType(key), key);
            workItem.Run();
            return workItem;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", null);
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_COMPONENTS", null);
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Runs steps one after the other on a timer of the calling thread, inside the program's message
    /// loops; a step returns true when it is done. Steps that open a modal window are posted, so the
    /// window runs outside the timer's tick.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        private readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        private readonly Timer timer = new Timer { Interval = 100 };

        public Ui(params Func<bool>[] steps)
        {
            foreach (var step in steps)
                this.steps.Enqueue(step);
            timer.Tick += (sender, e) =>
            {
                if (this.steps.Count > 0 && this.steps.Peek()())
                    this.steps.Dequeue();
            };
            timer.Start();
        }

        public bool Done => steps.Count == 0;

        /// <summary>The first shown control of the type (and name) in the open windows, or null.</summary>
        public static T Find<T>(string name = null) where T : Control
        {
            return Application.OpenForms.Cast<Form>().Where(form => form.Visible).Reverse()
                              .SelectMany(form => All(form)).OfType<T>().FirstOrDefault(control => name == null || control.Name == name);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return All(parent).OfType<T>().First(control => control.Name == name);
        }

        /// <summary>A step that waits for the control and then does the action with it.</summary>
        public static Func<bool> When<T>(Func<T, bool> ready, Action<T> action) where T : Control
        {
            return () =>
            {
                var control = Find<T>();
                if (control == null || !control.Created || !ready(control))
                    return false;
                action(control);
                return true;
            };
        }

        public static void Click(Control owner, string button)
        {
            var control = Find<Button>(owner.FindForm(), button);
            owner.BeginInvoke((Action)control.PerformClick);
        }

        public static void ClickLink(LinkLabel link)
        {
            MethodInfo onLinkClicked = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
            link.BeginInvoke((Action)(() => onLinkClicked.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) })));
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control descendant in All(child))
                    yield return descendant;
            }
        }
    }
}
