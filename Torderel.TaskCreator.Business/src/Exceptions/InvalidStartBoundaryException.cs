/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidStartBoundaryException : Exception
    {
        public InvalidStartBoundaryException() { }
        public InvalidStartBoundaryException(string message) : base(message) { }
    }
}
