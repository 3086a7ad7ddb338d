/*
 * Stand-in for the Task Scheduler's task definition (ITaskDefinition): the triggers, actions and
 * settings of a task before it is registered in a folder.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface ITaskDefinition
    {
        ITriggerCollection Triggers { get; }

        IActionCollection Actions { get; }

        ITaskSettings Settings { get; }
    }
}
