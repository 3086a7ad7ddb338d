/*
 * Thrown when DeleteExpiredTaskAfter is repeated, lacks a value, has no end-boundary trigger or is
 * out of range; it wraps a FormatException when the value cannot be parsed.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidDeleteExpiredTaskAfterException : Exception
    {
        public InvalidDeleteExpiredTaskAfterException() { }
        public InvalidDeleteExpiredTaskAfterException(string message) : base(message) { }
        public InvalidDeleteExpiredTaskAfterException( string message, Exception exception ) : base(message, exception) { }
    }
}
