/*
 * Runs the dialog for deleting one document status. SaveEntry reads the chosen replacement status
 * from State and moves every document with the old status on a BackgroundWorker, while a waiting
 * progress shows the count. When the worker completes, the old status is deleted if no document
 * still has it. Otherwise it is deactivated and a failure work item lists the problems. In both
 * cases, filters naming the old status go to a filter-update work item, whose inputs are
 * registered as dependencies just before Run and removed right after.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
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

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
	[WorkItem("PeldeRel.Configuration.Workflow.BelegstatusDeleteWorkItem")]
	public sealed class BelegstatusDeleteWorkItem : UIWorkItem
	{
		/// <summary>
		/// View of the delete dialog; ShellWorkspaceSmartPartClosing compares the closing view with
		/// its platform object, and the progress dialog is shown over it.
		/// </summary>
		private ISmartPart smartPart;
		private BelegstatusDeleteActionContext actionContext;
		/// <summary>
		/// Status chosen for deletion: its documents are moved, and it is then deleted or
		/// deactivated.
		/// </summary>
		private readonly IStatus selectedStatus;
		/// <summary>
		/// SDI workspace created in OnRunStarted; it stays null if the workspace manager returns
		/// something that is not an IShellWorkspace, and every use checks for that.
		/// </summary>
		private IShellWorkspace shellWorkspace;
		/// <summary>
		/// Runs ChangeStatusInDocuments off the UI thread; WaitingProgressCanceled calls
		/// CancelAsync on it, which is why SaveEntry turns on cancellation support.
		/// </summary>
		private readonly BackgroundWorker worker = new BackgroundWorker();
		
		/// <summary>
		/// The selected row is resolved by name and is null when nothing is registered under that
		/// key, but OnRunStarted and SaveEntry dereference it, so the key must be set before this
		/// work item runs.
		/// </summary>
		public BelegstatusDeleteWorkItem([Dependency(Name="DependencyResolutionLocatorKey.BelegstatusSelectedRow", NotPresentBehavior=NotPresentBehavior.ReturnNull)]IStatus selectedStatus, [ServiceDependency]ISaperionAccessController saperionAccessController, [ServiceDependency]IDmsDataManger dmsDataManger)
		{
			this.selectedStatus = selectedStatus;

			SaperionAccessController = saperionAccessController;
			DmsDataManger = dmsDataManger;
		}
		
		/// <summary>
		/// Raised from OnActivated, OnDeactivated and OnTerminated so the action manager enables,
		/// disables and finally drops this work item's action context.
		/// </summary>
		[EventPublication("topic://IActionManager/ActivateActionContext")]
		public event EventHandler<ActionContextEventArgs> ActivateActionContext;
		[EventPublication("topic://IActionManager/DeactivateActionContext")]
		public event EventHandler<ActionContextEventArgs> DeactivateActionContext;
		[EventPublication("topic://IActionManager/RemoveActionContext")]
		public event EventHandler<ActionContextEventArgs> RemoveActionContext;

		#region Properties

		private ISaperionAccessController SaperionAccessController { get; set; }
		private IDmsDataManger DmsDataManger { get; set; }

		#endregion
		protected override void OnInitialized()
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
			{
				base.OnInitialized();
				// Created here so the action context exists before any lifecycle event publishes
				// it.
				actionContext = Items.AddNew<BelegstatusDeleteActionContext>();
			}
		}
		
		protected override void OnRunStarted()
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
			{
				base.OnRunStarted();
				
				// Each run gets its own SDI workspace under a fresh GUID key; the window is named
				// and its closing event hooked, so closing the view ends the work item.
				var manager = Services.Get<IWorkspaceManager>();
				//WORKSPACE
				shellWorkspace = manager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
				if (shellWorkspace != null)
				{
					((Form)shellWorkspace.MainWindow.PlatformObject).Name = "BelegstatusDeleteView";
					shellWorkspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
				}
				
				//SMARTPART
				smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.BelegstatusDeleteView", this);

                // The view reads the status through State and gets the result of Clone() rather
                // than the selected instance.
                State["PeldeRel.Configuration.BelegstatusDeleteSelectedData"] = selectedStatus.Clone();

                // Showing is skipped if either the workspace or the smart part could not be
                // created.
                if (shellWorkspace != null && smartPart != null)
				{
					shellWorkspace.Show(smartPart);
				}
			}
		}
		
		protected override void OnActivated()
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "OnActivated", "PeldeRel.Configuration", this))
			{
				base.OnActivated();
				ActivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
			}
		}
		
		protected override void OnDeactivated()
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
			{
				base.OnDeactivated();
				DeactivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
			}
		}
		
		protected override void OnTerminated()
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "OnTerminated", "PeldeRel.Configuration", this))
			{
				base.OnTerminated();
				RemoveActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
			}
		}
		
		private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
			{
				// Only the closing of this work item's own view ends it, and an already terminated
				// work item is left alone so Terminate is not entered twice.
				if (e.SmartPart != smartPart.PlatformObject || Status == WorkItemStatus.Terminated)
				{
					return;
				}
				Terminate();
			}
		}

		public void SaveEntry()
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "SaveNewEntry", "PeldeRel.Configuration", this))
			{
				if (shellWorkspace != null)
				{
					((Form)shellWorkspace.MainWindow.PlatformObject).Visible = false;
				}

				// The view stores the replacement status under this key; when it is missing or not
				// an IStatus, nothing is moved or deleted and the dialog just ends at Terminate
				// below.
				var belegstatus = State["PeldeRel.Configuration.BelegstatusDeleteDocsMoveTo"] as IStatus;
				// The worker's out parameter overwrites this captured variable, so the completion
				// handler reads the list built in ChangeStatusInDocuments, not this empty one.
				var errorList = new List<IReturnFailChanges>();

                // Move Documents to the new status and Delete selected Belegstatus
                if (belegstatus != null)
				{
					// Taken once before the move; its count is later reported as the number of
					// documents that were to be moved.
					var dokuNrList = DmsDataManger.ExistDocumentsWithBelegStatus(selectedStatus);
					// The waiting progress is both the progress display and the cancel channel
					// shared by the UI thread and the worker.
					using (var progress = Services.Get<IWaitingManager>().AddNewWaitingProgress(this))
					{
						worker.WorkerSupportsCancellation = true;
						worker.DoWork += (sender, e) =>
						                 	{
						                 		ChangeStatusInDocuments(dokuNrList, belegstatus, progress, out errorList);
						                 	};
						// Runs once the worker is done, either after all documents or after a
						// confirmed cancel.
						worker.RunWorkerCompleted += (sender, e) =>
						                             	{
						                             		progress.Close();
						                             		// Success is judged by querying again rather than by
						                             		// the error list: the status is deleted only if no
						                             		// document still has it.
						                             		var list = DmsDataManger.ExistDocumentsWithBelegStatus(selectedStatus);
						                             		if (list.Count == 0)
						                             		{
						                             			DmsDataManger.DeleteBelegstatus(selectedStatus);

						                             			// Find documents with old status in filter definitions
						                             			if (Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Beleg.BelegStatus", selectedStatus.StatusBez).Count > 0)
						                             			{
                                                                    // The filter-update work item picks up the old
                                                                    // status, the new status and the delete-process flag
                                                                    // from these registrations during Run, so they are
                                                                    // removed only after Run returns.
                                                                    DependencyResolutionLocatorKey resSelected = Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateOldStatus", selectedStatus);
                                                                    DependencyResolutionLocatorKey resNew = Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateNewStatus", belegstatus);
                                                                    DependencyResolutionLocatorKey resStatus = Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusIsDeleteProcessStatus", "1");

                                                                    WorkItems.AddNew<BelegstatusFilterUpdateWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusFilterUpdateWorkItem").Run();
                                                                    Items.UnregisterDependency(resSelected);
                                                                    Items.UnregisterDependency(resStatus);
                                                                    Items.UnregisterDependency(resNew);
						                             			}
						                             		}
						                             		else
						                             		{
						                             			// Show ErrorView Belegstatus
						                             			if (shellWorkspace != null)
						                             			{
						                             				((Form)shellWorkspace.MainWindow.PlatformObject).Visible = false;
						                             			}

						                             			// Set canceled Documents to error list
						                             			if (progress.IsCanceled)
						                             			{
						                             				// A confirmed cancel adds one extra entry with
						                             				// DokuNr "0" and Error Canceled, so the failure view
						                             				// shows that the run was stopped.
						                             				errorList.Add(new ReturnFailChanges()
						                             				              	{
						                             				              		DokuNr = "0",
						                             				              		Error = ErrorType.Canceled
						                             				              	});
						                             			}

                                                                // Documents still have the status, so it cannot be
                                                                // deleted and is only deactivated.
                                                                Services.Get<IDmsDataManger>().DeactivateBelegstatus(selectedStatus);

                                                                // Show error list if bad things happens
                                                                DependencyResolutionLocatorKey resSelected = Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusChangesFailOldStatus", selectedStatus);
                                                                DependencyResolutionLocatorKey resNew = Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusChangesFailNewStatus", belegstatus);
                                                                // Counts are passed as strings: the documents still
                                                                // left here and all that were to be moved below; for
                                                                // example, 3 of 10 gives "3" and "10".
                                                                DependencyResolutionLocatorKey resListCount = Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusChangesFailCountOfFailedBelege", list.Count.ToString());
                                                                DependencyResolutionLocatorKey resList = Items.RegisterDependency(typeof(List<IReturnFailChanges>), "DependencyResolutionLocatorKey.BelegstatusChangesFailErrorList", errorList);
                                                                DependencyResolutionLocatorKey resKeys = Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusChangesFailCountOfBelegeKey", dokuNrList.Count.ToString());
                                                                DependencyResolutionLocatorKey resStatus = Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusFailedIsDeleteProcessStatus", "1");
                                                                
                                                                WorkItems.AddNew<BelegstatusChangesFailWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusChangesFailWorkItem").Run();
                                                                Items.UnregisterDependency(resSelected);
                                                                Items.UnregisterDependency(resNew);
                                                                Items.UnregisterDependency(resListCount);
                                                                Items.UnregisterDependency(resList);
                                                                Items.UnregisterDependency(resKeys);
                                                                Items.UnregisterDependency(resStatus);

                                                                // Find documents wit old status in filter definitions
                                                                if (Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Beleg.BelegStatus", selectedStatus.StatusBez).Count > 0)
                                                                {
                                                                    // The filter update runs here too, with the three
                                                                    // keys of the success branch plus a failed-process
                                                                    // flag and the two counts under filter-specific
                                                                    // keys.
                                                                    resSelected = Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateOldStatus", selectedStatus);
                                                                    resNew = Items.RegisterDependency(typeof(IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateNewStatus", belegstatus);
                                                                    resStatus = Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusIsDeleteProcessStatus", "1");

                                                                    DependencyResolutionLocatorKey resStatusFoo = Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusFailedIsFailedProcess", "1");

                                                                    resListCount = Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusFilterFailCountOfFailedDocuments", list.Count.ToString());
                                                                    resKeys = Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.BelegstatusFilterFailCountOfDocumentsKey", dokuNrList.Count.ToString());

                                                                    WorkItems.AddNew<BelegstatusFilterUpdateWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusFilterUpdateWorkItem").Run();
                                                                    Items.UnregisterDependency(resSelected);
                                                                    Items.UnregisterDependency(resStatus);
                                                                    Items.UnregisterDependency(resNew);
                                                                    Items.UnregisterDependency(resStatusFoo);
                                                                    Items.UnregisterDependency(resListCount);
                                                                    Items.UnregisterDependency(resKeys);
                                                                }
						                             		}
						                             	};
						
						// The worker starts only when a progress could be created, and the
						// progress's cancel requests then go to WaitingProgressCanceled.
						if (progress != null)
						{
							progress.Canceled += WaitingProgressCanceled;
							worker.RunWorkerAsync();
							
							progress.Show(smartPart as Control);
						}
					}
				}
				Terminate();
			}
		}

		/// <summary>
		/// Change in every Beleg witch Belegstatus 
		/// to new value
		/// </summary>
		private void ChangeStatusInDocuments(IList<string> dokuNrList, IStatus status, IProgress progress, out List<IReturnFailChanges> errorList)
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "ChangeStatusInDocuments", "PeldeRel.Configuration", this))
			{
				// Assigned first because the out parameter must be set even when the list is empty
				// or the loop breaks at once.
				errorList = new List<IReturnFailChanges>();
				var i = 0;
				foreach (var dokuNr in dokuNrList)
				{
					// After a cancel request the loop waits, checking every second, until the
					// confirmation has been answered; if the answer was No,
					// WaitingProgressCanceled has reset IsCanceled and this document is still
					// processed.
					if (progress.IsCanceled)
					{
						do
						{
						    DmsRecorder.Record(Reasons.Memory, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "Warten ...");
							Thread.Sleep(1000);
						} while (!progress.IsQuestionAnswered);
						// Cleared so a later cancel request waits for its own answer.
						progress.IsQuestionAnswered = false;
					}
					// Still canceled after the answer means the user confirmed, so the remaining
					// documents keep the old status.
					if (progress.IsCanceled)
					{
						break;
					}
					// Set on every pass, always to the total count of document numbers.
					progress.Maximum = dokuNrList.Count;
					// Empty document numbers are skipped but still counted as a step.
					if (!string.IsNullOrEmpty(dokuNr))
					{
						IReturnFailChanges failChanges;
						SaperionAccessController.ChangeDokuStatusForBeleg(status.StatusBez, dokuNr, out failChanges);
						// Only failures that carry a document number are collected.
						if (failChanges != null && !string.IsNullOrEmpty(failChanges.DokuNr))
						{
							errorList.Add(failChanges);
						}
					}
					// For example, with 3 documents the text reads "1 von 3 Belege sind
					// bearbeitet" after the first one.
					progress.Text = ++i + " von " + progress.Maximum + " Belege sind bearbeitet";
					progress.PerformStep();
				}
			}
		}

		/// <summary>
		/// Handles a cancel request on the UI side: message DMS90038 is shown, a No answer resumes
		/// the run and any other answer stops it.
		/// </summary>
		private void WaitingProgressCanceled(object sender, EventArgs e)
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "WaitingProgressCanceled", "PeldeRel.Configuration", this))
			{
				var result = Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90038");
				var progress = sender as IWaitingProgress;
				// IsQuestionAnswered is set on both paths because the worker's wait loop ends only
				// once it is true.
				if (result == MessageResult.No && progress != null)
				{
					progress.IsCanceled = false;
					// This is a workaround to stop presenting further messages after the user
					// has already given the answer that the process should be continued.
					progress.IsQuestionAnswered = true;
				}
				else
				{
					if (progress != null)
					{
						// This is another workaround to stop presenting further message if the process
						// should be stopped. We assume the the current dialog is the last question of the
						// MoveStatuses process. So if the current dialog isn't canceled by the user.
						// (This is not a normal dialog box, but rather a MessageBox workspace. Therefore
						//  a normal pattern to cancel the current dialog does not work)
						progress.IsQuestionAnswered = true;
					}
					// Besides the IsCanceled flag that ChangeStatusInDocuments checks, the worker
					// itself is marked for cancellation.
					worker.CancelAsync();
				}
			}
		}

		public void Close()
		{
			using (DmsRecorder.RecordScope(Reasons.Configuration, OpCodes.KonfigToolWorkflowModule.BelegstatusDeleteWorkItem, "Close", "PeldeRel.Configuration", this))
			{
				// Ends the work item without moving or deleting anything.
				Terminate();
			}
		}
	}
}
