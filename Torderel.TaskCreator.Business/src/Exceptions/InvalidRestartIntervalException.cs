/*
 * Plain Exception subclass without extra state; its third constructor also keeps an inner
 * exception as the cause.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidRestartIntervalException : Exception
    {
        public InvalidRestartIntervalException() { }
        public InvalidRestartIntervalException(string message) : base(message) { }
        public InvalidRestartIntervalException(string message, Exception exception) : base(message, exception) { }
    }
}
