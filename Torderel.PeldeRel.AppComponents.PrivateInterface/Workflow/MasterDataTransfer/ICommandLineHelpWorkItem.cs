/*
 * ICommandLineHelpWorkItem of the app components.
 */
using System;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Service.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    public interface ICommandLineHelpWorkItem
    {
        void RunCommandLineHelp(IWorkspace workspace);
        void OnButtonCloseClicked();
    }
}
