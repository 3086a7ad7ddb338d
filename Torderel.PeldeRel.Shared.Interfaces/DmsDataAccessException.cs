/*
 * Raised by the data layer when the DMS database cannot be read or written as asked; the cause, such
<<<<<<< HEAD
 * as the SqlException, is the inner exception. IsRootCause marks the exception that is the cause
 * itself rather than a wrapper of one.
=======
 * as the SqlException, is the inner exception. An archive error also carries the archive's error
 * code, its last error and the text of it, and additional data such as the id of the document.
>>>>>>> g2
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

        public int ErrorCode { get; set; }

        public int LastError { get; set; }

        public string LastErrorText { get; set; }

        public string AdditionalData { get; set; }
    }
}
