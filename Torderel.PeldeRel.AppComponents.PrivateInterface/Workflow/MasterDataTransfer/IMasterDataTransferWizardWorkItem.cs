/*
 * IMasterDataTransferWizardWorkItem of the app components.
 */
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    /// <summary>
    /// Runs the wizard in a workspace and takes the new DataTransferOptions each time the master
    /// data selection changes.
    /// </summary>
    public interface IMasterDataTransferWizardWorkItem
    {
        void RunWizard(IWorkspace workspace);
        void OnMasterDataSelectionChanged(DataTransferOptions newValue);
    }
}
