/*
 * The daily trigger of the Task Scheduler stand-in, written as a schedule by day.
 */
using System.Xml.Linq;

namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class DailyTrigger : Trigger, IDailyTrigger
    {
        public short DaysInterval { get; set; } = 1;

        protected override XElement Schedule()
        {
            return new XElement(TaskDefinition.Task + "ScheduleByDay", TaskDefinition.Element("DaysInterval", DaysInterval));
        }
    }
}
