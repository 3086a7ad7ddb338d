/*
 * Stand-in for the host framework's workspace manager (Torderel.Framework.PresentationModel
 * .Workspaces.IWorkspaceManager): it creates a workspace of the type named (such as the SDI
 * workspace, a window of its own) for a work item, under an id, and removes it again.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface IWorkspaceManager
    {
        IWorkspace AddNewWorkspace(string id, string typeKey, WorkItem workItem);

        void RemoveWorkspace(IWorkspace workspace, WorkItem workItem);
    }
}
