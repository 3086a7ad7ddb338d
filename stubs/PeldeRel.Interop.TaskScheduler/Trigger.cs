/*
 * The base of the triggers of the Task Scheduler stand-in: boundaries, repetition and random delay,
 * written as a calendar trigger of the task schema with the schedule of the derived trigger.
 */
using System.Xml.Linq;

namespace PeldeRel.Interop.TaskScheduler
{
    internal abstract class Trigger : ITrigger
    {
        private readonly RepetitionPattern repetition = new RepetitionPattern();

        public string StartBoundary { get; set; }

        public string EndBoundary { get; set; }

        public IRepetitionPattern Repetition => repetition;

        public string RandomDelay { get; set; }

        public XElement ToXml()
        {
            return new XElement(TaskDefinition.Task + "CalendarTrigger",
                TaskDefinition.Element("StartBoundary", StartBoundary),
                TaskDefinition.Element("EndBoundary", EndBoundary),
                repetition.Interval == null && repetition.Duration == null ? null : new XElement(TaskDefinition.Task + "Repetition",
                    TaskDefinition.Element("Interval", repetition.Interval),
                    TaskDefinition.Element("Duration", repetition.Duration)),
                TaskDefinition.Element("RandomDelay", RandomDelay),
                Schedule());
        }

        protected abstract XElement Schedule();
    }
}
