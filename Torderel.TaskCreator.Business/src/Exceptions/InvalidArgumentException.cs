/*
 * Plain Exception subclass that adds no state and can carry an inner exception through its third
 * constructor.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidArgumentException : Exception
    {
        public InvalidArgumentException() { }
        public InvalidArgumentException(string message) : base(message) { }
        public InvalidArgumentException( string message, Exception exception ) : base(message, exception) { }
    }
}
