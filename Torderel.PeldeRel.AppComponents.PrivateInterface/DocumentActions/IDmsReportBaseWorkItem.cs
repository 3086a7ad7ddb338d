/*
 * IDmsReportBaseWorkItem of the app components.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions
{
    /// <summary>
    /// Shows the report dialog for the current workflow, given a user id, an archive name and a
    /// start date and time.
    /// </summary>
    public interface IDmsReportBaseWorkItem
    {
        void ShowReportDialogForCurrentWorkflow(int userId, DateTime startDateTime, string archiveName);
    }
}
