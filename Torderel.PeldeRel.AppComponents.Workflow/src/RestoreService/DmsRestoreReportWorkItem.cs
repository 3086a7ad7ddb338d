/*
 * Shows the result report of a restore run from a prepared ReportContextContainer.
 * ShowReportDialogForCurrentWorkflow validates its input and shows a wait dialog while it reads
 * the row count. It then fills the report service with the container's columns and rows, or with a
 * single notice row when there are more than MaxEntries, and shows the report. Both services are
 * resolved lazily and cached, and the wait dialog and report are closed in finally on every path.
 */
using System;
using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using System.Linq;
using Torderel.Framework.PresentationModel.SmartParts;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.Services.TargetFolder;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions;

namespace Torderel.PeldeRel.AppComponents.Workflow.RestoreService
{
	[WorkItem("Torderel.PeldeRel.AppComponents.DocumentActions.RestoreReportDialogWorkitem")]
	public class DmsRestoreReportWorkItem : DmsBaseMicropartWorkItem, IDmsRestoreReportWorkItem, IDmsMicropartWorkItem
	{
		private IWaitDialogManager _waitDialogManager;
		private IDmsReportDialogService _reportDialogService;

		public void ShowReportDialogForCurrentWorkflow(int userId, DateTime startDateTime, string archiveName, ref ReportContextContainer reportContextContainer)
		{
			if (string.IsNullOrEmpty(archiveName))
			{
				throw new ArgumentNullException(nameof(archiveName), "NO archive name given!");
			}
			if (reportContextContainer == null)
			{
				throw new ArgumentNullException(nameof(reportContextContainer), "NO ReportContextContainer given!");
			}

			// The wait dialog is closed right after the count is read and again in finally, so it
			// also closes if reading the count throws.
			IWaitDialogInOwnThread waitdialog = this.WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, false, false, null, "Hole Daten für Report");
			try
			{
				var count = reportContextContainer.ColumnTextsPerRow.Count;
				waitdialog.Close();

				// With no rows nothing is shown, though finally still calls CloseReport.
				if (count == 0)
				{
					return;
				}

				if (count <= reportContextContainer.MaxEntries)
				{
					this.InitializeReportByContextInformation(reportContextContainer);
				}
				else
				{
					this.InitializeReportTooManyEntries(count);
				}

				ReportDialogService.ShowReport(true);
			}
			catch (Exception exception)
			{
				// Every failure, including errors while filling the report, is wrapped with the
				// original exception as the inner exception.
				throw new DmsAppComponentsWorkflowException("Fehler beim Anzeigen des Report-Dialogs", exception);
			}
			finally
			{
				waitdialog?.Close();
				ReportDialogService?.CloseReport();
			}
		}

		/// <summary>
		/// Cached after the first non-null lookup; a null result is looked up again on the next
		/// access. The same holds for ReportDialogService below.
		/// </summary>
		private IWaitDialogManager WaitDialogManager => _waitDialogManager ?? (_waitDialogManager = Services.Get<IWaitDialogManager>(true));

		private IDmsReportDialogService ReportDialogService => _reportDialogService ?? (_reportDialogService = Shared.Interfaces.DmsServiceProvider.GetService<IDmsReportDialogService>());

		private void InitializeReportByContextInformation(ReportContextContainer reportContextContainer)
		{
			ReportDialogService.Init(string.Empty, reportContextContainer.ColumnCount);
			ReportDialogService.SetTitle(reportContextContainer.Title);

			// Both the header count and the row width come from ColumnCount, so HeaderText or a
			// row with fewer entries makes ElementAt throw.
			for (short i = 0; i < reportContextContainer.ColumnCount; i++)
			{
				ReportDialogService.SetColHeaderText(i, reportContextContainer.HeaderText.ElementAt(i));
			}

			// Cells are added row by row and column by column: 3 columns and 2 rows give 6
			// AddReportItem calls with column indices 0,1,2,0,1,2.
			foreach (ICollection<string> columnTexts in reportContextContainer.ColumnTextsPerRow)
			{
				for (short i = 0; i < reportContextContainer.ColumnCount; i++)
				{
					ReportDialogService.AddReportItem(i, columnTexts.ElementAt(i));
				}
			}
		}

		/// <summary>
		/// Replaces the table with one column holding a single notice that includes the total
		/// count, for example 250.
		/// </summary>
		private void InitializeReportTooManyEntries(int count)
		{
			ReportDialogService.Init(string.Empty, 1);
			ReportDialogService.SetTitle("Ergebnis der Wiederherstellung");
			ReportDialogService.SetColHeaderText(0, "Hinweistext");
			ReportDialogService.AddReportItem(0, $"Der Report enthält mehr Einträge als angezeigt werden können (insgesamt {count}). Eine Anzeige ist nicht möglich.");
		}
	}
}
