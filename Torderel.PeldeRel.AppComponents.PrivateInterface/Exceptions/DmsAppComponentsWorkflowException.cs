/*
 * Raised by the app components' workflow layer (master-data transfer tool, dialogs, recycle-bin
 * actions) when a job fails; the cause is the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions
{
    [Serializable]
    public class DmsAppComponentsWorkflowException : Exception
    {
        public DmsAppComponentsWorkflowException() {}

        public DmsAppComponentsWorkflowException(string message) : base(message) {}

        public DmsAppComponentsWorkflowException(string message, Exception innerException) : base(message, innerException) {}

        protected DmsAppComponentsWorkflowException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
