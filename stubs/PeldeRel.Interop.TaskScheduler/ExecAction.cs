/*
 * The program action of the Task Scheduler stand-in, written as an Exec action of the task schema.
 */
using System.Xml.Linq;

namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class ExecAction : IExecAction
    {
        public string Path { get; set; }

        public string Arguments { get; set; }

        public string WorkingDirectory { get; set; }

        public XElement ToXml()
        {
            return new XElement(TaskDefinition.Task + "Exec",
                TaskDefinition.Element("Command", Path),
                TaskDefinition.Element("Arguments", Arguments),
                TaskDefinition.Element("WorkingDirectory", WorkingDirectory));
        }
    }
}
