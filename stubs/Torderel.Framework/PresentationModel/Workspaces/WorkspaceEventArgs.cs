/*
 * Stand-in for the host framework's workspace event (Torderel.Framework.PresentationModel
 * .Workspaces.WorkspaceEventArgs): the workspace the event is about.
 */
using System;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(IWorkspace workspace)
        {
            Workspace = workspace;
        }

        public IWorkspace Workspace { get; }
    }
}
