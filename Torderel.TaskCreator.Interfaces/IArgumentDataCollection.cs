/*
 * A group of task arguments: those of one command (a trigger, action or restart rule) under its
 * name, or a single argument without a command name.
 */
using System.Collections.Generic;

namespace Torderel.TaskCreator.Interfaces
{
    public interface IArgumentDataCollection
    {
        string CommandName { get; set; }

        IList<IArgumentData> ArgumentList { get; set; }
    }
}
