/*
 * Stand-in for the host framework's cancellable workspace event (Torderel.Framework
 * .PresentationModel.Workspaces.WorkspaceCancelEventArgs): setting Cancel keeps the workspace open.
 */
namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class WorkspaceCancelEventArgs : WorkspaceEventArgs
    {
        public WorkspaceCancelEventArgs(IWorkspace workspace)
            : base(workspace)
        {
        }

        public WorkspaceCancelEventArgs(IWorkspace workspace, object smartPart)
            : base(workspace, smartPart)
        {
        }

        public bool Cancel { get; set; }
    }
}
