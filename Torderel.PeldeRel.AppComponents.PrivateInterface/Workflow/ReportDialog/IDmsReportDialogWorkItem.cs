/*
 * IDmsReportDialogWorkItem of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog
{
    /// <summary>
    /// Headers and data are addressed by column index after Initialize receives the number of
    /// columns. Remark, resolve hint, show, close and save are separate calls.
    /// </summary>
    public interface IDmsReportDialogWorkItem : IDmsMicropartWorkItem
    {
        void Initialize(int numberOfColumns);
        void ShowReport(bool show);
        void CloseReport();
        void SetColumnHeaderText(int columnIndex, string headerText);
        /// <summary>
        /// Generic in TData, so a value of any type can be passed for a column.
        /// </summary>
        void AddColumnData<TData>(int columnIndex, TData data);
        void SetRemarkAndState(string remark);
        void SetResolveHint(string resolveHint);
        void SaveReport(bool autoOpenHtml);
    }
}
