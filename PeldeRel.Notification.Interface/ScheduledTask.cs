/*
 * A notification of a schedule (see ITask): a key, a name, its triggers and its actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeRel.Notification.Interface
{
    public sealed class ScheduledTask : ITask
    {
        /// <summary>
        /// Private lists. Actions and Triggers hand out array copies, so items are added only
        /// through CreateAction and CreateTrigger.
        /// </summary>
        private readonly List<IAction> actions = new List<IAction>();
        private readonly List<ITrigger> triggers = new List<ITrigger>();

        public ScheduledTask(string key, string name)
        {
            Key = key;
            Name = name;
        }

        public string Key { get; }

        public string Name { get; set; }

        /// <summary>
        /// Each read returns a new array. Add on it throws NotSupportedException, and changes to it
        /// never reach the task.
        /// </summary>
        public IList<IAction> Actions => actions.ToArray();

        public IList<ITrigger> Triggers => triggers.ToArray();

        /// <summary>
        /// Takes the interface name, not the trigger's Type text, so "ILogonTrigger" makes a
        /// LogonTrigger. An unknown name throws before anything is added; a known one is stored,
        /// then returned for the caller to fill in.
        /// </summary>
        public ITrigger CreateTrigger(string type)
        {
            ITrigger trigger;
            switch (type)
            {
                case "ILogonTrigger":
                    trigger = new LogonTrigger();
                    break;
                case "ICalendarTrigger":
                    trigger = new CalendarTrigger();
                    break;
                default:
                    throw new ArgumentException("Unknown trigger type " + type + ".", nameof(type));
            }
            triggers.Add(trigger);
            return trigger;
        }

        public IAction CreateAction(string type)
        {
            if (type != "IExecAction")
                throw new ArgumentException("Unknown action type " + type + ".", nameof(type));
            var action = new ExecAction();
            actions.Add(action);
            return action;
        }

        /// <summary>
        /// A trigger the task does not hold is ignored.
        /// </summary>
        public void RemoveTrigger(ITrigger trigger)
        {
            triggers.Remove(trigger);
        }
    }
}
