/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidRestartException : Exception
    {
        public InvalidRestartException() { }
        public InvalidRestartException(string message) : base(message) { }
    }
}
