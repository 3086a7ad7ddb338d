/*
 * Stand-in for the host framework's exception display (Torderel.Framework.Diagnostics
 * .ExceptionInfo): it traces the exception and shows its message through the work item's message
 * manager, or, without one, in a message box with the caption (or the owner's type name). Every
 * exception shown is kept in Shown; tests clear ShowWindows so that no box waits for an answer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Diagnostics
{
    public static class ExceptionInfo
    {
        public static IList<Exception> Shown { get; } = new List<Exception>();

        public static bool ShowWindows { get; set; } = true;

        public static void ShowException(string caption, Exception exception)
        {
            Tracer.Error(caption, exception);
            lock (Shown)
                Shown.Add(exception);
            if (ShowWindows)
                MessageBox.Show(exception.Message, caption);
        }

        public static void ShowException(WorkItem owner, Exception exception)
        {
            IMessageManager messageManager = owner?.Services.Get<IMessageManager>();
            if (messageManager == null)
            {
                ShowException(owner == null ? string.Empty : owner.GetType().Name, exception);
                return;
            }

            Tracer.Error(owner.GetType().Name, exception);
            lock (Shown)
                Shown.Add(exception);
            messageManager.Show(owner, exception.Message);
        }
    }
}
