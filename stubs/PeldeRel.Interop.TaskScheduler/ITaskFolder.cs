/*
 * Stand-in for the Task Scheduler's task folder (ITaskFolder): lists, registers and deletes the
 * tasks of the folder. A task that is not there raises FileNotFoundException, as the interop does.
 */
using System.Collections;

namespace PeldeRel.Interop.TaskScheduler
{
    public interface ITaskFolder
    {
        /// <summary>The registered tasks of the folder (IRegisteredTask).</summary>
        IEnumerable GetTasks(int flags);

        void DeleteTask(string Name, int flags);

        IRegisteredTask RegisterTaskDefinition(string Path, ITaskDefinition pDefinition, int flags, object UserId, object password, _TASK_LOGON_TYPE LogonType, object sddl);
    }
}
