/*
 * Raised by the data layer when the DMS database cannot be read or written as asked; the cause, such
 * as the SqlException, is the inner exception. IsRootCause marks the exception that is the cause
 * itself rather than a wrapper of one.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [Serializable]
    public class DmsDataAccessException : Exception
    {
        public DmsDataAccessException(string message) : base(message) {}

        public DmsDataAccessException(string message, Exception innerException) : base(message, innerException) {}

        public bool IsRootCause { get; set; }

        protected DmsDataAccessException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
