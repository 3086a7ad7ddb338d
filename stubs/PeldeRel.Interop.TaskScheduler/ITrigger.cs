/*
 * Stand-in for the Task Scheduler's trigger (ITrigger): start and end boundary (date and time
 * text) and the repetition pattern common to all triggers.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface ITrigger
    {
        string StartBoundary { get; set; }

        string EndBoundary { get; set; }

        IRepetitionPattern Repetition { get; }
    }
}
