/*
 * Reads a task's creation mode from its TaskCreation argument.
 */
using System.Collections.Generic;
using PeldeRel.Interop.TaskScheduler;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskSchedulerTaskCreationService
    {
        _TASK_CREATION GetTaskCreationTypeInArgumentDataCollectionList(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList);
    }
}
