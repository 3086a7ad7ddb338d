/*
 * Thrown by the creation-mode mapper for unrecognised text; its third constructor can also keep an
 * inner exception.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidValueException : Exception
    {
        public InvalidValueException() { }
        public InvalidValueException(string message) : base(message) { }
        public InvalidValueException( string message, Exception exception ) : base(message, exception) { }
    }
}
