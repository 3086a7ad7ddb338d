/*
 * Plain Exception subclass that adds no state; its third constructor keeps an inner exception as
 * the cause.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidDaysIntervalException : Exception
    {
        public InvalidDaysIntervalException() { }
        public InvalidDaysIntervalException(string message) : base(message) { }
        public InvalidDaysIntervalException(string message, Exception exception) : base(message, exception) { }
    }
}
