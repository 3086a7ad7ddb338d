/*
 * Sets the restart rule that a restart command's arguments describe on a task definition.
 */
using PeldeRel.Interop.TaskScheduler;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskSchedulerSetRestartService
    {
        void SetRestartArguments(IArgumentDataCollection argumentDataCollection, ITaskDefinition taskDefinition);
    }
}
