/*
 * IDmsMultiIndexDialogService of the app components.
 */
using System;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts
{
    public interface IDmsMultiIndexDialogService
    {
        bool ShowMultiIndexMask(MultiIndexRequestData requestData);
    }
}
