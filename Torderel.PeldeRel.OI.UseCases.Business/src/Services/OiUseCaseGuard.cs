/*
 * Carries the result of one request to run an office-integration workflow: whether it may run,
 * which application and workflow were requested, which are active, and whether a technical error
 * occurred. The guardian creates it with all six values. Disposing a guard that was allowed to run
 * hands it back to the guardian, which frees the shared slot. Every property is then reset to
 * Undefined or false, so a second Dispose on that same instance releases nothing.
 */
using System;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
	/// <summary>
	/// Der OI-Use-Case-Guard befindet sich in genau einem der drei folgenden Zustände:
	/// a) Der Use-Case läuft (UseCaseAllowedToRun == true)
	/// ... dann ist RequestedApplication, Requested-, Current-Running-... immer zu fuellen und TechnicalFailure == false! ​
	/// b) Der Use-Case läuft nicht (UseCaseAllowedToRun == false)
	/// ... liegt eine informativer Ausgang vor, dann ist TechnicalFailure == false (hier ist jedes Property zu fuellen!)
	/// ... liegt ein technischer Ausgang vor, dann ist TechnicalFailure == true (die Properties der aktuell laufenden Aktion können NIEMALS gefüllt sein - ausschließlich alle Properties der angeforderten, nicht durchgeführten Aktion!)
	/// ... liegt der Fehler im DMSclassic UI, dann ist TechnicalFailure == false und CurrentRunning.. immer zu fuellen! (da UI vom Laufzeitkomfort des DMS abhaengt)
	/// </summary>
	internal struct OiUseCaseGuard : IOiUseCaseGuard, IDisposable
	{
		/// <summary>
		/// Resolved lazily through UseCaseGuardian. It stays null until a granted guard is released
		/// and is cleared again by Dispose.
		/// </summary>
		private IOiUseCaseGuardian _oiUseCaseGuardian;

		#region CTOR
		/// <summary>
		/// Sets every property as given. The guardian reference always starts null, so a new guard
		/// holds no service until it is released.
		/// </summary>
		internal OiUseCaseGuard(bool useCaseAllowed, OiApplication requestedApp, OiUseCase requestedUseCase, OiApplication activeApp, OiUseCase activeUseCase, bool technicalFailure)
		{
			this.UseCaseAllowedToRun = useCaseAllowed;
			this.RequestedApplication = requestedApp;
			this.RequestedUseCase = requestedUseCase;
			this.CurrentRunningApplication = activeApp;
			this.CurrentRunningUseCase = activeUseCase;
			this.TechnicalFailure = technicalFailure;
			this._oiUseCaseGuardian = null;
		}
		#endregion

		#region IOiUseCaseGuard
		public bool UseCaseAllowedToRun
		{
			get;
			private set;
		}

		public OiApplication RequestedApplication
		{
			get;
			private set;
		}

		public OiUseCase RequestedUseCase
		{
			get;
			private set;
		}

		public OiApplication CurrentRunningApplication
		{
			get;
			private set;
		}

		public OiUseCase CurrentRunningUseCase
		{
			get;
			private set;
		}

		public bool TechnicalFailure
		{
			get;
			private set;
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Asks the service provider only on first use. EnsureInitialized leaves an already set
		/// field untouched.
		/// </summary>
		private IOiUseCaseGuardian UseCaseGuardian
		{
			get
			{
				if (this._oiUseCaseGuardian == null)
				{
					LazyInitializer.EnsureInitialized<IOiUseCaseGuardian>(ref _oiUseCaseGuardian, () =>
					{
						return DmsServiceProvider.GetService<IOiUseCaseGuardian>();
					});
				}
				return this._oiUseCaseGuardian;
			}
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// DANGER: Do NOT improvise this code! => This is a STRUCT (dummy) however implementing a DISPOSE PATTERN
				if (this.UseCaseAllowedToRun)
				{
					this.UseCaseGuardian.UnguardOiUseCase(this);
				}
				// DANGER: Do NOT improvise this code! => This is a STRUCT (dummy) however implementing a DISPOSE PATTERN
				this._oiUseCaseGuardian = null;
				// Clearing this flag makes a repeated Dispose on this instance skip the release.
				this.UseCaseAllowedToRun = false;
				this.RequestedApplication = OiApplication.Undefined;
				this.RequestedUseCase = OiUseCase.Undefined;
				this.CurrentRunningApplication = OiApplication.Undefined;
				this.CurrentRunningUseCase = OiUseCase.Undefined;
				this.TechnicalFailure = false;
			}
		}
		#endregion

		#region HELPERS
		/// <summary>
		/// Used when guarding threw. The result is not allowed to run, keeps the requested pair,
		/// has an Undefined running pair and sets TechnicalFailure, so UnguardOiUseCase resets
		/// nothing for it.
		/// </summary>
		internal static IOiUseCaseGuard GetTechnicalFailureGuard(OiApplication application, OiUseCase useCase)
		{
			return new OiUseCaseGuard(false, application, useCase, OiApplication.Undefined, OiUseCase.Undefined, true);
		}
		#endregion
	}
}
