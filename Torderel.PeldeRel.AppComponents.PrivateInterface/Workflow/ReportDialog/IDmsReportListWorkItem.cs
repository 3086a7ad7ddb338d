/*
 * IDmsReportListWorkItem of the app components.
 */
using System;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog
{
    public interface IDmsReportListWorkItem : IDmsMicropartWorkItem
    {
        void Initialize(int numberOfColumns);
        void SetColumnHeaderText(int columnIndex, string headerText);
        void AddColumnData<TData>(int columnIndex, TData data);
    }
}
