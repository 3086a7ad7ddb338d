/*
 * IDiagnosticsWorkItem of the app components.
 */
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Diagnostics
{
    /// <summary>
    /// Its one member, Run, takes the shell workspace to run in.
    /// </summary>
    public interface IDiagnosticsWorkItem
    {
        void Run(IShellWorkspace shellWorkspace);
    }
}
