/*
 * Raised by the business layer when a job of the program fails, such as a data access error that a
 * persistence service rewraps; the cause is the inner exception. ErrorCode tells a known failure,
 * such as 110 for a document that can no longer be loaded.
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

        public DmsBusinessException(string message, int errorCode, Exception innerException = null) : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        protected DmsBusinessException(SerializationInfo info, StreamingContext context) : base(info, context) {}

        public int ErrorCode { get; set; }
    }
}
