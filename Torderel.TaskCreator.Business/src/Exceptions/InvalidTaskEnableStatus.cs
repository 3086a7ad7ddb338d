/*
 * Exception subclass without added state, offering only parameterless and message constructors.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidTaskEnableStatus : Exception
    {
        public InvalidTaskEnableStatus() { }
        public InvalidTaskEnableStatus(string message) : base(message) { }
    }
}
