/*
 * The repetition pattern of a trigger of the Task Scheduler stand-in.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class RepetitionPattern : IRepetitionPattern
    {
        public string Interval { get; set; }

        public string Duration { get; set; }
    }
}
