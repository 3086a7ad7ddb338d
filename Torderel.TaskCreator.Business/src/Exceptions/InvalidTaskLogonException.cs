/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidTaskLogonException : Exception
    {
        public InvalidTaskLogonException() { }
        public InvalidTaskLogonException(string message) : base(message) { }
    }
}
