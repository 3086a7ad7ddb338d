/*
 * Counts the failed purge records the current user left in one archive since a given start time
 * and, when there are any, fills a report dialog and shows it. The public entry method runs the
 * count under a wait dialog. It then picks one of two private fill methods by the count, and its
 * finally block always closes the wait dialog and the report. Services are fetched lazily through
 * private properties and cached in fields, so only the first read of each one does the lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.Framework.Messages;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.SaperionModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Navigation;
using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.Framework.Messages.Messages;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Utility;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.Shared.Interfaces.Services.FilterSearchExpressions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;

namespace Torderel.PeldeRel.AppComponents.Workflow.PurgeService
{
    /// <summary>
    /// Report-Workitem. 
    /// </summary>
    [WorkItem("Torderel.PeldeRel.AppComponents.DocumentActions.PurgeReportDialogWorkitem")]
    public class DmsPurgeReportWorkItem : DmsBaseMicropartWorkItem, IDmsReportBaseWorkItem
    {
        /// <summary>
        /// Backing fields for the lazy properties below; each stays null until its property is
        /// first read.
        /// </summary>
        IDmsDataModelAccessService _dataModelAccessService;
        IDmsDataModelAccess<IDataQualityInfo> _dataQualityInfoDataModelAccess;
        IWaitDialogManager _waitDialogManager;
        IDmsReportDialogService _reportDialogService;

        /// <summary>
        /// Shows the report of documents that could not be purged in the current workflow.
        /// </summary>
        /// <param name="userId">Id of current user</param>
        /// <param name="startDateTime">Start time of current process</param>
        /// <param name="archiveName">Current archive</param>
        public void ShowReportDialogForCurrentWorkflow(int userId, DateTime startDateTime, string archiveName)
        {
            // The argument check sits before the try block, so this exception reaches the caller
            // directly instead of being wrapped in the workflow exception below.
            if (String.IsNullOrEmpty(archiveName))
                throw new ArgumentNullException("archiveName", "NO archive name given!");
            // evtl. kann der Vorgang schon länger dauern als die WaitDialog-Animation dauert. Deshalb:  WaitDialogInOwnThread
            IWaitDialogInOwnThread waitDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, (false), (false), null, "Hole Daten für Report");
            try
            {
                // This only counts matching rows instead of loading them. The filter must stay
                // identical to the one in InitializeReportWithDataQualityItems, or the count that
                // chooses the report form would not match the rows listed; ModifyDate must be
                // strictly after the start time.
                int anzahl = DataQualityInfoDataModelAccess.AsExtendedAccess().QueryOperator(dq => dq.ChangeKey == "PurgeDocument" &&
                                                                                                   dq.State == 11 &&
                                                                                                   dq.ModifyUserId == userId && 
                                                                                                   dq.DdcName == archiveName && 
                                                                                                   dq.ModifyDate > startDateTime).Count();
                waitDialog.Close();

                // With a count of zero nothing is shown, but the finally block still runs and
                // calls CloseReport.
                if (anzahl <= 0)
                    // kein Fehler aufgetreten
                    return;

                // Exactly 100 still lists every row; 101 switches to the single notice line with
                // the total.
                if (anzahl <= 100)
                    InitializeReportWithDataQualityItems(userId, startDateTime, archiveName);
                else
                    InitializeReportTooManyEntries(anzahl);

                ReportDialogService.ShowReport(show: true);

            }
            catch (Exception ex)
            {
                // Every failure inside the try, whether from the query, the fill methods or the
                // dialog, is rethrown as this workflow exception with the original as inner
                // exception.
                throw new DmsAppComponentsWorkflowException("Fehler beim Anzeigen des Report-Dialogs", ex);
            }
            finally
            {
                if (waitDialog != null)
                    waitDialog.Close();
                // On the early return this read is the first use of the property, so it performs
                // the service lookup here.
                if (ReportDialogService != null)
                    ReportDialogService.CloseReport();
            }
        }

        private IDmsDataModelAccessService DataModelAccessService { get { return _dataModelAccessService ?? (_dataModelAccessService = this.Services.Get<IDmsDataModelAccessService>()); } }
        /// <summary>
        /// Depends on the data model access property, so the first read here can trigger two
        /// lookups.
        /// </summary>
        private IDmsDataModelAccess<IDataQualityInfo> DataQualityInfoDataModelAccess { get { return _dataQualityInfoDataModelAccess ?? (_dataQualityInfoDataModelAccess = DataModelAccessService.AsDataModelAccess<IDataQualityInfo>()); } }
        /// <summary>
        /// Unlike the other lookups, this one passes throwException: true to the container.
        /// </summary>
        private IWaitDialogManager WaitDialogManager { get { return _waitDialogManager ?? (_waitDialogManager = this.Services.Get<IWaitDialogManager>(throwException: true)); } }
        /// <summary>
        /// Resolved through the static DmsServiceProvider rather than this work item's Services
        /// collection.
        /// </summary>
        private IDmsReportDialogService ReportDialogService { get { return _reportDialogService ?? (_reportDialogService = Torderel.PeldeRel.Shared.Interfaces.DmsServiceProvider.GetService<IDmsReportDialogService>()); } }

        /// <summary>
        /// Auflisten von Mängeln, die beim Löschen aufgetreten sind.
        /// </summary>
        /// <param name="userId">Id of current user</param>
        /// <param name="startDateTime">Start time of current process</param>
        /// <param name="archiveName">Current archive</param>
        private void InitializeReportWithDataQualityItems(int userId, DateTime startDateTime, string archiveName)
        {
            // Loads the full records for the same filter used for the count; the caller only gets
            // here for 1 to 100 matches.
            List<IDataQualityInfo> infos = DataQualityInfoDataModelAccess.Read(dq => dq.ChangeKey == "PurgeDocument" &&
                                                                                     dq.State == 11 &&
                                                                                     dq.ModifyUserId == userId && 
                                                                                     dq.DdcName == archiveName && 
                                                                                     dq.ModifyDate > startDateTime).ToList();

            // Two columns: index 0 holds the document number and index 1 the message, matching the
            // header and item indexes below.
            ReportDialogService.Init(String.Empty, 2);
            ReportDialogService.SetTitle("Ergebnis des Löschvorgangs");
            ReportDialogService.SetColHeaderText(0, "Dokumentnummer");
            ReportDialogService.SetColHeaderText(1, "Fehlertext");

            // Each record adds exactly one value to each column, column 0 first.
            foreach (IDataQualityInfo info in infos)
            {
                string uniqueNumberProperty;
                string strValue = String.Empty;
                // The column holding the document number depends on the archive. When the archive
                // has no entry, the number cell stays empty; otherwise it holds whatever the
                // old-values lookup returns for that column.
                if (ContextInfo.UniqueNumberColumnForContext.TryGetValue(archiveName, out uniqueNumberProperty))
                    info.OldValuesDictionary.TryGetValue(uniqueNumberProperty, out strValue);
                ReportDialogService.AddReportItem(0, strValue);
                ReportDialogService.AddReportItem(1, info.Message);
            }

        }

        /// <summary>
        /// Hinweis auf Überschreiten der maximalen Liste von Mängeln ausgeben.
        /// </summary>
        /// <param name="count">Anzahl gefundener Mängel</param>
        private void InitializeReportTooManyEntries(int count)
        {
            // A single-column report with one line, built from the total the query returned; for
            // example, 250 yields a notice naming 250.
            ReportDialogService.Init(String.Empty, 1);
            ReportDialogService.SetTitle("Ergebnis des Löschvorgangs");
            ReportDialogService.SetColHeaderText(0, "Hinweistext");
            ReportDialogService.AddReportItem(0, String.Format("Es wurden mehr als 100 Dokumente nicht endgültig gelöscht (insgesamt {0}). Eine Anzeige ist nicht möglich.", count));
        }
    }
}
