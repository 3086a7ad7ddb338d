/*
 * Exception subclass that adds no state and offers only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidWorkingDirectoryException : Exception
    {
        public InvalidWorkingDirectoryException() { }
        public InvalidWorkingDirectoryException(string message) : base(message) { }
    }
}
