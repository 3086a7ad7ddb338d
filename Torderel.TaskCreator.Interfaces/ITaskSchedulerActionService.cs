/*
 * Adds the action that an action command's arguments describe to a task definition.
 */
using PeldeRel.Interop.TaskScheduler;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskSchedulerActionService
    {
        void SetActionArgumentsByArgumentDataCollection(IArgumentDataCollection argumentDataCollection, ITaskDefinition taskDefinition);
    }
}
