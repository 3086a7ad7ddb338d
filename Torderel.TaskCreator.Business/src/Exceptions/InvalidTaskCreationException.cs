/*
 * Thrown when TaskCreation is missing, repeated or has the wrong number of values; it is
 * message-only.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidTaskCreationException : Exception
    {
        public InvalidTaskCreationException() { }
        public InvalidTaskCreationException(string message) : base(message) { }
    }
}
