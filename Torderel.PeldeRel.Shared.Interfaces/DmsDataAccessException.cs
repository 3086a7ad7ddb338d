/*
 * Raised by the data layer when the DMS database cannot be read or written as asked; the cause, such
 * as the SqlException, is the inner exception.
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

        protected DmsDataAccessException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
