/*
 * Drives the window that lists saved filters affected by a document status change. The constructor
 * takes the old and new status and four strings from named dependencies, and each is null when its
 * key is not registered. OnInitialized creates the action context. OnRunStarted opens a shell
 * workspace, creates the view, fills the work item State with the filter list and these values
 * under fixed keys, and then shows the view. Activation and deactivation publish the same action
 * context, and closing the window or the close action terminates the work item.
 */
using System;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Services;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
	[WorkItem("PeldeRel.Configuration.Workflow.DokumentstatusFilterUpdateWorkItem")]
	public sealed class DokumentstatusFilterUpdateWorkItem : UIWorkItem
	{
		/* <Attributes> */
		private ISmartPart smartPart;
		/// <summary>
		/// Created in OnInitialized, which must run before OnActivated publishes this context, or a
		/// null context would be sent.
		/// </summary>
		private DokumentstatusFilterUpdateActionContext actionContext;

		private readonly IStatus oldStatus;
		private readonly IStatus newStatus;

		/// <summary>
		/// The four strings are passed into State unchanged in OnRunStarted and may be null.
		/// </summary>
		private readonly string isDeleteProcessStatus;
		private readonly string isFailedProcess;
		private readonly string countOfDocuments;
		private readonly string countOfFailedDocuments;

		/* <Events> */

		[EventPublication("topic://IActionManager/ActivateActionContext")]
		public event EventHandler<ActionContextEventArgs> ActivateActionContext;
        
		[EventPublication("topic://IActionManager/DeactivateActionContext")]
		public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

		/* <Constructors> */

		public DokumentstatusFilterUpdateWorkItem(
			[Dependency(Name = "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateOldStatus", 
			            NotPresentBehavior = NotPresentBehavior.ReturnNull)]
			IStatus oldStatus,
			[Dependency(Name = "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateNewStatus", 
			            NotPresentBehavior = NotPresentBehavior.ReturnNull)]
			IStatus newStatus,
			[Dependency(Name = "DependencyResolutionLocatorKey.DokumentstatusIsDeleteProcessStatus", 
			            NotPresentBehavior = NotPresentBehavior.ReturnNull)]
			string isDeleteProcessStatus,
			[Dependency(Name = "DependencyResolutionLocatorKey.DokumentstatusFailedIsFailedProcess", 
			            NotPresentBehavior = NotPresentBehavior.ReturnNull)]
			string isFailedProcess,
			[Dependency(Name = "DependencyResolutionLocatorKey.DokumentstatusFilterFailCountOfFailedDocuments", 
			            NotPresentBehavior = NotPresentBehavior.ReturnNull)]
			string countOfFailedDocuments,
			[Dependency(Name = "DependencyResolutionLocatorKey.DokumentstatusFilterFailCountOfDocumentsKey", 
			            NotPresentBehavior = NotPresentBehavior.ReturnNull)]
			string countOfDocuments)
		{
			/* <Constructor> */
			this.newStatus = newStatus;
			this.oldStatus = oldStatus;
			this.isDeleteProcessStatus = isDeleteProcessStatus;
			this.isFailedProcess = isFailedProcess;
			this.countOfDocuments = countOfDocuments;
			this.countOfFailedDocuments = countOfFailedDocuments;
		}

		/* <Init/Term> */

		protected override void OnInitialized()
		{
			using (DmsRecorder.RecordScope(Reasons.Trace, KonfigToolWorkflowModule.DokumentstatusFilterUpdateWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
			{
				base.OnInitialized();
				// Adding the context through Items lets it receive this work item as its service
				// dependency.
				this.actionContext = this.Items.AddNew<DokumentstatusFilterUpdateActionContext>();
			}
		}

		protected override void OnRunStarted()
		{
			using (DmsRecorder.RecordScope(Reasons.Trace, KonfigToolWorkflowModule.DokumentstatusFilterUpdateWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
			{
				base.OnRunStarted();
				// Each run gets a workspace under a fresh GUID name, so repeated runs never
				// collide. The as-cast yields null if the workspace is not an IShellWorkspace, and
				// then no closing hook is attached and the view is never shown.
				IShellWorkspace shellWorkspace = base.Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
				if (shellWorkspace != null)
				{
					((Form)shellWorkspace.MainWindow.PlatformObject).Name = "DokumentstatusFilterUpdateView";
					// Closing the window routes to ShellWorkspaceSmartPartClosing, which
					// terminates this work item.
					shellWorkspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(ShellWorkspaceSmartPartClosing);
				}
				smartPart = base.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdateView", this);
				
				// The filter query uses the old status name and is not guarded against a null old
				// status, so a run needs that dependency registered.
				base.State["PeldeRel.Configuration.DokumentstatusFilterUpdateData"] = base.Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Document.DokuStatus", oldStatus.StatusBez);
                // State holds the result of Clone, not the injected object itself.
                base.State["PeldeRel.Configuration.DokumentstatusFilterUpdateOldStatus"] = this.oldStatus.Clone();
                // The new status is optional, and when it is null this key is left unset.
                if(newStatus != null)
                    base.State["PeldeRel.Configuration.DokumentstatusFilterUpdateNewStatus"] = this.newStatus.Clone();

                base.State["PeldeRel.Configuration.DokumentstatusFilterIsDeleteProcess"] = this.isDeleteProcessStatus;
				base.State["PeldeRel.Configuration.DokumentstatusFailedIsFailedProcess"] = this.isFailedProcess;
				base.State["PeldeRel.Configuration.DokumentstatusFilterFailCountOfDocuments"] = this.countOfDocuments;
				base.State["PeldeRel.Configuration.DokumentstatusFilterFailCountOfFailedDocuments"] = this.countOfFailedDocuments;

				// The view is shown only after all State entries are written, so it can read them
				// when it appears.
				if (shellWorkspace != null && this.smartPart != null)
				{
					shellWorkspace.Show(this.smartPart);
				}
			}
		}

		protected override void OnActivated()
		{
			using (DmsRecorder.RecordScope(Reasons.Trace, KonfigToolWorkflowModule.DokumentstatusFilterUpdateWorkItem, "OnActivated", "PeldeRel.Configuration", this))
			{
				base.OnActivated();
				EventHandler<ActionContextEventArgs> eventHandler = this.ActivateActionContext;
				if (eventHandler != null)
				{
					// This runs on every activation, so the context's actions are re-enabled each
					// time the window regains focus.
					eventHandler(this, new ActionContextEventArgs(this.actionContext, true, true));
				}
			}
		}

		protected override void OnDeactivated()
		{
			using (DmsRecorder.RecordScope(Reasons.Trace, KonfigToolWorkflowModule.DokumentstatusFilterUpdateWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
			{
				base.OnDeactivated();
				EventHandler<ActionContextEventArgs> eventHandler = this.DeactivateActionContext;
				if (eventHandler != null)
				{
					eventHandler(this, new ActionContextEventArgs(this.actionContext, true, true));
				}
			}
		}
        
		void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
		{
			using (DmsRecorder.RecordScope(Reasons.Trace, KonfigToolWorkflowModule.DokumentstatusFilterUpdateWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
			{
				// Closing events for other smart parts are ignored, and an already terminated work
				// item is not terminated again.
				if (e.SmartPart != this.smartPart.PlatformObject || base.Status == WorkItemStatus.Terminated)
				{
					return;
				}
				base.Terminate();
			}
		}

		public void Close()
		{
			// Unlike the closing handler, this does not check whether the work item is already
			// terminated.
			base.Terminate();
		}

		public void Print()
		{
		}

	}
}
