/*
 * Shows the result report after a delete run, built from audit entries written during it.
 * ShowReportDialogForCurrentWorkflow counts entries with change key DeleteDocument, state 11, the
 * given user and archive, and a modify date after the start time. It then lists them one row each,
 * shows a single note when there are more than 100, or shows nothing when there are none. Data
 * access and dialog services are resolved lazily through cached properties, and the report dialog
 * is closed in the finally block on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.Framework.Messages;

namespace Torderel.PeldeRel.AppComponents.Workflow.DeleteService
{
    /// <summary>
    /// Zeigt das Intex-Ergebnis der DMS-Löschung an.
    /// </summary>
    [WorkItem("Torderel.PeldeRel.AppComponents.DocumentActions.DeleteReportDialogWorkitem")]
    public class DmsDeleteReportWorkItem :
        DmsBaseMicropartWorkItem,
        IDmsReportBaseWorkItem,
        Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts.IDmsMicropartWorkItem
    {
        #region public void ShowReportDialogForCurrentWorkflow(int userId, System.DateTime startDateTime, string archiveName)
        /// <summary>
        /// Zeigt das Intex-Ergebnis der DMS-Löschung an.
        /// </summary>
        /// <param name="userId">UserId.</param>
        /// <param name="startDateTime">Zeitpunkt, ab dem die Protokolleinträge ausgewertet werden</param>
        /// <param name="archiveName">Archivname.</param>
        public void ShowReportDialogForCurrentWorkflow(int userId, DateTime startDateTime, string archiveName)
        {
            // Checked before any dialog opens, so a null or empty archive name throws
            // ArgumentNullException directly, without the workflow wrapper.
            if (string.IsNullOrEmpty(archiveName))
                throw new ArgumentNullException("archiveName", "NO archive name given!");
            //DqData werden geholt - 11 ist die State für erfolgreiches Löschen
            IWaitDialogInOwnThread waitingDialog = this.WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, false, false, null, "Hole Daten für Report", false);
            try
            {
                // Only the count is queried first, so full entries are loaded only when 100 or
                // fewer match; this filter must stay identical to the one in
                // InitializeReportWithDataQualityItems.
                int dataQualityCount = this.DataQualityInfoDataModelAccess.AsExtendedAccess().QueryOperator(dq => dq.ChangeKey == "DeleteDocument"
                                            && dq.State == 11
                                            && dq.ModifyUserId == userId
                                            && dq.DdcName == archiveName
                                            && dq.ModifyDate > startDateTime).Count();
                // Closed as soon as the count is known so it no longer covers the report dialog;
                // the finally block calls Close again.
                waitingDialog.Close();
                // With no matching entries the method returns without showing a report, but the
                // finally block still runs.
                if (dataQualityCount <= 0)
                {
                    return;
                }
                // The limit includes 100: 100 entries are listed, while 101 produce only the note
                // with the count.
                if (dataQualityCount <= 100)
                {
                    this.InitializeReportWithDataQualityItems(userId, startDateTime, archiveName);
                }
                else
                {
                    //Wenn mehr als 100 Einträge, keine Anzeige machen, aber einen entsprechenden Hinweis im Report
                    this.InitializeReportTooManyEntries(dataQualityCount);
                }
                //Report zeigen
                this.ReportDialogService.ShowReport(true);
            }
            catch (Exception ex)
            {
                // Any failure, from the query or from the report service, is wrapped in a workflow
                // exception with the original as its inner exception.
                throw new DmsAppComponentsWorkflowException("Fehler beim Anzeigen des Report-Dialogs", ex);
            }
            finally
            {
                if (waitingDialog != null)
                    waitingDialog.Close();
                // CloseReport runs on every path, including the early return when nothing matched.
                if (this.ReportDialogService != null)
                    this.ReportDialogService.CloseReport();
            }
        }
        #endregion

        #region Datenzugriff und Services
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IDataQualityInfo> _dataQualityInfoDataModelAccess;
        private IWaitDialogManager _waitDialogManager;
        private IDmsReportDialogService _reportDialogService;
        #endregion

        #region Properties
        private IDmsDataModelAccessService DataModelAccessService
        {
            // Taken from this work item's Services and cached; DataQualityInfoDataModelAccess is
            // derived from it once.
            get { return this._dataModelAccessService ?? (this._dataModelAccessService = this.Services.Get<IDmsDataModelAccessService>()); }
        }
        private IDmsDataModelAccess<IDataQualityInfo> DataQualityInfoDataModelAccess
        {
            get { return this._dataQualityInfoDataModelAccess ?? (this._dataQualityInfoDataModelAccess = this.DataModelAccessService.AsDataModelAccess<IDataQualityInfo>()); }
        }
        private IWaitDialogManager WaitDialogManager
        {
            get { return _waitDialogManager ?? (_waitDialogManager = this.Services.Get<IWaitDialogManager>(true)); }
        }
        private IDmsReportDialogService ReportDialogService
        {
            // Resolved from DmsServiceProvider, unlike the wait dialog manager and data model
            // access service, which come from this work item's Services.
            get { return _reportDialogService ?? (_reportDialogService = DmsServiceProvider.GetService<IDmsReportDialogService>()); }
        }
        #endregion
        #region private void InitializeReportWithDataQualityItems(int userId, DateTime startDateTime, string archiveName)
        /// <summary>
        /// Initializiert den Report
        /// </summary>
        /// <param name="userId">ID des Benutzers</param>
        /// <param name="startDateTime">Zeit ab wann gesucht werden soll</param>
        /// <param name="archiveName">Name des Archivs</param>
        private void InitializeReportWithDataQualityItems(int userId, DateTime startDateTime, string archiveName)
        {
            //IDataQualityInfo finden
            List<IDataQualityInfo> deleteDataQualityInfos = this.DataQualityInfoDataModelAccess.Read(dq => dq.ChangeKey == "DeleteDocument"
                                            && dq.State == 11
                                            && dq.ModifyUserId == userId
                                            && dq.DdcName == archiveName
                                            && dq.ModifyDate > startDateTime).ToList();
            //Report
            this.ReportDialogService.Init(string.Empty, 2);
            // The report was initialised with two columns just above, matching the two header
            // texts and the two items added per entry.
            this.ReportDialogService.SetTitle("Ergebnis des Löschvorgangs");
            this.ReportDialogService.SetColHeaderText(0, "Dokumentnummer");
            this.ReportDialogService.SetColHeaderText(1, "Fehlertext");
            // Each entry adds one value to column 0 and one to column 1, so the two AddReportItem
            // calls together form one row.
            foreach (var deletedDataQualityInfo in deleteDataQualityInfos)
            {
                string numberColumnName;
                string docNumber = string.Empty;
                // The document number is read from the entry's old values under the archive's
                // number column; if the archive has no configured column, the number stays empty.
                if (ContextInfo.UniqueNumberColumnForContext.TryGetValue(archiveName, out numberColumnName))
                {
                    deletedDataQualityInfo.OldValuesDictionary.TryGetValue(numberColumnName, out docNumber);
                }
                this.ReportDialogService.AddReportItem(0, docNumber);
                this.ReportDialogService.AddReportItem(1, deletedDataQualityInfo.Message);
            }
        }
        #endregion
        #region private void InitializeReportTooManyEntries(int count)
        /// <summary>
        /// Setzt die Daten für den Report wenn zu viele für eine Anzeige zu sein scheinen
        /// </summary>
        /// <param name="count">Anzahl der ausgewerteten Daten</param>
        private void InitializeReportTooManyEntries(int count)
        {

            // A single-column report holding only a note with the total count, used when more than
            // 100 entries matched.
            this.ReportDialogService.Init(string.Empty, 1);
            this.ReportDialogService.SetTitle("Ergebnis des Löschvorgangs");
            this.ReportDialogService.SetColHeaderText(0, "Hinweistext");
            this.ReportDialogService.AddReportItem(0, string.Format("Es wurden mehr als 100 Dokumente nicht in den Papierkorb verschoben (insgesamt {0}). Eine Anzeige ist nicht möglich.", count));
        }
        #endregion
    }
}
