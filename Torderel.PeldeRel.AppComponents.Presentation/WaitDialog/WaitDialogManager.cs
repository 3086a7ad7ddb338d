/*
 * Creates the wait dialogs of the app components (see IWaitDialogManager): each runs in a thread of
 * its own, so that it stays responsive while the caller works; a number of milliseconds given in
 * place of the parent handle delays its showing.
 */
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

namespace Torderel.PeldeRel.AppComponents.Presentation.WaitDialog
{
    [Service(typeof(IWaitDialogManager))]
    public sealed class WaitDialogManager : IWaitDialogManager
    {
        public IWaitDialogInOwnThread CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(WorkItem owner, bool canCancel, bool canShowDetails,
            object customParentHandle, string title, bool topMost = false)
        {
            return new WaitDialogInOwnThread(title, canCancel, customParentHandle as int?, topMost);
        }
    }
}
