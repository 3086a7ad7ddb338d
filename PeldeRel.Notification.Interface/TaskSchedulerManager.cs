/*
 * Keeps the notification schedules (see ITaskSchedulerManager) as XML files among the DMS client's
 * settings: a user's in Benachrichtigung/<user account id>.xml of the client's user configuration
 * folder, the office's in Benachrichtigung/Kanzlei.xml of its configuration folder (the folders
 * DmsConfigDb names). A file holds
 *   <TaskScheduler Enabled="..." SettingsContext="...">
 *     <Task Key="..." Name="...">
 *       <LogonTrigger Tag="..." Enabled="..." Delay="..." Interval="..."/>
 *       <CalendarTrigger Tag="..." Enabled="..." StartHour="..." StartMinute="..." Interval="..." DaysOfWeek="Monday Friday"/>
 *       <ExecAction Argument="..." Argument2="..."/>
 * with times in seconds; a file that is not there gives no schedule.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces;

namespace PeldeRel.Notification.Interface
{
    [Service(typeof(ITaskSchedulerManager))]
    public sealed class TaskSchedulerManager : ITaskSchedulerManager
    {
        /// <summary>
        /// Subfolder used under both the user and the office configuration folder.
        /// </summary>
        private const string Folder = "Benachrichtigung";

        public string GetSettingsForUser(string userAccountIdentifier)
        {
            // No user gives no path. ReadTaskSchedulerSettings then returns null, since
            // File.Exists is false for null.
            if (string.IsNullOrEmpty(userAccountIdentifier))
                return null;
            // For user id u1 the result is <user config folder>/Benachrichtigung/u1.xml.
            return Path.Combine(DmsConfigDb.GetComponentUserConfigPath(DmsComponentId.DmsClient.ToString()), Folder, userAccountIdentifier + ".xml");
        }

        public string GetSettingsForOffice()
        {
            return Path.Combine(DmsConfigDb.GetComponentConfigPath(DmsComponentId.DmsClient.ToString()), Folder, "Kanzlei.xml");
        }

        public ITaskScheduler ReadTaskSchedulerSettings(WorkItem workItem, string settingsContextKey, string fileName)
        {
            // A missing file gives null, not an empty scheduler.
            if (!File.Exists(fileName))
                return null;
            XElement root = XDocument.Load(fileName).Root;
            // Without an Enabled attribute the schedule is read as off.
            var scheduler = new TaskScheduler { Enabled = (bool?)root.Attribute("Enabled") ?? false };
            foreach (XElement taskElement in root.Elements("Task"))
            {
                // AddTask keeps the key from the file instead of drawing a new GUID, so a task's
                // key survives a save and reload.
                ITask task = scheduler.AddTask(new ScheduledTask((string)taskElement.Attribute("Key"), (string)taskElement.Attribute("Name")));
                // Child elements with any other name fall through the switch and are skipped.
                foreach (XElement element in taskElement.Elements())
                {
                    switch (element.Name.LocalName)
                    {
                        case "LogonTrigger":
                            var logon = (ILogonTrigger)Trigger(task, "ILogonTrigger", element);
                            // The int casts throw when an attribute is missing or is not an
                            // integer, so these attributes are required.
                            logon.Delay = (int)element.Attribute("Delay");
                            logon.Interval = (int)element.Attribute("Interval");
                            break;
                        case "CalendarTrigger":
                            var calendar = (ICalendarTrigger)Trigger(task, "ICalendarTrigger", element);
                            calendar.StartHour = (int)element.Attribute("StartHour");
                            calendar.StartMinute = (int)element.Attribute("StartMinute");
                            calendar.Interval = (int)element.Attribute("Interval");
                            // Day names are split on spaces and parsed case-sensitively, which is
                            // the form string.Join writes in Element: "Monday Friday" adds Monday
                            // and Friday. An unknown name throws ArgumentException.
                            foreach (string day in ((string)element.Attribute("DaysOfWeek") ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                                calendar.DaysOfWeek.Add((DayOfWeek)Enum.Parse(typeof(DayOfWeek), day));
                            break;
                        case "ExecAction":
                            var action = (IExecAction)task.CreateAction("IExecAction");
                            // A missing Argument becomes empty while Argument2 stays null. This
                            // matches the writer, which always writes Argument and leaves out a
                            // null Argument2.
                            action.Argument = (string)element.Attribute("Argument") ?? string.Empty;
                            action.Argument2 = (string)element.Attribute("Argument2");
                            break;
                    }
                }
            }
            return scheduler;
        }

        public void WriteTaskSchedulerSettings(WorkItem workItem, string settingsContextKey, string fileName, ITaskScheduler taskScheduler)
        {
            // Only IExecAction actions are written, so other action kinds are not kept through a
            // save and reload. A null Name or context key is written as empty text.
            var root = new XElement("TaskScheduler", new XAttribute("Enabled", taskScheduler.Enabled), new XAttribute("SettingsContext", settingsContextKey ?? string.Empty),
                taskScheduler.Tasks.Select(task => new XElement("Task", new XAttribute("Key", task.Key), new XAttribute("Name", task.Name ?? string.Empty),
                    task.Triggers.Select(Element), task.Actions.OfType<IExecAction>().Select(action =>
                        new XElement("ExecAction", new XAttribute("Argument", action.Argument ?? string.Empty), Attribute("Argument2", action.Argument2))))));
            // Creates the Benachrichtigung folder if needed; Save then replaces any existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            new XDocument(root).Save(fileName);
        }

        /// <summary>
        /// An empty scheduler: off, with no tasks and no type.
        /// </summary>
        public ITaskScheduler CreateTaskScheduler()
        {
            return new TaskScheduler();
        }

        private static ITrigger Trigger(ITask task, string type, XElement element)
        {
            // The trigger is created through the task, so it already belongs to the task when its
            // attributes are read.
            ITrigger trigger = task.CreateTrigger(type);
            trigger.Tag = (string)element.Attribute("Tag");
            // Enabled is required, because the bool cast throws when it is missing; Tag may be
            // null.
            trigger.Enabled = (bool)element.Attribute("Enabled");
            return trigger;
        }

        private static XElement Element(ITrigger trigger)
        {
            // The element name is the trigger's Type, which for LogonTrigger is "LogonTrigger",
            // the name the reader matches. Other trigger kinds get only Tag and Enabled.
            var element = new XElement(trigger.Type, Attribute("Tag", trigger.Tag), new XAttribute("Enabled", trigger.Enabled));
            if (trigger is ILogonTrigger logon)
            {
                element.Add(new XAttribute("Delay", logon.Delay), new XAttribute("Interval", logon.Interval));
            }
            else if (trigger is ICalendarTrigger calendar)
            {
                element.Add(new XAttribute("StartHour", calendar.StartHour), new XAttribute("StartMinute", calendar.StartMinute),
                            new XAttribute("Interval", calendar.Interval), new XAttribute("DaysOfWeek", string.Join(" ", calendar.DaysOfWeek)));
            }
            return element;
        }

        private static XAttribute Attribute(string name, string value)
        {
            // A null value yields no attribute at all, since XElement skips null content.
            return value == null ? null : new XAttribute(name, value);
        }
    }
}
