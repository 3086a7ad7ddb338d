/*
 * IContentManager of the app components.
 */
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    /// <summary>
    /// Starts the master data transfer wizard or the command-line help in a given workspace, and
    /// closes the shell.
    /// </summary>
    public interface IContentManager
    {
        void StartMasterDataTransferWizard(IWorkspace workspace);
        void StartCommandLineHelp(IWorkspace workspace);
        void CloseShell();
    }
}
