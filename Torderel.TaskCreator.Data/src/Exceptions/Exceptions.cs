/*
 * Defines the data layer's exception types, each a plain Exception subclass carrying a message;
 * FileSystemService throws the first two, and JsonService throws the third.
 */
using System;

namespace Torderel.TaskCreator.Data.Exceptions
{
    public class TorderelSystemPathNotExistsException : Exception
    {
        public TorderelSystemPathNotExistsException()
        {
        }

        public TorderelSystemPathNotExistsException(string message) : base(message)
        {
        }
    }

    public class FileNotExistsException : Exception
    {
        public FileNotExistsException()
        {
        }

        public FileNotExistsException(string message) : base(message)
        {
        }
    }

    public class InvalidJsonContentException : Exception
    {
        public InvalidJsonContentException()
        {
        }

        public InvalidJsonContentException(string message) : base(message)
        {
        }


        /// <summary>
        /// This overload keeps the caught reader error as InnerException, so the parse details
        /// survive the wrapping.
        /// </summary>
        public InvalidJsonContentException(string message, Exception exception) : base(message, exception)
        {
        }
    }
}
