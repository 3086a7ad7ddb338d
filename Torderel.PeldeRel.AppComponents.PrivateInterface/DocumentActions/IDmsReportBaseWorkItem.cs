/*
 * IDmsReportBaseWorkItem of the app components.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages.Messages;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Navigation;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Utility;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.SaperionModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.Shared.Interfaces.Services.FilterSearchExpressions;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions
{
    public interface IDmsReportBaseWorkItem
    {
        void ShowReportDialogForCurrentWorkflow(int userId, DateTime startDateTime, string archiveName);
    }
}
