/*
 * Stand-in for the Task Scheduler's daily trigger (IDailyTrigger): every DaysInterval days, started
 * up to RandomDelay (xs:duration) late.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface IDailyTrigger : ITrigger
    {
        short DaysInterval { get; set; }

        string RandomDelay { get; set; }
    }
}
