/*
 * Stand-in for the Task Scheduler's repetition pattern of a trigger (IRepetitionPattern): how often
 * the task repeats and for how long, as xs:duration text.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface IRepetitionPattern
    {
        string Interval { get; set; }

        string Duration { get; set; }
    }
}
