/*
 * Stand-in for the Task Scheduler's monthly trigger (IMonthlyTrigger): the months as a bit mask
 * (bit 0 January), the days of the month as a bit mask (bit 0 the first) and the last day of the
 * month, started up to RandomDelay (xs:duration) late.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public interface IMonthlyTrigger : ITrigger
    {
        short MonthsOfYear { get; set; }

        int DaysOfMonth { get; set; }

        bool RunOnLastDayOfMonth { get; set; }

        string RandomDelay { get; set; }
    }
}
