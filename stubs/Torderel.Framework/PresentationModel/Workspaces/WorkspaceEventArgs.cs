/*
 * Stand-in for the host framework's workspace event (Torderel.Framework.PresentationModel
 * .Workspaces.WorkspaceEventArgs): the workspace the event is about, and the smart part.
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

        public WorkspaceEventArgs(IWorkspace workspace, object smartPart)
        {
            Workspace = workspace;
            SmartPart = smartPart;
        }

        public IWorkspace Workspace { get; }

        /// <summary>The smart part (its control) the event is about, if any.</summary>
        public object SmartPart { get; }
    }
}
