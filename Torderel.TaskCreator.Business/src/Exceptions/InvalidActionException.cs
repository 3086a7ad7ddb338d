/*
 * Plain Exception subclass that adds no state and offers only parameterless and message
 * constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidActionException : Exception
    {
        public InvalidActionException() { }
        public InvalidActionException(string message) : base(message) { }
    }
}
