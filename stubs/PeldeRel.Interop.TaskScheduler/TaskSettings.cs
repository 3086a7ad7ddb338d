/*
 * The settings of a task definition of the Task Scheduler stand-in; a new task is enabled.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class TaskSettings : ITaskSettings
    {
        public bool Enabled { get; set; } = true;

        public int RestartCount { get; set; }

        public string RestartInterval { get; set; }

        public string DeleteExpiredTaskAfter { get; set; }
    }
}
