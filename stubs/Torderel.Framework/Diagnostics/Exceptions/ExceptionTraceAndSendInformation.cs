/*
 * Stand-in for the host framework's description of an exception to trace and send
 * (Torderel.Framework.Diagnostics.Exceptions.ExceptionTraceAndSendInformation), handed to
 * Tracer.ForceDefaultExceptionTraceAndSend.
 */
using System;

namespace Torderel.Framework.Diagnostics.Exceptions
{
    public class ExceptionTraceAndSendInformation
    {
        public Exception Exception { get; set; }

        /// <summary>Text appended to the exception report.</summary>
        public string ExceptionReportAppendix { get; set; }

        public TriggerForSendingExceptionInformation Trigger { get; set; }

        public bool IncludeInformationNotToBeSent { get; set; }
    }
}
