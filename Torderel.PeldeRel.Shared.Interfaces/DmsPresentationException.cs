/*
 * Raised by the presentation layer (e.g. the archive mask services) when a job fails; the cause is
 * the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [Serializable]
    public class DmsPresentationException : Exception
    {
        public DmsPresentationException() {}

        public DmsPresentationException(string message) : base(message) {}

        public DmsPresentationException(string message, Exception innerException) : base(message, innerException) {}

        protected DmsPresentationException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
