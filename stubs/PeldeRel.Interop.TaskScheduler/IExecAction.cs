/*
 * Stand-in for the Task Scheduler's program action (IExecAction): the program, its arguments and
 * the folder it starts in.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface IExecAction : IAction
    {
        string Path { get; set; }

        string Arguments { get; set; }

        string WorkingDirectory { get; set; }
    }
}
