/*
 * A notification schedule (see ITaskScheduler), as TaskSchedulerManager reads and writes it.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeldeRel.Notification.Interface
{
    public sealed class TaskScheduler : ITaskScheduler
    {
        private readonly List<ITask> tasks = new List<ITask>();

        public string Type { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Returns a copy, so tasks are added only through CreateTask or AddTask.
        /// </summary>
        public IList<ITask> Tasks => tasks.ToArray();

        public ITask CreateTask(string name)
        {
            // Each created task gets a fresh GUID as its key, so two tasks with the same name
            // still differ.
            return AddTask(new ScheduledTask(System.Guid.NewGuid().ToString(), name));
        }

        public void RemoveTask(ITask task)
        {
            tasks.Remove(task);
        }

        /// <summary>
        /// Lets the reader keep the key stored in the file; no duplicate check is made.
        /// </summary>
        internal ITask AddTask(ITask task)
        {
            tasks.Add(task);
            return task;
        }
    }
}
