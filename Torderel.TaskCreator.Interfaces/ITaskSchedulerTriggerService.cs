/*
 * Adds the trigger that a trigger command's arguments describe to a task definition.
 */
using PeldeRel.Interop.TaskScheduler;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskSchedulerTriggerService
    {
        void SetTriggersForTaskDefinitionByArgumentCollection(IArgumentDataCollection argumentDataCollection, ITaskDefinition taskDefinition);
    }
}
