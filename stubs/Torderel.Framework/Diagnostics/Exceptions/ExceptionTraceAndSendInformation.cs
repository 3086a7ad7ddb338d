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

        /// <summary>Whether a failure to send may be shown to the user.</summary>
        public bool AllowGuiOnSendError { get; set; }

        /// <summary>Whether information that is expensive to gather is added.</summary>
        public bool IncludeExpensiveInformation { get; set; }
    }
}
