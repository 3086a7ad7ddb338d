/*
 * Groups the parsed arguments that follow one command name, which selects what those arguments
 * configure.
 */
using System.Collections.Generic;
using Torderel.TaskCreator.Interfaces;

namespace Torderel.TaskCreator.Business
{
    public class ArgumentDataCollection : IArgumentDataCollection
    {
        public string CommandName { get; set; }
        public IList<IArgumentData> ArgumentList { get; set; }
    }
}
