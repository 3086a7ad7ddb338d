/*
 * IDmsDeleteServiceWorkItem of the app components.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DocumentActions;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DocumentActions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions
{
    public interface IDmsDeleteServiceWorkItem
    {
        void MoveDocumentsToRecyclebin(IList<string> documents, int userId, string archiveName);
        void MoveDocumentsToRecyclebin(MultiIndexRequestData requestData, int userId, String archiveName);
    }
}
