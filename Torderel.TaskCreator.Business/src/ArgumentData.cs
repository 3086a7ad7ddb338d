/*
 * Holds one parsed argument: its name and the values given for it, in order.
 */
using System.Collections.Generic;
using Torderel.TaskCreator.Interfaces;

namespace Torderel.TaskCreator.Business
{
    public class ArgumentData : IArgumentData
    {
        public string ArgumentName { get; set; }
        public List<string> ArgumentValues { get; set; }
    }
}
