/*
 * IDmsReportDialogWorkItem of the app components.
 */
using System.ComponentModel;
using System.Globalization;
using System;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.SmartParts;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog
{
    public interface IDmsReportDialogWorkItem : IDmsMicropartWorkItem
    {
        void Initialize(int numberOfColumns);
        void ShowReport(bool show);
        void CloseReport();
        void SetColumnHeaderText(int columnIndex, string headerText);
        void AddColumnData<TData>(int columnIndex, TData data);
        void SetRemarkAndState(string remark);
        void SetResolveHint(string resolveHint);
        void SaveReport(bool autoOpenHtml);
    }
}
