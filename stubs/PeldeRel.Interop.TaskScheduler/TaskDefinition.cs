/*
 * A task definition of the Task Scheduler stand-in. ToXml writes it as a task of the Task Scheduler
 * XML schema: registration (the task's path), principal (user and logon type), settings, triggers
 * and actions; a value that is not set is left out.
 */
using System.Linq;
using System.Xml.Linq;

namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class TaskDefinition : ITaskDefinition
    {
        public static readonly XNamespace Task = "http://schemas.microsoft.com/windows/2004/02/mit/task";

        private static readonly string[] LogonTypes =
            { "None", "Password", "S4U", "InteractiveToken", "Group", "ServiceAccount", "InteractiveTokenOrPassword" };

        private readonly TriggerCollection triggers = new TriggerCollection();
        private readonly ActionCollection actions = new ActionCollection();
        private readonly TaskSettings settings = new TaskSettings();

        public ITriggerCollection Triggers => triggers;

        public IActionCollection Actions => actions;

        public ITaskSettings Settings => settings;

        public XDocument ToXml(string uri, string userId, _TASK_LOGON_TYPE logonType, bool enabled)
        {
            return new XDocument(
                new XElement(Task + "Task", new XAttribute("version", "1.2"),
                    new XElement(Task + "RegistrationInfo", new XElement(Task + "URI", uri)),
                    new XElement(Task + "Principals",
                        new XElement(Task + "Principal", new XAttribute("id", "Author"),
                            Element("UserId", userId),
                            Element("LogonType", LogonTypes[(int)logonType]))),
                    new XElement(Task + "Settings",
                        Element("Enabled", enabled ? "true" : "false"),
                        Element("DeleteExpiredTaskAfter", settings.DeleteExpiredTaskAfter),
                        settings.RestartCount == 0 ? null : new XElement(Task + "RestartOnFailure",
                            Element("Interval", settings.RestartInterval),
                            Element("Count", settings.RestartCount))),
                    new XElement(Task + "Triggers", triggers.Cast<Trigger>().Select(trigger => trigger.ToXml())),
                    new XElement(Task + "Actions", new XAttribute("Context", "Author"),
                        actions.Cast<ExecAction>().Select(action => action.ToXml()))));
        }

        /// <summary>The element of the task schema holding the value, or nothing when the value is null.</summary>
        public static XElement Element(string name, object value)
        {
            return value == null ? null : new XElement(Task + name, value);
        }
    }
}
