/*
 * IDmsPrerequisitesBaseWorkItem of the app components.
 */
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Messages.Subscriptions;
using Torderel.Framework.Messages;
using Torderel.Framework.Windows.Workflow.ShellServices;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions
{
    public interface IDmsPrerequisitesBaseWorkItem
    {
        bool QueryDocumentList(MultiIndexRequestData requestData);
    }
}
