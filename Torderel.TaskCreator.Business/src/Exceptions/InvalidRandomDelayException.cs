/*
 * Plain Exception subclass that adds no state; its third constructor keeps an inner exception as
 * the cause.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidRandomDelayException : Exception
    {
        public InvalidRandomDelayException() { }
        public InvalidRandomDelayException(string message) : base(message) { }
        public InvalidRandomDelayException(string message, Exception exception) : base(message, exception) { }
    }
}
