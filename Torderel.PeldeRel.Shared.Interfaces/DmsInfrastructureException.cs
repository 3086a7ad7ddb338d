/*
 * Raised when the program's infrastructure cannot answer, as when the configuration database
 * holds no entry for a component.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [Serializable]
    public class DmsInfrastructureException : Exception
    {
        public DmsInfrastructureException(string message) : base(message) {}

        protected DmsInfrastructureException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
