/*
 * Drives a report window through a work item that only Init creates and that is kept in
 * _reportDialogWorkItem. Columns, header texts, rows, remark and resolve hint are passed on to it,
 * and ShowReport shows the window and then immediately closes and discards the work item. Every
 * other call fails in the guard when no work item is held, so after ShowReport or CloseReport a
 * new Init is required. Errors are recorded and turned into a false return, or swallowed by
 * SetResolveHint, except where IsSystemException holds.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.AppComponents.Interfaces;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.AppComponents.Business;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
	/// <summary>
	///     DmsReportDialogService dient zur Verwaltung des Berichtsfensters.
	/// <seealso cref="Torderel.PeldeRel.Shared.Interfaces.IDmsReportDialogService"/>
	/// </summary>
	[Service(typeof(IDmsReportDialogService))]
	public sealed class DmsReportDialogService:DmsBaseMicropartService, IDmsReportDialogService
	{
		#region Fields

		/// <summary>
		/// Null before Init and after a close; only GuardReportDialogWorkItem with initialize sets
		/// it, and only DisposeReportDialogWorkItem clears it.
		/// </summary>
		private IDmsReportDialogWorkItem _reportDialogWorkItem;

		#endregion Fields

		#region IDmsReportDialogService Members

		/// <summary>
		///     Diese Methode dient zum Initialisieren des Berichtsfensters.
		/// </summary>
		/// <param name="strMakroName">Der Name des Makros.</param>
		/// <param name="intCols">Die Spaltenanzahl im Report</param>
		/// <returns>True, falls das Berichtsfenster erfolgreich initialisiert werden konnte.</returns>
		/// <remarks>Der Wert, der an strMakroName übergeben wird, kann nicht mehr ausgewertet werden.</remarks>

		public bool Init(string strMakroName, short intCols)
		{
			bool blnResult = true;

			try
			{
				// Starts a work item only when none is held; a second Init without a close reuses
				// the running one and initializes it again with the new column count.
				GuardReportDialogWorkItem(initialize: true);
				ReportDialogWorkItem.Initialize(intCols);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.ReportDialog.ReportDialogModule.ServiceInit, TraceCategory.Microparts, exc);

				// Failures, including a missing parent WorkItem reported by
				// StartReportDialogWorkItem, become false unless IsSystemException holds for them.
				blnResult = false;
			}

			return blnResult;
		}

		/// <summary>
		///     Diese Methode dient zum Einfügen einer Berichtsposition in das Berichtsfenster.
		/// </summary>
		/// <param name="intColNr">Die Spaltennummer</param>
		/// <param name="strItemText">Der Text der Spalte</param>
		/// <returns>Der Rückgabewert gibt an, ob die Berichtszeile erfolgreich eingefügt werden konnte.</returns>
		public bool AddReportItem(short intColNr, string strItemText)
		{
			bool blnResult = true;

			try
			{
				// Without a prior Init the guard throws, and the catch below turns that into false
				// unless it counts as a system exception.
				GuardReportDialogWorkItem();
				ReportDialogWorkItem.AddColumnData(intColNr, strItemText);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.ReportDialog.ReportDialogModule.ServiceInit, TraceCategory.Microparts, exc);

				blnResult = false;
			}

			return blnResult;
		}

		/// <summary>
		///     Dient zum Einblenden des Berichtsfensters.
		/// </summary>
		/// <param name="blnShow">falls True, wird das Makro-Berichtsfenster angezeigt</param>
		/// <returns>False, falls das Berichtsfenster nicht eingeblendet werden kann.</returns>
		public bool ShowReport(bool blnShow)
		{
			bool blnResult = true;

			try
			{
				GuardReportDialogWorkItem();
				ReportDialogWorkItem.ShowReport(blnShow);

				// The window is closed and the work item discarded right after showing, so rows
				// must be added again after a new Init; CloseReport's result is ignored, so
				// ShowReport still returns true when only the close fails.
				CloseReport();
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.ReportDialog.ReportDialogModule.ServiceShowReport, TraceCategory.Microparts, exc);

				blnResult = false;
			}

			return blnResult;
		}

		/// <summary>
		///     Dient zum Schließen des Berichtsfensters.
		/// </summary>
		/// <returns>False, falls das Berichtsfenster nicht geschlossen werden konnte.</returns>
		public bool CloseReport()
		{
			bool blnResult = true;

			try
			{
				// Closing with no work item held does nothing and returns true, so a call after
				// ShowReport also returns true.
				if (_reportDialogWorkItem != null)
				{
					ReportDialogWorkItem.CloseReport();

					// If the work item's CloseReport throws, disposal is skipped and the work item
					// stays cached.
					DisposeReportDialogWorkItem();
				}
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.ReportDialog.ReportDialogModule.ServiceCloseReport, TraceCategory.Microparts, exc);

				blnResult = false;
			}

			return blnResult;
		}

		/// <summary>
		///     Dient zum Einfügen des Spaltenkopftextes.
		/// </summary>
		/// <param name="intColNr">Die Spaltennummer, für die der Spaltenkopftext gesetzt werden soll.</param>
		/// <param name="strColHeaderText">Der Text des Spaltenkopfes.</param>
		/// <returns>False, wenn der Text nicht eingefügt werden konnte.</returns>
		  
		public bool SetColHeaderText(short intColNr, string strColHeaderText)
		{
			bool blnResult = true;

			try
			{
				GuardReportDialogWorkItem();
				ReportDialogWorkItem.SetColumnHeaderText(intColNr, strColHeaderText);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.ReportDialog.ReportDialogModule.ServiceSetColHeaderText, TraceCategory.Microparts, exc);

				blnResult = false;
			}

			return blnResult;
		}

		/// <summary>
		///     Dient zum Festlegen des Bemerkungstextes.
		/// </summary>
		/// <param name="strRemark">Der Bemerkungstext.</param>
		/// <returns>false, falls der Text nicht eingefügt werden konnte.</returns>
		/// <remarks>Die Methode dient zum Festlegen eines Bemerkungstextes unterhalb des Makroreports.</remarks>

		public bool SetRemarkText(string strRemark)
		{
			bool blnResult = true;

			try
			{
				GuardReportDialogWorkItem();
				ReportDialogWorkItem.SetRemarkAndState(strRemark);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.ReportDialog.ReportDialogModule.ServiceSetRemarkText, TraceCategory.Microparts, exc);

				blnResult = false;
			}

			return blnResult;
		}

		/// <summary>
		/// Set Title [DEPRECATED]
		/// </summary>
		/// <returns>Always True</returns>
		public bool SetTitle(string strTitle)
		{
			return true;
		}

		public void SetResolveHint(string resolveHint)
		{
			try
			{
				// Guard!
				GuardReportDialogWorkItem();
				// This method returns nothing, so a failure, such as a call without Init, shows
				// only in the recorded error.
				ReportDialogWorkItem.SetResolveHint(resolveHint);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.ReportDialog.ReportDialogModule.ServiceSetResolveHint, TraceCategory.Microparts, exc);
			}
		}
		#endregion  IDmsReportDialogService Members

		#region Helper

		private IDmsReportDialogWorkItem ReportDialogWorkItem
		{
			get { return _reportDialogWorkItem; }
		}

		/// <summary>
		/// Creates the work item only when initialize is set and none is held; otherwise a missing
		/// work item is an error, and an existing one is left alone.
		/// </summary>
		private void GuardReportDialogWorkItem(bool initialize = false)
		{
			if (_reportDialogWorkItem == null)
			{
				if (initialize)
				{
					_reportDialogWorkItem = StartReportDialogWorkItem();
				}
				else
				{
					throw new DmsBusinessException("report-dialog-workitem is <null>");
				}
			}
		}

		private IDmsReportDialogWorkItem StartReportDialogWorkItem()
		{
			// The report work item is requested for the service's WorkItem, so that parent must be
			// set before Init.
			if (WorkItem == null)
			{
				throw new DmsBusinessException("required workitem is <null>");
			}

			IDmsReportDialogWorkItem reportDlgWorkItem = WorkItemManager.GetWorkItem<IDmsReportDialogWorkItem>(WorkItem);

			// start not-modal
			reportDlgWorkItem.AsWorkItem().Run();

			return reportDlgWorkItem;
		}

		private void DisposeReportDialogWorkItem()
		{
			if (_reportDialogWorkItem != null)
			{
				// Terminate is skipped for a work item that has already terminated; the reference
				// is dropped in either case, so the next Init starts a new one.
				if (_reportDialogWorkItem.AsWorkItem().Status != WorkItemStatus.Terminated)
				{
					_reportDialogWorkItem.AsWorkItem().Terminate();
				}
				_reportDialogWorkItem = null;
			}
		}

		#endregion
	}
}
