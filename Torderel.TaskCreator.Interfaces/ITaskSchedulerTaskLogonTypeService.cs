/*
 * Reads a task's logon type from its TaskLogon argument.
 */
using System.Collections.Generic;
using PeldeRel.Interop.TaskScheduler;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskSchedulerTaskLogonTypeService
    {
        _TASK_LOGON_TYPE GetTaskLogonTypeFromArgumentDataCollectionList(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList);
    }
}
