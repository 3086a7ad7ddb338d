/*
 * Plain Exception subclass without extra state; its third constructor also keeps an inner
 * exception as the cause.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidRepetitionIntervalException : Exception
    {
        public InvalidRepetitionIntervalException() { }
        public InvalidRepetitionIntervalException(string message) : base(message) { }
        public InvalidRepetitionIntervalException(string message, Exception exception) : base(message, exception) { }
    }
}
