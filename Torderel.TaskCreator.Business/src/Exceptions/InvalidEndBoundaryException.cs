/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidEndBoundaryException : Exception
    {
        public InvalidEndBoundaryException() { }
        public InvalidEndBoundaryException(string message) : base(message) { }
    }
}
