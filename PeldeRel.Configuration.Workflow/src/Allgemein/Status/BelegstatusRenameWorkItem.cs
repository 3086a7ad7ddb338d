/*
 * Lets the user rename a receipt status in a dialog, then moves every document off the old status.
 * OnRunStarted opens the view in a new shell workspace and stores a clone of the selected status
 * in State, so the view edits the clone and selectedStatus keeps the old name for queries.
 * SaveEntry reads that clone, collects the documents that still carry the old status, and starts a
 * BackgroundWorker whose DoWork runs ChangeStatusInDocuments while a waiting-progress dialog is
 * shown. A cancel request goes through WaitingProgressCanceled, which either resumes the loop or
 * cancels the worker. The completion handler queries the documents again, deletes or deactivates
 * the old status, and runs follow-up work items that get their inputs from dependencies registered
 * only around each Run call.
 */
namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
	using PeldeRel.Configuration.Data.Core;
	using PeldeRel.Configuration.Interface;
	using PeldeRel.Configuration.Interface.Business;
	using PeldeRel.Configuration.Interface.Services;
	using PeldeRel.Configuration.Interface.Waiting;
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.EventModel;
	using Torderel.Framework.Messages;
	using Torderel.Framework.ObjectBuilder;
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.PresentationModel.SmartParts;
	using Torderel.Framework.PresentationModel.Workspaces;
	using Torderel.Framework.ServiceModel;
	using Torderel.Framework.WorkItemModel;

	/// <summary> WorkItem for changing a status name </summary>
	[WorkItem("PeldeRel.Configuration.Workflow.BelegstatusRenameWorkItem")]
	public sealed class BelegstatusRenameWorkItem : UIWorkItem
	{
		#region Fields

		/// <summary>
		/// The view shown in the shell workspace; ShellWorkspaceSmartPartClosing compares against
		/// it to tell this item's own view from other closing smart parts.
		/// </summary>
		private ISmartPart smartPart;
		/// <summary>
		/// Created in OnInitialized, so it exists before OnActivated and OnDeactivated publish it
		/// to the action manager.
		/// </summary>
		private BelegstatusRenameActionContext actionContext;

		/// <summary> Saves the selected Entry </summary>
		private readonly IStatus selectedStatus;

		/// <summary> Shallwordspace to show the Change Docuumentstatus form. </summary>
		private IShellWorkspace shellWorkspace;

		/// <summary> Backgroundworker to change the docustatus which are in useage. </summary>
		private readonly BackgroundWorker worker = new BackgroundWorker();
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="BelegstatusRenameWorkItem" /> class.
		/// </summary>
		public BelegstatusRenameWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusSelectedRow", NotPresentBehavior = NotPresentBehavior.Exception)] IStatus selectedStatus, [ServiceDependency] ISaperionAccessController saperionAccessController, [ServiceDependency] IDmsDataManger dmsDataManger)
		{
			// Never edited here, only cloned, so its StatusBez still names the old status when
			// SaveEntry looks up documents, deletes, deactivates or updates filters.
			this.selectedStatus = selectedStatus;
			this.SaperionAccessController = saperionAccessController;
			this.DmsDataManger = dmsDataManger;
		}

		#endregion

		#region Events

		/// <summary> Event to notify the action manager about activating an ActionContext </summary>
		[EventPublicationAttribute("topic://IActionManager/ActivateActionContext")]
		public event EventHandler<ActionContextEventArgs> ActivateActionContext;

		/// <summary> Event to notify the action manager about deactivating an ActionContext. </summary>
		[EventPublicationAttribute("topic://IActionManager/DeactivateActionContext")]
		public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

		#endregion

		#region Properties

		/// <summary> Provides access to the application services. </summary>
		private ISaperionAccessController SaperionAccessController { get; set; }

		/// <summary> Provides access to the configurationdatabase.</summary>
		private IDmsDataManger DmsDataManger { get; set; }

		#endregion
		#region Overrides

		/// <summary>
		/// Implements the WorkItem lifecycle behavior, called immediately before the work item is being initialized.
		/// </summary>
		protected override void OnInitialized()
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
			{
				base.OnInitialized();
				// Created during initialization because the activation events hand this instance
				// to the action manager, and activation comes after initialization.
				this.actionContext = this.Items.AddNew<BelegstatusRenameActionContext>();
			}
		}

		/// <summary>
		/// Implements the WorkItem lifecycle behavior, called when the work item is being run.
		/// </summary>
		protected override void OnRunStarted()
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
			{
			base.OnRunStarted();
			var workspaceManager = this.Services.Get<IWorkspaceManager>();
			// Each run gets its own SDI workspace under a fresh GUID name; the "as" cast gives
			// null if the result is not a shell workspace, and the checks below allow for that.
			this.shellWorkspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

			if(this.shellWorkspace != null)
			{
				((Form)this.shellWorkspace.MainWindow.PlatformObject).Name = "BelegstatusRenameView";
				// With this subscription, closing the window also terminates the work item.
				this.shellWorkspace.SmartPartClosing += this.ShellWorkspaceSmartPartClosing;
			}

			this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.BelegstatusRenameView", this);
			// SaveEntry reads this same key, so the view's edits must go to this clone, not to
			// selectedStatus.
			this.State["PeldeRel.Configuration.BelegstatusRenameEntryData"] = this.selectedStatus.Clone();
			if((this.shellWorkspace != null) && (this.smartPart != null))
			{
				this.shellWorkspace.Show(this.smartPart);
			}
			}
		}

		/// <summary>
		/// Implements the WorkItem lifecycle behavior, called when the work item is being activated.
		/// </summary>
		protected override void OnActivated()
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "OnActivated", "PeldeRel.Configuration", this))
			{
			base.OnActivated();

			// Copying the delegate to a local means an unsubscribe between the null check and the
			// call cannot lead to a null invocation.
			EventHandler<ActionContextEventArgs> handler = this.ActivateActionContext;
			if(handler != null)
			{
				handler(this, new ActionContextEventArgs(this.actionContext, true, true));
			}
			}
		}

		/// <summary>
		/// Implements the WorkItem lifecycle behavior, called when the work item is being deactivated.
		/// </summary>
		protected override void OnDeactivated()
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
			{
			base.OnDeactivated();

			EventHandler<ActionContextEventArgs> handler = this.DeactivateActionContext;
			if(handler != null)
			{
				handler(this, new ActionContextEventArgs(this.actionContext, true, true));
			}
			}
		}

		#endregion

		/// <summary> Shell closing event handler that terminates the work item if the closing of the smartpart was not vetoed (e.g by unsaved data)/// </summary>
		/// <param name="sender">
		/// event issuer.
		/// </param>
		/// <param name="e">
		/// event arguments.
		/// </param>
		private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
			{
			// Ignores closes of other smart parts, and skips a second Terminate when the item is
			// already terminated.
			if((e.SmartPart != this.smartPart.PlatformObject) || (this.Status == WorkItemStatus.Terminated))
			{
				return;
			}

			this.Terminate();
			}
		}

		/// <summary> Saves the Changes fort the selected data. </summary>
		#region -  Save  -

		public void SaveEntry()
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "SaveNewEntry", "PeldeRel.Configuration", this))
			{
			// If State holds no IStatus under this key, nothing is saved and the method goes
			// straight to Terminate.
			var belegstatus = this.State["PeldeRel.Configuration.BelegstatusRenameEntryData"] as PeldeRel.Configuration.Interface.Business.IStatus;
			var errorList = new List<IReturnFailChanges>();
			if(belegstatus != null)
			{
				// Collected before anything is changed; this list drives the worker loop and
				// supplies the total document count passed to the failure report.
				IList<string> dokuNrList = this.DmsDataManger.ExistDocumentsWithBelegStatus(this.selectedStatus);
				// If the new name already exists, message DMS90046 is shown and the method returns
				// without Terminate, so the dialog stays open for another try.
				if(this.Services.Get<IDmsDataManger>().ExistBelegstatus(belegstatus) == false)
				{
					// The comparison is exact and case-sensitive; only these three names get
					// StatusStandard "1", and every other name gets "0".
					if(belegstatus.StatusBez == "erledigt" || belegstatus.StatusBez == "löschen" || belegstatus.StatusBez == "zu buchen")
					{
						belegstatus.StatusStandard = "1";
						((Form)this.shellWorkspace.MainWindow.PlatformObject).Visible = false;
						this.Services.Get<IMessageManager>().Show(this, "DMS90048", belegstatus.StatusBez);
					}
					else
					{
						belegstatus.StatusStandard = "0";
					}

					// The form is hidden while documents are processed; the progress dialog takes
					// its place.
					if(this.shellWorkspace != null)
					{
						((Form)this.shellWorkspace.MainWindow.PlatformObject).Visible = false;
					}

					// Every handler below uses this progress object, which is disposed when the
					// using block ends.
					using(IWaitingProgress progress = this.Services.Get<IWaitingManager>().AddNewWaitingProgress(this))
					{

						this.worker.WorkerSupportsCancellation = true;

						// The out argument writes to the captured local errorList, so the list
						// built on the worker thread replaces the empty one and is the list the
						// completion handler reads.
						this.worker.DoWork += (sender, e) => this.ChangeStatusInDocuments(dokuNrList, belegstatus, progress, out errorList);

						// BackgroundWorker raises RunWorkerCompleted on the synchronization
						// context that was current when RunWorkerAsync was called, so this handler
						// can show work items and messages on the UI thread.
						this.worker.RunWorkerCompleted += (sender, e) =>
							{
							progress.Close();
							// If the worker failed, the old status is left untouched, because the new
							// status may not exist.
							if(e.Error != null)
							{
								DmsRecorder.Record(Reasons.MethodBody, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, e.Error.ToString());
								return;
							}
							// The old status is queried again after the run. Example: 10 documents
							// had it and 2 failed or were skipped after a cancel, so the count is
							// 2 and the else branch runs.
							IList<string> removeOldStatusDocuNrList = this.DmsDataManger.ExistDocumentsWithBelegStatus(this.selectedStatus);
							// Only when no document still carries the old status is it deleted
							// outright.
							if(removeOldStatusDocuNrList.Count == 0)
							{
								this.DmsDataManger.DeleteBelegstatus(this.selectedStatus);
								if(this.Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Beleg.BelegStatus", this.selectedStatus.StatusBez).Count > 0)
								{
									// Each value is registered just for this Run and unregistered
									// right after it, so a later run never sees stale entries.
									var oldStatusLocatorKey = this.Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateOldStatus", this.selectedStatus);
									var newStatusLocatorKey = this.Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateNewStatus", belegstatus);
									this.WorkItems.AddNew<BelegstatusFilterUpdateWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusFilterUpdateWorkItem").Run();
									this.Items.UnregisterDependency(oldStatusLocatorKey);
									this.Items.UnregisterDependency(newStatusLocatorKey);
								}
							}
							else
							{
								// Documents still use the old status, so it is deactivated, not
								// deleted.
								this.Services.Get<IDmsDataManger>().DeactivateBelegstatus(this.selectedStatus);
								// A cancellation is recorded as an extra entry with DokuNr "0" and
								// ErrorType.Cancel, next to the real per-document failures.
								if(progress.IsCanceled)
								{
									errorList.Add(new ReturnFailChanges() { DokuNr = "0", Error = ErrorType.Cancel });
								}
							
								this.Services.Get<IDmsDataManger>().DeactivateBelegstatus(this.selectedStatus);

								var failOldStatusLocatorKey = this.Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusChangesFailOldStatus", this.selectedStatus);
								var failNewStatusLocatorKey = this.Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusChangesFailNewStatus", belegstatus);
								// Counts are passed as strings. In the example above the report
								// gets 2 remaining documents here and 10 as the total.
								var failCountOfFailedBelege = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusChangesFailCountOfFailedBelege", removeOldStatusDocuNrList.Count.ToString());
								var failErrorListKey = this.Items.RegisterDependency(typeof(List<IReturnFailChanges>), "DependencyResolutionLocatorKey.BelegstatusChangesFailErrorList", errorList);
								var failCountOfBelegeKey = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusChangesFailCountOfBelegeKey", dokuNrList.Count.ToString());

								this.WorkItems.AddNew<BelegstatusChangesFailWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusChangesFailWorkItem").Run();

								this.Items.UnregisterDependency(failOldStatusLocatorKey);
								this.Items.UnregisterDependency(failNewStatusLocatorKey);
								this.Items.UnregisterDependency(failCountOfFailedBelege);
								this.Items.UnregisterDependency(failErrorListKey);
								this.Items.UnregisterDependency(failCountOfBelegeKey);

								if(this.Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Beleg.BelegStatus", this.selectedStatus.StatusBez).Count > 0)
								{
									failOldStatusLocatorKey = this.Items.RegisterDependency(typeof(PeldeRel.Configuration.Interface.Business.IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateOldStatus", this.selectedStatus);
									failNewStatusLocatorKey = this.Items.RegisterDependency(typeof(PeldeRel.Configuration.Interface.Business.IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateNewStatus", belegstatus);
									// This filter update run differs from the one in the delete
									// branch only by these string flags and the two document
									// counts.
									var failStatusIsDelete = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusIsDeleteProcessStatus", "0");
									var failIsFailedProcess = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusFailedIsFailedProcess", "1");
									var failCountOfFailedDokument = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusFilterFailCountOfFailedDocuments", removeOldStatusDocuNrList.Count.ToString());
									failCountOfBelegeKey = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusFilterFailCountOfDocumentsKey", dokuNrList.Count.ToString());
									this.WorkItems.AddNew<BelegstatusFilterUpdateWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusFilterUpdateWorkItem").Run();
									this.Items.UnregisterDependency(failOldStatusLocatorKey);
									this.Items.UnregisterDependency(failStatusIsDelete);
									this.Items.UnregisterDependency(failNewStatusLocatorKey);
									this.Items.UnregisterDependency(failIsFailedProcess);
									this.Items.UnregisterDependency(failCountOfFailedDokument);
									this.Items.UnregisterDependency(failCountOfBelegeKey);
								}
							}
							};

						// Without a progress object the worker never starts, and the method
						// continues to Terminate.
						if(progress != null)
						{
							// The cancel handler is attached before the worker starts, so a cancel
							// at any point in the run reaches WaitingProgressCanceled.
							progress.Canceled += this.WaitingProgressCanceled;
							this.worker.RunWorkerAsync();
							progress.Show(this.smartPart as System.Windows.Forms.Control);
						}
					}
				}
				else
				{
					this.Services.Get<IMessageManager>().Show(this, "DMS90046");
					return;
				}
			}

			// Reached after the progress path, or at once when State held no status.
			this.Terminate();
			}
		}

		#endregion

		#region public Methods

		/// <summary> Changes the Status in all doukuments. </summary>
		/// <param name="dokuNrList">
		/// Docunmentlist where the status has to update.
		/// </param>
		/// <param name="status">
		/// The Status to update.
		/// </param>
		/// <param name="progress">
		/// Updateprogress.
		/// </param>
		/// <param name="errorList">
		/// return all the dokunr it has an error by changing the status.
		/// </param>
		private void ChangeStatusInDocuments(IList<string> dokuNrList, IStatus status, IProgress progress, out List<IReturnFailChanges> errorList)
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "ChangeStatusInDocuments", "PeldeRel.Configuration", this))
			{
			// The out parameter must be assigned on every path, and the old list is replaced, not
			// added to.
			errorList = new List<IReturnFailChanges>();
			int count = 0;
			// The new status is added before any document is relabelled, so documents never point
			// at a status that does not exist yet.
			this.DmsDataManger.AddNewBelegstatus(status);
			foreach(string dokuNr in dokuNrList)
			{
				// On cancel, the loop polls once a second until the question is answered. A Yes
				// answer resets IsCanceled, and processing goes on with this document.
				if(progress.IsCanceled == true)
				{
					while(progress.IsQuestionAnswered == false)
					{
						DmsRecorder.Record(Reasons.MethodBody, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "Warten ...");
						System.Threading.Thread.Sleep(1000);
					}
					// When the run goes on, the answer is cleared, so a later cancel waits for its own.
					if(progress.IsCanceled == false)
					{
						progress.IsQuestionAnswered = false;
					}
				}

				// After a confirmed cancel, IsCanceled stays true, so every remaining document is
				// passed over without changes and the loop simply runs out.
				if(progress.IsCanceled == false)
				{
					// Maximum is set again on each pass, but always to the same list size.
					progress.Maximum = dokuNrList.Count;
					// Empty document numbers are not sent for a change, but they still count as
					// processed.
					if(!string.IsNullOrEmpty(dokuNr))
					{
						IReturnFailChanges result = null;
						this.SaperionAccessController.ChangeDokuStatusForBeleg(status.StatusBez, dokuNr, out result);
						// A result only counts as a failure if it carries a document number.
						if(result != null && !string.IsNullOrEmpty(result.DokuNr))
						{
							errorList.Add(result);
						}
					}

					// Example: with 10 documents, the third pass sets the text to "3 von 10
					// Dokumenten sind bearbeitet".
					progress.Text = ++count + " von " + progress.Maximum + " Dokumenten sind bearbeitet";
					progress.PerformStep();
				}
			}
			}
		}

		/// <summary> Progress Changed event for the waiting progess. </summary>
		private void WaitingProgressCanceled(object sender, EventArgs e)
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "WaitingProgressCanceled", "PeldeRel.Configuration", this))
			{
			// A Yes answer resumes the run. Any other answer leaves IsCanceled set, which makes
			// the worker loop skip the remaining documents.
			MessageResult result = this.Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90038");

			var progress = sender as IWaitingProgress;
			if((result == MessageResult.Yes) && (progress != null))
			{
				progress.IsCanceled = false;
				// This flag releases the polling wait in ChangeStatusInDocuments, and it is set on
				// both paths.
				progress.IsQuestionAnswered = true;
				return;
			}

			if(progress != null)
			{
				progress.IsQuestionAnswered = true;
			}

			// CancelAsync only sets CancellationPending, which the loop never checks; processing
			// stops because IsCanceled stays true.
			this.worker.CancelAsync();
			}
		}

		#endregion

		#region Public Method

		/// <summary> Cancels all actions and terminates the work item. </summary>
		#region - Close -

		public void Close()
		{
			using (DmsRecorder.RecordScope(Reasons.Method, OpCodes.KonfigToolWorkflowModule.BelegstatusRenameWorkItem, "Close", "PeldeRel.Configuration", this))
			{
			// Terminating also closes the workspace; ShellWorkspaceSmartPartClosing then sees the
			// Terminated status and returns.
			this.Terminate();
			}
		}

		#endregion

		#endregion
	}
}
