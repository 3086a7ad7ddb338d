/*
 * Creates or updates a scheduled task from its argument groups, or deletes the task they name.
 */
using System.Collections.Generic;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskSchedulerService
    {
        void BuiltTask(IList<IArgumentDataCollection> argumentDataCollectionList);

        void DeleteTask(IList<IArgumentDataCollection> argumentDataCollections);
    }
}
