/*
 * Drives the global settings screen. Starting a run creates the action context and then activates
 * the work item. Activation publishes that context, shows the settings view once and stores a
 * settings presentation in the work item state. SaveGlobalSettings writes through whichever
 * presentation the latest activation created. The order in OnRunStarted matters, because
 * activation sends the action context with its event.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	using System;

	using Torderel.Framework;
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.ComponentModel;
	using Torderel.Framework.Diagnostics;
	using Torderel.Framework.EventModel;
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.PresentationModel.SmartParts;
	using Torderel.Framework.PresentationModel.Workspaces;
	using Torderel.Framework.ServiceModel;
	using Torderel.Framework.SettingsModel;
	using Torderel.Framework.WorkItemModel;

	/// <summary>
	/// Globale Settings WorkItem.
	/// </summary>
	[WorkItem("Torderel.PeldeRel.DocTrayPlugIn.Workflow.GlobalSettingsWorkItem")]
	public class GlobalSettingsWorkItem : UIWorkItem, IGlobalSettingsWorkItem
	{
		#region Konstruktor

		/// <summary>
		/// Initializes a new instance of the <see cref="GlobalSettingsWorkItem" /> class.
		/// </summary>
		/// <param name="smartPartManager">The smart part manager.</param>
		public GlobalSettingsWorkItem([ServiceDependency] ISmartPartManager smartPartManager)
		{
			using (Tracer.TraceMethod(Namespace.TraceCategory, this, smartPartManager))
			{
				this.smartPartManager = smartPartManager;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Tritt ein, wenn das Work Item ausgeführt wird.
		/// </summary>
		[EventPublication("topic://IActionManager/ActivateActionContext")]
		public event EventHandler<ActionContextEventArgs> ActivateActionContext;

		#endregion

		#region Fields

		private readonly ISmartPartManager smartPartManager;

		/// <summary>
		/// Set on the first activation only; later activations reuse the same smart part.
		/// </summary>
		private ISmartPart runningSmartPart;

		/// <summary>
		/// Created in OnRunStarted and sent with every ActivateActionContext event.
		/// </summary>
		private GlobalSettingsActionContext actionContext;

		private bool runStarted;

		private IWorkspace workspace;
		/// <summary>
		/// Replaced on each activation. It stays null until the first activation, and while it is
		/// null SaveGlobalSettings does nothing.
		/// </summary>
		private IGlobalSettingsPresentation globalSettingsPresentation;

		#endregion

		#region Events

		/// <summary>
		/// Wird ausgelöst, sobald das Care-Element aktiviert wird.
		/// </summary>
		protected override void OnActivated()
		{
			using (Tracer.TraceMethod(Namespace.TraceCategory, this))
			{
				base.OnActivated();

				// The handler is copied to a local, so an unsubscribe between the null check and
				// the call cannot cause a NullReferenceException.
				var handler = this.ActivateActionContext;
				if (handler != null)
				{
					handler(this, new ActionContextEventArgs(this.actionContext, true, true));
				}

				if (this.runningSmartPart == null)
				{
					// Erstellt und zeigt das SmartPart
					this.runningSmartPart = this.smartPartManager.AddNewSmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.GlobalSettingsView",
						"Torderel.PeldeRel.DocTrayPlugIn.Presentation.GlobalSettingsView", this);
				}

				// A new presentation is built on every activation, so it reads the settings anew
				// on first access and replaces the previous entry under this state key.
				this.globalSettingsPresentation = new GlobalSettingsPresentation(this.Services.Get<ISettingsManager>());
				this.State["Torderel.PeldeRel.Workflow.GlobalSettingsState"] = this.globalSettingsPresentation;
			}
		}

		/// <summary>
		/// Wird ausgelöst, sobald das Care-Element augeführt wird.
		/// </summary>
		protected override void OnRunStarted()
		{
			using (Tracer.TraceMethod(Namespace.TraceCategory, this))
			{
				base.OnRunStarted();

				// Created before Activate, because activation publishes this context; without it
				// the event would carry null.
				this.actionContext = this.Items.AddNew<GlobalSettingsActionContext>();

				this.Activate();
				this.runStarted = true;
			}
		}

		#endregion

		#region Properties

		private IWorkspace Workspace
		{
			get
			{
				if (this.workspace == null)
				{
					var windowManager = this.Services.Get<IWorkspaceManager>();
					this.workspace = null;
				}

				return this.workspace;
			}
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Setzt den Workspace.
		/// </summary>
		/// <param name="workspaceKey">Der Workspacekey des Workspaces.</param>
		public void SetWorkspace(string workspaceKey)
		{
			using (Tracer.TraceMethod(Namespace.TraceCategory, this, workspaceKey))
			{
				// Looks the workspace up by key in the work item's Workspaces collection and keeps
				// it in the workspace field.
				this.workspace = this.Workspaces[workspaceKey];
			}
		}

		/// <summary>
		/// Saves the content.
		/// </summary>
		public void SaveContent()
		{
		}

		/// <summary>
		/// Refreshes the content.
		/// </summary>
		public void RefreshContent()
		{
		}

		/// <summary>
		/// Occurs when [became dirty].
		/// </summary>
		public event EventHandler BecameDirty;

		/// <summary>
		/// Occurs when [Saved].
		/// </summary>
		public event EventHandler Saved;

		/// <summary>
		/// Save the global settings
		/// </summary>
		public void SaveGlobalSettings()
		{
			using (Tracer.TraceMethod(Namespace.TraceCategory, this))
			{
				// Before the first activation no presentation exists, and nothing is saved.
				if (this.globalSettingsPresentation != null)
				{
					this.globalSettingsPresentation.Save();
				}
			}
		}

		#endregion
	}
}
