/*
 * Plain Exception subclass without extra state; its third constructor also keeps an inner
 * exception as the cause.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidRepetitionDurationException : Exception
    {
        public InvalidRepetitionDurationException() { }
        public InvalidRepetitionDurationException(string message) : base(message) { }
        public InvalidRepetitionDurationException(string message, Exception exception) : base(message, exception) { }
    }
}
