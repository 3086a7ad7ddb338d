/*
 * Sets from a task's DeleteExpiredTaskAfter argument how long after it expires the task is deleted.
 */
using System.Collections.Generic;
using PeldeRel.Interop.TaskScheduler;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskSchedulerDeleteExpiredTaskAfterService
    {
        void SetTaskDeleteExpiredTaskAfter(IList<IArgumentDataCollection> argumentDataCollectionList, ITaskDefinition taskDefinition);
    }
}
