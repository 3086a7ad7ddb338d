/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidActionPathException : Exception
    {
        public InvalidActionPathException() { }
        public InvalidActionPathException(string message) : base(message) { }
    }
}
