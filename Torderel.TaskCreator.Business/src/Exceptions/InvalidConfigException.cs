/*
 * Thrown by the configuration reader around any failure to load or convert the file, with the
 * cause kept as the inner exception.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidConfigException : Exception
    {
        public InvalidConfigException() {}
        public InvalidConfigException( string message ) : base(message) { }
        public InvalidConfigException( string message, Exception exception ) : base(message, exception) { }
    }
}
