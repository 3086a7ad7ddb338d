/*
 * Raised by the app components' contracts between their layers (the master-data transfer tool's
 * content manager) when a job fails; the cause is the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions
{
    [Serializable]
    public class DmsAppComponentsPrivateInterfaceException : Exception
    {
        public DmsAppComponentsPrivateInterfaceException() {}

        public DmsAppComponentsPrivateInterfaceException(string message) : base(message) {}

        public DmsAppComponentsPrivateInterfaceException(string message, Exception innerException) : base(message, innerException) {}

        protected DmsAppComponentsPrivateInterfaceException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
