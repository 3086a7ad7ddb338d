using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions
{
    /// <summary>
    /// Default exception type for exceptions thrown by office integration use-cases.
    /// </summary>
    [Serializable()]
    public class OiUseCaseException : OiBaseException
    {
        /// <summary>
        /// See <see cref="OiBaseException" />
        /// </summary>
        public OiUseCaseException() { }

        /// <summary>
        /// See <see cref="OiBaseException" />
        /// </summary>
        public OiUseCaseException(string message) : base(message) { }

        /// <summary>
        /// See <see cref="OiBaseException" />
        /// </summary>
        public OiUseCaseException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// See <see cref="OiBaseException" />
        /// </summary>
        public OiUseCaseException(string message, Exception innerException, ActionRecommendations actions) : base(message, innerException, actions) { }

        /// <summary>
        /// See <see cref="OiBaseException" />
        /// </summary>
        protected OiUseCaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
