/*
 * One argument of a task: its name (an option such as TaskName or StartBoundary) and its values,
 * in order.
 */
using System.Collections.Generic;

namespace Torderel.TaskCreator.Interfaces
{
    public interface IArgumentData
    {
        string ArgumentName { get; set; }

        List<string> ArgumentValues { get; set; }
    }
}
