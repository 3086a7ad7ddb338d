/*
 * The notification schedule of one profile (its settings file): whether the notification starts
 * with the workplace, and its tasks. Type tells whose file it is ("User.File", "Office.File").
 * Tasks is a snapshot; CreateTask and RemoveTask change the schedule.
 */
using System.Collections.Generic;

namespace PeldeRel.Notification.Interface
{
    public interface ITaskScheduler
    {
        string Type { get; set; }

        bool Enabled { get; set; }

        IList<ITask> Tasks { get; }

        ITask CreateTask(string name);

        void RemoveTask(ITask task);
    }
}
