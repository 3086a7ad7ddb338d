/*
 * Logs the current user in to the Saperion archive backend when the work item runs on its
 * asynchronous path. Services are looked up lazily and cached. The login outcome is reported back
 * to the access controller as failed or succeeded. A missing controller is reported to the user
 * through the message manager.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	using System;

	using Torderel.PeldeRel.Data.Saperion;
	using Torderel.PeldeRel.DocTrayPlugIn.Business;
	using global::PeldeRel.Dokumentekorb.Public;
	using Torderel.Framework.Diagnostics;
	using Torderel.Framework.Messages;
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.WorkItemModel;

	/// <summary>
	/// LogInAsyncWorkItem LogIn-Workitem.
	/// </summary>
	public sealed class LogInAsyncWorkItem : UIWorkItem
    {
		#region fields

		private ISaperionAccessController saperionAccessController;
		private IMessageManager messageManager;
		private IBenchmarkTraceService benchmarkTraceService;
		#endregion
		#region ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="LogInAsyncWorkItem"/> class.
		/// </summary>
		public LogInAsyncWorkItem()
		{
			// Enables the asynchronous run, whose OnRunStartedAsync override performs the login.
			this.SupportsAsyncRun = true;
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets the saperion access controller.
		/// </summary>
		/// <value>
		/// The saperion access controller.
		/// </value>
		private ISaperionAccessController SaperionAccessController
		{
			get
			{
				using (var methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this))
				{
					// The cache only holds once the lookup returns non-null. A null result is
					// requested again, and traced, on every access, and LogIn reads this property
					// several times.
					var result = this.saperionAccessController ?? (this.saperionAccessController = this.Services.Get<ISaperionAccessController>());

					Tracer.SetMethodReturnValue(methodTrace, result);
					return result;
				}
			}
		}

		/// <summary>
		/// Gets the message manager.
		/// </summary>
		/// <value>
		/// The Message manager.
		/// </value>
		private IMessageManager MessageManager
		{
			get
			{
				using (var methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this))
				{
					var result = this.messageManager ?? (this.messageManager = this.Services.Get<IMessageManager>());

					Tracer.SetMethodReturnValue(methodTrace, result);
					return result;
				}
			}
		}

		private IBenchmarkTraceService BenchmarkTraceService => this.benchmarkTraceService ?? (this.benchmarkTraceService = this.Services.Get<IBenchmarkTraceService>(true));

		#endregion

		#region Methods

		/// <summary>
		/// RunStartedAsync.
		/// </summary>
		protected override void OnRunStartedAsync()
		{
			base.OnRunStartedAsync();

			this.LogIn();
		}

		private void LogIn()
		{
			using (var methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this))
			using (BenchmarkTraceService.TraceScope("PlugIn: Saperion LogIn"))
			{
				// Without a controller the user sees message DKO10003. The method does not return
				// here, but the next condition skips the login for the same null.
				if (this.SaperionAccessController == null)
				{
					this.MessageManager.Show(this, "DKO10003");
					Tracer.SetMethodReturnValue(methodTrace, false);
				}

				// A user who is already logged in gets neither a login attempt nor a success
				// notification.
				if (this.SaperionAccessController != null && !this.SaperionAccessController.IsUserLogged)
				{
					try
					{
						this.SaperionAccessController.UserLogin();
					}
					catch (Exception ex)
					{
						// Exceptions from UserLogin are only logged, and the IsUserLogged check
						// below decides the outcome. A login that throws and one that fails
						// silently both end in SetLogInFailed.
						Tracer.ErrorException(Namespace.TraceCategory, ex);
					}

					if (!this.SaperionAccessController.IsUserLogged)
					{
						this.SaperionAccessController.SetLogInFailed();
						Tracer.SetMethodReturnValue(methodTrace, false);
						return;
					}

					this.SaperionAccessController.SetLogInSucceeded();
					Tracer.Information(Namespace.TraceCategory, "Saperion-Anmeldung erfolgreich");
				}
			}
		}

		#endregion
	}
}
