/*
 * Raised by the app components' business layer (master-data transfer, multi-index, dialog
 * services) when a job fails; the cause is the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface
{
    [Serializable]
    public class DmsAppComponentsBusinessException : Exception
    {
        public DmsAppComponentsBusinessException() {}

        public DmsAppComponentsBusinessException(string message) : base(message) {}

        public DmsAppComponentsBusinessException(string message, Exception innerException) : base(message, innerException) {}

        protected DmsAppComponentsBusinessException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
