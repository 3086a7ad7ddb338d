/*
 * IDmsRestoreReportWorkItem of the app components.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions
{
    public interface IDmsRestoreReportWorkItem
    {
        /// <summary>
        /// The container is passed by ref, so the caller's variable may be replaced. A new
        /// container has MaxEntries 100 and no columns.
        /// </summary>
        void ShowReportDialogForCurrentWorkflow(int userId, DateTime startDateTime, string archiveName, ref ReportContextContainer reportContextContainer);
    }
}
