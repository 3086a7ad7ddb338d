/*
 * Wraps a note dialog work item for callers. Init tears down any earlier dialog, starts a new one
 * and loads note text, time stamp and mode into it. The setters then pass title, subject, number
 * and note text on, and ShowNotiz shows the dialog and keeps the choice in DialogResult. The only
 * shared state is the cached work item, which the NoteDialogWorkItem getter starts on first access
 * and ResetCurrentService terminates.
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
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
	[Service(typeof(IDmsNoteDialogService))]
	public sealed class DmsNoteDialogService : DmsBaseMicropartService, IDmsNoteDialogService
	{
		#region properties
		/// <summary>
		/// Cached work item; null until the first access of NoteDialogWorkItem, and null again
		/// after ResetCurrentService.
		/// </summary>
		private IDmsNoteDialogWorkItem _noteDialogWorkItem;

		/// <summary>
		/// Reads the text straight from the work item, so reading before Init starts a fresh work
		/// item through the getter.
		/// </summary>
		public string NoteText
		{
			get
			{
				GuardNoteDialogWorkItem();
				return NoteDialogWorkItem.GetNoteText();
			}
		}

		/// <summary>
		/// Reset to DoNothing by Init and set by a successful ShowNotiz; it keeps the last shown
		/// result until the next Init.
		/// </summary>
		public NoteDialogResult DialogResult { get; private set; }

		/// <summary>
		/// legt die interne Datenstruktur des Bemerkung-Formulars an.
		/// </summary>
		/// <param name="bemerkung">Bemerkung text</param>
		/// <param name="dateTimeStamp">Text, der Datum und Zeit enthält</param>
		/// <param name="mode">Der Modus des Bemerkung-Dialogs</param>
		/// <returns>Es wird stets True zurückgegeben.
		/// Bei einem Fehler wird eine Exception geworfen.</returns>
		public bool Init(string bemerkung, string dateTimeStamp, NoteDialogMode mode)
		{
			try
			{
				// ResetCurrentService before start again!
				ResetCurrentService();
				// Guard init-mode!
				GuardNoteDialogWorkItem(initialize: true);

				// ResetCurrentService has just cleared the cache, so this getter access starts a
				// new, not-modal work item before Init is passed to it.
				NoteDialogWorkItem.Init(bemerkung, dateTimeStamp, mode);
			}
			catch (Exception exc)
			{
				// Exceptions for which IsSystemException holds are rethrown untouched and never
				// recorded; every public method here repeats this three-step rule.
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.NoteDialog.NoteDialogModule.ServiceInit, TraceCategory.Microparts, exc);

				if (exc.IsOfType<DmsAppComponentsBusinessException>())
				{
					throw;
				}

				// Any other exception is wrapped, so callers see only
				// DmsAppComponentsBusinessException or a system exception, with the original kept
				// as inner exception.
				throw new DmsAppComponentsBusinessException("Error in Init -> see inner-exception", exc);
			}

			return true;
		}
		#endregion

		#region methods

		/// <summary>
		/// Diese Methode dient dazu, den Titel des Bemerkung-Dialogs an die Aufrufperspektive des Dokuments anzupassen.
		/// </summary>
		/// <param name="title">der neue Titel des Bemerkung-Dialogs</param>
		public void SetTitle(string title)
		{
			try
			{
				// The guard reads the NoteDialogWorkItem getter, which starts a work item whenever
				// none is cached, so without a prior Init the setter acts on a freshly started
				// dialog.
				GuardNoteDialogWorkItem();
				NoteDialogWorkItem.SetTitle(title);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.NoteDialog.NoteDialogModule.ServiceSetTitle, TraceCategory.Microparts, exc);

				if (exc.IsOfType<DmsAppComponentsBusinessException>())
				{
					throw;
				}

				throw new DmsAppComponentsBusinessException("Error in SetTitle -> see inner-exception", exc);
			}
		}

		/// <summary>
		/// Dient zum Festlegen eines Betrefftextes.
		/// </summary>
		/// <param name="subject">Der Betrefftext</param>
		public void SetBetreff(string subject)
		{
			try
			{
				GuardNoteDialogWorkItem();
				NoteDialogWorkItem.SetSubject(subject);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.NoteDialog.NoteDialogModule.ServiceSetBetreff, TraceCategory.Microparts, exc);

				if (exc.IsOfType<DmsAppComponentsBusinessException>())
				{
					throw;
				}

				throw new DmsAppComponentsBusinessException("Error in SetBetreff -> see inner-exception", exc);
			}
		}

		/// <summary>
		/// Dient zum Festlegen der Dokumentenidentifikation
		/// </summary>
		/// <param name="documentNumber">Die Dokumentenidentifikation</param>
		public void SetDokNr(string documentNumber)
		{
			try
			{
				GuardNoteDialogWorkItem();
				NoteDialogWorkItem.SetNumber(documentNumber);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.NoteDialog.NoteDialogModule.ServiceSetDokNr, TraceCategory.Microparts, exc);

				if (exc.IsOfType<DmsAppComponentsBusinessException>())
				{
					throw;
				}

				throw new DmsAppComponentsBusinessException("Error in SetDokNr -> see inner-exception", exc);
			}
		}

		/// <summary>
		/// Dient zum Schreiben des neuen NotizText-Wertes.
		/// </summary>
		/// <param name="noteText">Der NotizText</param>
		public void SetNotizText(string noteText)
		{
			try
			{
				GuardNoteDialogWorkItem();
				NoteDialogWorkItem.SetNoteText(noteText);
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.NoteDialog.NoteDialogModule.ServiceSetNotizText, TraceCategory.Microparts, exc);

				if (exc.IsOfType<DmsAppComponentsBusinessException>())
				{
					throw;
				}

				throw new DmsAppComponentsBusinessException("Error in SetNotizText -> see inner-exception", exc);
			}
		}

		/// <summary>
		/// Dient zur Anzeige des Notiz-Dialog.
		/// </summary>
		public NoteDialogResult ShowNotiz(bool show)
		{
			try
			{
				using (var recorder = DmsRecorder.RecordScope(Reasons.METHODCALL, OpCodes.NoteDialog.NoteDialogModule.ServiceShowNotiz, category: TraceCategory.Microparts, methodOwner: this))
				{
					GuardNoteDialogWorkItem();
					// The result is stored before it is returned, so DialogResult can still be
					// read later; on an exception it keeps its earlier value, but the method then
					// always throws.
					DialogResult = NoteDialogWorkItem.ShowNoteDialog(show);
					recorder.SetScopeReturnValue(DialogResult.ToString());
				}
			}
			catch (Exception exc)
			{
				if (exc.IsSystemException())
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.APPLICATION, OpCodes.NoteDialog.NoteDialogModule.ServiceShowNotiz, TraceCategory.Microparts, exc);

				if (exc.IsOfType<DmsAppComponentsBusinessException>())
				{
					throw;
				}

				throw new DmsAppComponentsBusinessException("Error in ShowNotiz -> see inner-exception", exc);
			}

			return DialogResult;
		}

		public void CloseNotiz()
		{
		}
		#endregion

		#region helper

		private IDmsNoteDialogWorkItem NoteDialogWorkItem
		{
			get
			{
				if (_noteDialogWorkItem == null)
				{
					// Requests the dialog work item for the service's own WorkItem and runs it at
					// once, so every later access shares this instance until ResetCurrentService.
					_noteDialogWorkItem = WorkItemManager.GetWorkItem<IDmsNoteDialogWorkItem>(WorkItem);
					// start not-modal
					_noteDialogWorkItem.AsWorkItem().Run();
				}
				return _noteDialogWorkItem;
			}
		}

		/// <summary>
		/// Without initialize, reading NoteDialogWorkItem both checks for the work item and creates
		/// it when needed, so the exception fires only if the getter still ends up with null; with
		/// initialize the check is skipped.
		/// </summary>
		private void GuardNoteDialogWorkItem(bool initialize = false)
		{
			if (initialize == false && NoteDialogWorkItem == null)
			{
				throw new DmsAppComponentsBusinessException("note-dialog-workitem is <null>!");
			}
		}

		/// <summary>
		/// Drops the cached work item so the next getter access starts a new one; DialogResult
		/// falls back to DoNothing so a choice from an earlier dialog is not returned.
		/// </summary>
		private void ResetCurrentService()
		{
			DialogResult = NoteDialogResult.DoNothing;
			if (_noteDialogWorkItem != null)
			{
				_noteDialogWorkItem.AsWorkItem().Terminate();
				_noteDialogWorkItem = null;
			}
		}

		#endregion
	}
}
