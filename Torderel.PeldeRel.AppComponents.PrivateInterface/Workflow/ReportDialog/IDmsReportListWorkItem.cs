/*
 * IDmsReportListWorkItem of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog
{
    /// <summary>
    /// Has the same Initialize, SetColumnHeaderText and AddColumnData signatures as the report
    /// dialog work item, without its show, close, remark, hint and save calls.
    /// </summary>
    public interface IDmsReportListWorkItem : IDmsMicropartWorkItem
    {
        void Initialize(int numberOfColumns);
        void SetColumnHeaderText(int columnIndex, string headerText);
        void AddColumnData<TData>(int columnIndex, TData data);
    }
}
