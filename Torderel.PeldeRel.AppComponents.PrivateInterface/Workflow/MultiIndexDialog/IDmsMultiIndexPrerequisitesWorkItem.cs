/*
 * IDmsMultiIndexPrerequisitesWorkItem of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using System;
using Torderel.Framework.Messages;
using Torderel.Framework.Resources;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Resources;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog
{
    public interface IDmsMultiIndexPrerequisitesWorkItem : IDmsMicropartWorkItem
    {
        bool QueryDocumentList(MultiIndexRequestData requestData);
    }
}
