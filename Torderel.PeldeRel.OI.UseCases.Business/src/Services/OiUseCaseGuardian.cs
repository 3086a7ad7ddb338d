/*
 * Grants the single office-integration slot shared by all processes of the system. GuardOiUseCase
 * takes the instance lock and then the named process mutex, and reads the shared process record.
 * If the record is empty, it writes the requested application and workflow into it; otherwise it
 * refuses and may warn the user. UnguardOiUseCase takes the same two locks in the same order and
 * clears the record for a granted guard, and Dispose ends the shared process management.
 * Non-system exceptions are recorded: guarding turns them into a technical failure guard, while
 * releasing rethrows them as OiUseCaseException.
 */
using System;
using System.Diagnostics;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using LibPresentation = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
	/// <summary>
	/// Registered as the IOiUseCaseGuardian service, which is what OiUseCaseGuard resolves through
	/// DmsServiceProvider when it releases itself.
	/// </summary>
	[DmsService(typeof(IOiUseCaseGuardian))]
	public sealed class OiUseCaseGuardian : OiUseCaseBaseService, IOiUseCaseGuardian, IDisposable
	{
		#region Locking

		/// <summary>
		/// Serializes threads that use this instance; the named mutex serializes processes. Every
		/// method takes this lock before the mutex, always in that order.
		/// </summary>
		private readonly object InstanceLock = new object();

		#endregion

		#region Ctor

		public OiUseCaseGuardian()
		{
		}

		#endregion

		#region IOiUseCaseGuardian

		/// <summary>
		/// A granted slot stays taken until the returned guard is disposed or is passed to
		/// UnguardOiUseCase. Refusal and technical failure are reported in the guard, not thrown.
		/// </summary>
		public IOiUseCaseGuard GuardOiUseCase(OiApplication application, OiUseCase useCase, bool withUiFeedback)
		{
			using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessBoundary, UseCaseBusinessModule.GuardOiUseCase, string.Format("{0} | {1} | {2}", application, useCase, withUiFeedback), null, this))
			{
				lock (InstanceLock)
				{
					IOiUseCaseGuard retVal;
					try
					{
						// The cross-process lock makes reading and writing the shared record one
						// step, so two processes cannot both see an empty record and both claim
						// the slot.
						using (new ProcessSyncLock(OiProcessMutexName))
						{
							// check for OI is free to use
							OiProcessInformation oiProcess = OiSharedProcessInformation.GetCurrentOiProcess();
							scope.RecordInformation(string.Format("CURRENT: {0} | {1}", oiProcess.Application, oiProcess.UseCase));

							bool allowedToRun;
							OiApplication runningApplicationAfterCall;
							OiUseCase runningUseCaseAfterCall;
							if (object.Equals(oiProcess, OiProcessInformation.Empty))
							{ // set process usage marker BEFORE using it!
								OiSharedProcessInformation.WriteCurrentOiProcess(application, useCase);
								scope.RecordInformation(string.Format("MADE ACTIVE {0} | {1}", application, useCase));
								allowedToRun = true;
								runningApplicationAfterCall = application;
								runningUseCaseAfterCall = useCase;
							}
							else
							{
								// A repeat request for the same pair from the process that already
								// holds the slot is refused without a warning. Any other holder
								// triggers the warning, including the same pair held by another
								// process.
								if (!this.IsRequestedOiUseCaseTheSameAsCurrent(application, useCase, oiProcess))
								{
									this.ProvideEndUserFeedback(application, useCase, oiProcess, withUiFeedback);
								}
								allowedToRun = false;
								// A refused guard reports the current holder as its running pair,
								// which is what the user warning and the guard's caller see.
								runningApplicationAfterCall = oiProcess.Application;
								runningUseCaseAfterCall = oiProcess.UseCase;
								scope.RecordInformation("NOT allowed to run!");
							}
							retVal = new OiUseCaseGuard(allowedToRun, application, useCase, runningApplicationAfterCall, runningUseCaseAfterCall, false);
						} // OI-use-case-lock-fetching-scope
					}
					catch (Exception ex)
					{
						// System exceptions propagate unchanged. Anything else, including a
						// failure while warning the user, yields a technical failure guard instead
						// of an exception.
						if (DmsExceptionHelper.IsSystemException(ex))
						{
							throw;
						}
						DmsRecorder.RecordError(Reasons.BusinessBoundary, UseCaseBusinessModule.GuardOiUseCase, null, ex);
						retVal = OiUseCaseGuard.GetTechnicalFailureGuard(application, useCase);
					}
					return retVal;
				} // locked access to services (guard/guardian couple)
			} // processing scope
		}

		/// <summary>
		/// Throws on null. Otherwise it only clears the shared record when the guard says it was
		/// granted.
		/// </summary>
		public void UnguardOiUseCase(IOiUseCaseGuard currentUseCase)
		{
			if (currentUseCase == null)
			{
				throw new ArgumentNullException("currentUseCase", "argument is MANDATORY!");
			}

			using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessBoundary, UseCaseBusinessModule.UnguardOiUseCase, string.Format("{0} | {1}", currentUseCase.CurrentRunningApplication, currentUseCase.CurrentRunningUseCase), null, this))
			{
				lock (InstanceLock)
				{
					try
					{
						using (new ProcessSyncLock(OiProcessMutexName))
						{
							// A granted guard never carries TechnicalFailure, so this reset runs
							// exactly for guards that actually claimed the slot.
							bool reset = currentUseCase.UseCaseAllowedToRun && !currentUseCase.TechnicalFailure;
							if (reset)
							{
								OiSharedProcessInformation.ResetCurrentOiProcess();
								scope.RecordInformation("RESET done.");
							}
							else
							{
								scope.RecordInformation(string.Format("requirements for reset NOT given! ({0})", currentUseCase.UseCaseAllowedToRun));
							}
						} // process synchronization scope
						return;
					}
					catch (Exception ex)
					{
						if (DmsExceptionHelper.IsSystemException(ex))
						{
							throw;
						}
						DmsRecorder.RecordError(Reasons.BusinessBoundary, UseCaseBusinessModule.UnguardOiUseCase, null, ex);
						// Unlike guarding, a failure here reaches the caller as an exception
						// carrying the open-support recommendation, instead of being folded into a
						// result.
						throw new OiUseCaseException(String.Concat("PELDEREL Ablauf '", currentUseCase.CurrentRunningUseCase.GetUseCaseName(), "' konnte nicht erfolgreich beendet werden."), ex, ActionRecommendations.OpenSupport);
					}
				} // locked access to services (in-process single-use-case limit cardinality)
			} // processing scope
		}
		#endregion

		#region IDisposable

		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Ends the shared process management under both locks. Non-system errors are only
		/// recorded, so they never escape Dispose.
		/// </summary>
		private void Dispose(bool disposing)
		{
			using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessBoundary, UseCaseBusinessModule.GuardianDispose, disposing.ToString(), null, this))
			{
				if (disposing)
				{
					lock (InstanceLock)
					{
						try
						{
							using (new ProcessSyncLock(OiProcessMutexName))
							{
								OiSharedProcessInformation.TerminateOiProcessManagement();
							}
							return; // success
						}
						catch (Exception ex)
						{
							if (DmsExceptionHelper.IsSystemException(ex))
							{
								throw;
							}
							DmsRecorder.RecordError(Reasons.BusinessBoundary, UseCaseBusinessModule.GuardianDispose, null, ex);
						}
					} // locking
				}
			} // processing scope
		}
		#endregion

		#region OI-use-case-guarding

		private const string OiProcessMutexName = "DMSclassicOiMutex";

		/// <summary>
		/// Shows a warning naming both the requested workflow and the active workflow, but only
		/// when withUiFeedback is set. Any non-system error while building or showing the message
		/// becomes an OiUseCaseException, which GuardOiUseCase's handler then receives.
		/// </summary>
		private void ProvideEndUserFeedback(OiApplication application, OiUseCase useCase, OiProcessInformation currentOiProcess, bool withUiFeedback)
		{
			try
			{
				if (withUiFeedback)
				{
					string gewuenschtesProgramm = application.GetApplicationName();
					string gewuenschtesAblauf = useCase.GetUseCaseName();
					string laufendesProgramm = currentOiProcess.Application.GetApplicationName();
					string laufendesAblauf = currentOiProcess.UseCase.GetUseCaseName();
					string messageId = LibPresentation.OiUiGlobals.Messages.MakeMessageNumber(LibPresentation.OiUiGlobals.Messages.DmsActionNotYetFinished);
					string messageText = String.Concat(
						messageId,
						"\n\n",
						"Die angeforderte Aktion '", gewuenschtesAblauf, "' in der Anwendung '", gewuenschtesProgramm, "' kann zum gegenwärtigen Zeitpunkt nicht durchgeführt werden, da in Verbindung mit der PELDEREL Office-Integration noch eine andere Aktion aktiv ist.",
						"\n\n",
						"Bitte beenden Sie zunächst die bereits aktive Aktion '", laufendesAblauf, "' in der Anwendung '", laufendesProgramm, "' (z.B. durch Bestätigung oder Abbruch der Indexmaske, Profilauswahl oder Revisionsinformation)."
						);
					MessageService.ShowWarningMessage(messageText);
				}
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
				DmsRecorder.RecordError(Reasons.BusinessBoundary, UseCaseBusinessModule.ProvideEndUserFeedback, null, ex);
				throw new OiUseCaseException("Fehler bei der Aufbereitung einer Meldung", ex);
			}
		}

		private bool IsRequestedOiUseCaseTheSameAsCurrent(OiApplication application, OiUseCase useCase, OiProcessInformation currentOiProcess)
		{
			bool retVal = false;
			using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessBoundary, UseCaseBusinessModule.IsRequestedOiUseCaseTheSameAsCurrent, string.Format("{0} | {1}", application, useCase), null, this))
			{
				try
				{
					// True only when the process id, application and use case all match. For
					// example, with a record of (pid 1200, A, B), a call from pid 1200 with A and
					// B gives true, while a call from pid 1300 with A and B gives false.
					if (Process.GetCurrentProcess().Id == currentOiProcess.ProcessId && application == currentOiProcess.Application && useCase == currentOiProcess.UseCase)
					{
						retVal = true;
					}
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}
					DmsRecorder.RecordError(Reasons.BusinessBoundary, UseCaseBusinessModule.IsRequestedOiUseCaseTheSameAsCurrent, null, ex);
					retVal = false; // business rule: no concurrency if no certainty and assume cross-process (app-domain share) concurrency.
				}
				scope.SetScopeReturnValue(retVal.ToString());
			} // processing scope
			return retVal;
		}
		#endregion
	}
}
