/*
 * Stand-in for the host framework's exception dialog (Torderel.Framework.Windows.Forms
 * .ExceptionInfoDialog): Show traces the exception and shows its message, through the message
 * manager of the owning work item, else in a message box under the caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Windows.Forms
{
    public static class ExceptionInfoDialog
    {
        public static void Show(string caption, Icon icon, Exception exception)
        {
            Show(caption, icon, null, exception);
        }

        public static void Show(string caption, Icon icon, object owner, Exception exception)
        {
            Tracer.Error("ExceptionInfoDialog", exception);
            var messageManager = (owner as WorkItem)?.Services.Get<IMessageManager>();
            if (messageManager != null)
                messageManager.Show((WorkItem)owner, exception?.Message);
            else
                MessageBox.Show(exception?.Message, caption ?? string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
