/*
 * Stand-in for the Task Scheduler's registered task (IRegisteredTask): a task of a folder.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface IRegisteredTask
    {
        string Name { get; }
    }
}
