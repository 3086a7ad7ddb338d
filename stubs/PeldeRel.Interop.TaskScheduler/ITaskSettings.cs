/*
 * Stand-in for the Task Scheduler's task settings (ITaskSettings): enabled, the restarts after a
 * failure (count and xs:duration interval) and how long after its last trigger ends an expired task
 * is deleted.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface ITaskSettings
    {
        bool Enabled { get; set; }

        int RestartCount { get; set; }

        string RestartInterval { get; set; }

        string DeleteExpiredTaskAfter { get; set; }
    }
}
