/*
 * The monthly trigger of the Task Scheduler stand-in, written as a schedule by month: each day of
 * the day mask (and Last for the last day of the month) and each month of the month mask by name.
 */
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class MonthlyTrigger : Trigger, IMonthlyTrigger
    {
        public short MonthsOfYear { get; set; }

        public int DaysOfMonth { get; set; }

        public bool RunOnLastDayOfMonth { get; set; }

        protected override XElement Schedule()
        {
            return new XElement(TaskDefinition.Task + "ScheduleByMonth",
                new XElement(TaskDefinition.Task + "DaysOfMonth",
                    Enumerable.Range(0, 31).Where(bit => (DaysOfMonth & (1 << bit)) != 0).Select(bit => TaskDefinition.Element("Day", bit + 1)),
                    RunOnLastDayOfMonth ? TaskDefinition.Element("Day", "Last") : null),
                new XElement(TaskDefinition.Task + "Months",
                    Enumerable.Range(0, 12).Where(bit => (MonthsOfYear & (1 << bit)) != 0)
                              .Select(bit => new XElement(TaskDefinition.Task + CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(bit + 1)))));
        }
    }
}
