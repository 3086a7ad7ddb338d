/*
 * Stand-in for the Task Scheduler's trigger types (_TASK_TRIGGER_TYPE2): the daily and the monthly
 * trigger, the ones the parts create, with their values of the Windows Task Scheduler.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public enum _TASK_TRIGGER_TYPE2
    {
        TASK_TRIGGER_DAILY = 2,
        TASK_TRIGGER_MONTHLY = 4
    }
}
