/*
 * The settings of a task that are handed to its registration: name, user, folder path, creation
 * mode and logon type.
 */
using PeldeRel.Interop.TaskScheduler;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskSchedulerObject
    {
        string TaskName { get; set; }

        string TaskUser { get; set; }

        string TaskFolderPath { get; set; }

        _TASK_CREATION TaskCreation { get; set; }

        _TASK_LOGON_TYPE TaskLogonType { get; set; }
    }
}
