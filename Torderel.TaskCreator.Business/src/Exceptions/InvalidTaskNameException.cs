/*
 * Plain Exception subclass that adds no state; its third constructor keeps an inner exception as
 * the cause.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidTaskNameException : Exception
    {
        public InvalidTaskNameException() { }
        public InvalidTaskNameException(string message) : base(message) { }
        public InvalidTaskNameException(string message, Exception exception) : base(message, exception) { }
    }
}
