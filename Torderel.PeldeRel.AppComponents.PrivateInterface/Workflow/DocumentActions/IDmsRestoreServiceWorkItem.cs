/*
 * IDmsRestoreServiceWorkItem of the app components.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DocumentActions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions
{
    public interface IDmsRestoreServiceWorkItem
    {
        void RemoveDocumentsFromRecyclebin(IList<string> documents, int userId, string archiveName, ref ReportContextContainer reportContextContainer);
        void RemoveDocumentsFromRecyclebin(MultiIndexRequestData requestData, int userId, string archiveName, ref ReportContextContainer reportContextContainer);
    }
}
