/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidRestartCountException : Exception
    {
        public InvalidRestartCountException() { }
        public InvalidRestartCountException(string message) : base(message) { }
    }
}
