/*
 * Stand-in for the Task Scheduler's action collection of a task definition (IActionCollection):
 * Create adds a new action of the type and hands it back.
 */
using System.Collections;

namespace PeldeRel.Interop.TaskScheduler
{
    public interface IActionCollection : IEnumerable
    {
        int Count { get; }

        IAction Create(_TASK_ACTION_TYPE Type);
    }
}
