/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidDaysOfMonthException : Exception
    {
        public InvalidDaysOfMonthException() { }
        public InvalidDaysOfMonthException(string message) : base(message) { }
    }
}
