/*
 * Stand-in for the host framework's exception display (Torderel.Framework.Diagnostics
 * .ExceptionInfo): ShowException traces the exception and shows its message through the work
 * item's message manager.
 */
using System;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Diagnostics
{
    public static class ExceptionInfo
    {
        public static void ShowException(WorkItem workItem, Exception exception)
        {
            Tracer.Error("ExceptionInfo", exception);
            workItem?.Services.Get<IMessageManager>()?.Show(workItem, exception.Message);
        }
    }
}
