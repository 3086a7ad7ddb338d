/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidTaskUserException : Exception
    {
        public InvalidTaskUserException() { }
        public InvalidTaskUserException(string message) : base(message) { }
    }
}
