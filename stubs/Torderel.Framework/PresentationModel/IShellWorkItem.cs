/*
 * Stand-in for the host framework's entry of a tool (Torderel.Framework.PresentationModel
 * .IShellWorkItem): the work item registered as [WorkItem(typeof(IShellWorkItem))], which the
 * shell creates in the root work item and runs in its main window.
 */
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.PresentationModel
{
    public interface IShellWorkItem
    {
        IShellWorkspace Shell { get; }

        void Run(IShellWorkspace shell);

        void Activate();
    }
}
