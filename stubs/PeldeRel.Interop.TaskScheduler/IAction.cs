/*
 * Stand-in for the Task Scheduler's action (IAction), the base of the program action IExecAction.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface IAction
    {
    }
}
