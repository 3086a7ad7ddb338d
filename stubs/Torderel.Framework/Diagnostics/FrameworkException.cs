/*
 * Stand-in for the host framework's own exception (Torderel.Framework.Diagnostics
 * .FrameworkException): raised when the host cannot do what a plug-in asks, such as building a
 * view that is not registered.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.Framework.Diagnostics
{
    [Serializable]
    public class FrameworkException : Exception
    {
        public FrameworkException(string message) : base(message) {}

        public FrameworkException(string message, Exception innerException) : base(message, innerException) {}

        protected FrameworkException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
