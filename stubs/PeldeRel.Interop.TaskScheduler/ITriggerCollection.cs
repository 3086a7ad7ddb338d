/*
 * Stand-in for the Task Scheduler's trigger collection of a task definition (ITriggerCollection):
 * Create adds a new trigger of the type and hands it back; enumerating gives the triggers.
 */
using System.Collections;

namespace PeldeRel.Interop.TaskScheduler
{
    public interface ITriggerCollection : IEnumerable
    {
        ITrigger Create(_TASK_TRIGGER_TYPE2 Type);
    }
}
