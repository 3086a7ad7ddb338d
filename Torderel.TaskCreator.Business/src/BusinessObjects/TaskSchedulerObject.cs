/*
 * Holds the settings for one scheduled job: name, user, folder path, and creation and logon modes
 * typed with the Task Scheduler interop enums, without validation.
 */
using PeldeRel.Interop.TaskScheduler;
using Torderel.TaskCreator.Interfaces;

namespace Torderel.TaskCreator.Business.BusinessObjects
{
    public class TaskSchedulerObject : ITaskSchedulerObject
    {
        public string TaskName { get; set; }
        public string TaskUser { get; set; }
        public string TaskFolderPath { get; set; }
        public _TASK_CREATION TaskCreation { get; set; }
        public _TASK_LOGON_TYPE TaskLogonType { get; set; }
        
    }
}
