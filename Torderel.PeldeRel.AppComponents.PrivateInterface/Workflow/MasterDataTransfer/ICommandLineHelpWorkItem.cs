/*
 * ICommandLineHelpWorkItem of the app components.
 */
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    /// <summary>
    /// Runs the command-line help in a given workspace and handles the click of its close button.
    /// </summary>
    public interface ICommandLineHelpWorkItem
    {
        void RunCommandLineHelp(IWorkspace workspace);
        void OnButtonCloseClicked();
    }
}
