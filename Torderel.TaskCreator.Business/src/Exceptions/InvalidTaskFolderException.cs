/*
 * Plain Exception subclass that adds no state; its third constructor keeps an inner exception as
 * the cause.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidTaskFolderException : Exception
    {
        public InvalidTaskFolderException() { }
        public InvalidTaskFolderException(string message) : base(message) { }
        public InvalidTaskFolderException( string message, Exception exception ) : base(message, exception) { }
    }
}
