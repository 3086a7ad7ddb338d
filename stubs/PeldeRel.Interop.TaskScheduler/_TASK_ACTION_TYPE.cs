/*
 * Stand-in for the Task Scheduler's action types (_TASK_ACTION_TYPE): the program action, the one
 * the parts create.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public enum _TASK_ACTION_TYPE
    {
        TASK_ACTION_EXEC = 0
    }
}
