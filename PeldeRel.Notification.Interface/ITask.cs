/*
 * A notification (a task of the schedule): its key, its name, when it runs (triggers) and what it
 * runs (actions: the check of its filters). Triggers and Actions are snapshots; CreateTrigger and
 * CreateAction ("ILogonTrigger", "ICalendarTrigger", "IExecAction") add to them, RemoveTrigger
 * takes a trigger out.
 */
using System.Collections.Generic;

namespace PeldeRel.Notification.Interface
{
    public interface ITask
    {
        string Key { get; }

        string Name { get; set; }

        IList<IAction> Actions { get; }

        IList<ITrigger> Triggers { get; }

        ITrigger CreateTrigger(string type);

        IAction CreateAction(string type);

        void RemoveTrigger(ITrigger trigger);
    }
}
