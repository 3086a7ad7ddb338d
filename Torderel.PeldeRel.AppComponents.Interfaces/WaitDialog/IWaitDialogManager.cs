/*
 * Creates the wait dialogs of the app components: one in a thread of its own, with an indeterminate
 * progress and a sub-status line, under a title; cancellable when asked, and shown only after the
 * given time in milliseconds when one is given (else at once).
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog
{
    public interface IWaitDialogManager
    {
        IWaitDialogInOwnThread CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(WorkItem owner, bool canCancel, bool canShowDetails,
            object customParentHandle, string title, bool topMost = false);
    }
}
