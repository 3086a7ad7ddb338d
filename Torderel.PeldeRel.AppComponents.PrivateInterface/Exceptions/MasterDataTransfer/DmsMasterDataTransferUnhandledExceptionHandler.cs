/*
 * How the master-data transfer treats exceptions: IsDmsException tells the program's own
 * exceptions (the DMS, data access, business and workflow exceptions, also as inner exceptions),
 * which a transfer turns into warnings or errors of single records, from all others. GetMessage
 * gives an exception's text with those of its inner exceptions. HandleException records an
 * exception nobody handled and shows its text to the user; ShutDown ends the tool.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer
{
    public static class DmsMasterDataTransferUnhandledExceptionHandler
    {
        public static bool IsDmsException(Exception exception)
        {
            for (var current = exception; current != null; current = current.InnerException)
            {
                if (current is DmsBaseException || current is DmsBusinessException || current is DmsDataAccessException ||
                    current is DmsInfrastructureException || current is DmsAppComponentsBusinessException ||
                    current is DmsAppComponentsWorkflowException || current is DmsAppComponentsPrivateInterfaceException)
                    return true;
            }
            return false;
        }

        /// <summary>The exception's message, with those of its inner exceptions when asked for, one a line.</summary>
        public static string GetMessage(WorkItem workItem, Exception exception, bool withInnerExceptions)
        {
            if (exception == null)
                return string.Empty;
            var messages = new List<string>();
            for (var current = exception; current != null; current = withInnerExceptions ? current.InnerException : null)
            {
                if (!string.IsNullOrWhiteSpace(current.Message) && !messages.Contains(current.Message))
                    messages.Add(current.Message);
            }
            return string.Join(Environment.NewLine, messages);
        }

        /// <summary>Records the exception and, when a user works with the tool, shows its message.</summary>
        public static void HandleException(Exception exception, IMessageObject messageObject, WorkItem sender, OPCode opCode, string traceCategory)
        {
            DmsRecorder.RecordError(Reasons.Error, opCode, traceCategory, exception);
            if (DmsExceptionHelper.IsSystemException(exception))
                return;
            var messageManager = sender?.Services.Get<IMessageManager>();
            if (messageManager == null || !Environment.UserInteractive)
                return;
            if (messageObject != null)
                messageManager.Show(sender, messageObject);
            else
                messageManager.Show(sender, GetMessage(sender, exception, true));
        }

        /// <summary>Ends the tool with the exit code.</summary>
        public static void ShutDown(int exitCode, OPCode opCode, string traceCategory)
        {
            DmsRecorder.RecordInformation(Reasons.Information, opCode, traceCategory, "shut down with exit code {0}", exitCode);
            Environment.ExitCode = exitCode;
            Application.Exit();
        }
    }
}
