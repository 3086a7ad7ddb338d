/*
 * IDmsRestoreReportWorkItem of the app components.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.Services.TargetFolder;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions
{
    public interface IDmsRestoreReportWorkItem
    {
        void ShowReportDialogForCurrentWorkflow(int userId, DateTime startDateTime, string archiveName, ref ReportContextContainer reportContextContainer);
    }
}
