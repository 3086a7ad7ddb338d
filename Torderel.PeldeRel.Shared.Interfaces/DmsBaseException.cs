/*
 * The base of the program's exceptions that carry an error code of the archive or the DMS and
 * additional data (such as the id of the document concerned).
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [Serializable]
    public class DmsBaseException : Exception
    {
        public DmsBaseException() {}

        public DmsBaseException(string message) : base(message) {}

        public DmsBaseException(string message, Exception innerException) : base(message, innerException) {}

        public DmsBaseException(string message, int errorCode, string additionalData = null, Exception innerException = null)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
            AdditionalData = additionalData;
        }

        protected DmsBaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ErrorCode = info.GetInt32(nameof(ErrorCode));
            AdditionalData = info.GetString(nameof(AdditionalData));
        }

        public int ErrorCode { get; set; }

        public string AdditionalData { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(ErrorCode), ErrorCode);
            info.AddValue(nameof(AdditionalData), AdditionalData);
        }
    }
}
