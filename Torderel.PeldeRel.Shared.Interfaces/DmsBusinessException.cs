/*
 * Raised by the business layer when a job of the program fails, such as a data access error that a
 * persistence service rewraps; the cause is the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [Serializable]
    public class DmsBusinessException : Exception
    {
        public DmsBusinessException() {}

        public DmsBusinessException(string message) : base(message) {}

        public DmsBusinessException(string message, Exception innerException) : base(message, innerException) {}

        protected DmsBusinessException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
