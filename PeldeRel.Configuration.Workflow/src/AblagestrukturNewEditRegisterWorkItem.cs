/*
 * Drives the dialog for creating or editing one IArpRegister, from showing the view to saving and
 * closing. The constructor takes the selected register and Ordner, OnRunStarted opens an SDI
 * workspace with the view and puts the IArpBereich list, the Zugriffsliste and the register into
 * State, and SaveChanges reads the register back from State to validate and store it. An action
 * context created in OnInitialized is published on activation, deactivation and termination. When
 * a stored register changes name or Ordner and documents are counted for the old values, a
 * BackgroundWorker updates them while a cancellable waiting progress is shown.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Waiting;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
#endregion

namespace PeldeRel.Configuration.Workflow
{
  /// <summary>
  /// Klasse: AblagestrukturNewEditRegisterWorkItem
  /// </summary>
  public sealed class AblagestrukturNewEditRegisterWorkItem : UIWorkItem
  {
    /// <summary>
    /// Created in OnInitialized, so OnActivated, OnDeactivated and OnTerminating always publish the
    /// same instance.
    /// </summary>
    private AblagestrukturNewEditRegisterActionContext actionContext;
    private IArpManager arpManager;
    private IArpRegister selectedRegister;
    /// <summary>
    /// Set only in OnRunStarted when no register was injected; it makes SaveChanges take the add
    /// path.
    /// </summary>
    private bool newEntry;
    private ISmartPart smartPart;
    /// <summary>
    /// Clone of the injected register taken before any editing; null for a new entry and read only
    /// on the edit path, as the old name and Ordner.
    /// </summary>
    private readonly IArpRegister previousValues;
    /// <summary>
    /// When present, preset as the Ordner of a newly created register.
    /// </summary>
    private readonly IArpOrdner selectedOrdner;
    private IMessageManager messageManager;
    /// <summary>
    /// One worker per work item, reused by every SaveChanges call that starts a document update.
    /// </summary>
    private readonly BackgroundWorker worker = new BackgroundWorker();

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="selectedRegister">Das selektierte Register</param>
    public AblagestrukturNewEditRegisterWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.AblagestrukturSelectedRegisterId", NotPresentBehavior = NotPresentBehavior.ReturnNull)] IArpRegister selectedRegister, [Dependency(Name = "DependencyResolutionLocatorKey.AblagestrukturSelectedOrdnerRegister", NotPresentBehavior = NotPresentBehavior.ReturnNull)] IArpOrdner selectedOrdner)
    {
      // Both dependencies use NotPresentBehavior.ReturnNull, so either argument may be null; a
      // null register means create mode.
      this.selectedRegister = selectedRegister;
      if (selectedRegister != null)
      {
        previousValues = selectedRegister.Clone() as IArpRegister;
      }
      this.selectedOrdner = selectedOrdner;
    }

    /// <summary>
    /// Ereignis: ActivateActionContext
    /// </summary>
    [EventPublication("topic://IActionManager/ActivateActionContext")]
    public event EventHandler<ActionContextEventArgs> ActivateActionContext;

    /// <summary>
    /// Ereignis: DeactivateActionContext
    /// </summary>
    [EventPublication("topic://IActionManager/DeactivateActionContext")]
    public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

    /// <summary>
    /// Ereignis: RemoveActionContext
    /// </summary>
    [EventPublication("topic://IActionManager/RemoveActionContext")]
    public event EventHandler<ActionContextEventArgs> RemoveActionContext;

    #region Properties

    /// <summary>
    /// Eigenschaft: ArpManager
    /// </summary>
    private IArpManager ArpManager
    {
      get
      {
        // Resolved from Services on first use and cached, so later reads reuse the same manager.
        if (arpManager == null)
        {
          arpManager = Services.Get<IArpManager>();
        }
        return arpManager;
      }
    }

    /// <summary>
    /// Eigenschaft: MessageManager
    /// </summary>
    private IMessageManager MessageManager
    {
      get
      {
        // Same lazy lookup as ArpManager.
        if (messageManager == null)
        {
          messageManager = Services.Get<IMessageManager>();
        }
        return messageManager;
      }
    }
    #endregion

    /// <summary>
    /// Method: OnInitialized
    /// </summary>
    protected override void OnInitialized()
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
      {
        base.OnInitialized();
        // Must run before OnActivated, which passes this context to its subscribers.
        actionContext = Items.AddNew<AblagestrukturNewEditRegisterActionContext>();
      }
    }

    /// <summary>
    /// Method: OnActivated
    /// </summary>
    protected override void OnActivated()
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "OnActivated", "PeldeRel.Configuration", this))
      {
        base.OnActivated();
        if (ActivateActionContext != null)
        {
          ActivateActionContext(this, new ActionContextEventArgs(actionContext, true, true));
        }
      }
    }

    /// <summary>
    /// Method: OnRunStarted
    /// </summary>
    protected override void OnRunStarted()
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
      {
        base.OnRunStarted();
        // The cast yields null if the workspace is not an IShellWorkspace; then no closing handler
        // is attached and the view is never shown.
        var newWorkspace = Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
        if (newWorkspace != null)
        {
          ((Form) newWorkspace.MainWindow.PlatformObject).Name = "AblagestrukturNewEditRegisterView";
          // Lets closing the window by its frame terminate the work item as well.
          newWorkspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
        }

        // The view is created from its type name with this work item as owner.
        smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterView", this);

        // Without an ArpManager the State entries stay unset, and SaveChanges then finds no
        // register and simply terminates.
        if (ArpManager != null)
        {
          IList<IArpBereich> bereichCollection = ArpManager.GetBereichCollection();
          State["PeldeRel.Configuration.Ablagestruktur.RegisterBereichCollection"] = bereichCollection;
          List<String> registerZugriffsliste = ArpManager.GetZugriffsliste();
          State["PeldeRel.Configuration.Ablagestruktur.RegisterZugriffsliste"] = registerZugriffsliste;

          // Create mode: the register returned by GetRegister(null) is edited and newEntry is set
          // so SaveChanges adds instead of modifies.
          if (selectedRegister == null)
          {
            selectedRegister = ArpManager.GetRegister(null);
            newEntry = true;
            if (selectedOrdner != null)
            {
              selectedRegister.Ordner = selectedOrdner;
            }
          }

          // SaveChanges reads the register back under this same key.
          State["PeldeRel.Configuration.Ablagestruktur.Register"] = selectedRegister;
        }
        if (newWorkspace != null && smartPart != null)
        {
          newWorkspace.Show(smartPart);
        }
      }
    }

    private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
      {
        // Ignores closings of other smart parts and closings that arrive after termination, so
        // Terminate is not called a second time.
        if (e.SmartPart != smartPart.PlatformObject || Status == WorkItemStatus.Terminated)
        {
          return;
        }
        Terminate();
      }
    }

    /// <summary>
    /// Method: OnDeactivated
    /// </summary>
    protected override void OnDeactivated()
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
      {
        base.OnDeactivated();
        if (DeactivateActionContext != null)
        {
          DeactivateActionContext(this, new ActionContextEventArgs(actionContext, true, true));
        }
      }
    }

    /// <summary>
    /// Method: OnTerminating
    /// </summary>
    /// <param name="args"></param>
    protected override void OnTerminating(CancelEventArgs args)
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
      {
        base.OnTerminating(args);
        if (RemoveActionContext != null)
        {
          RemoveActionContext(this, new ActionContextEventArgs(actionContext, true, true));
        }
      }
    }

    #region Buttonevents

    /// <summary>
    /// Method: SaveChanges
    /// </summary>
    public void SaveChanges()
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "SaveChanges", "PeldeRel.Configuration", this))
      {
        // Every failure branch below returns before Terminate, so the dialog stays open for
        // correction.
        var arpRegister = State["PeldeRel.Configuration.Ablagestruktur.Register"] as IArpRegister;
        if (arpRegister != null)
        {
          // Both a name and an Ordner whose Id is not -1 are required; the else branch picks the
          // message by which check failed.
          if (!String.IsNullOrEmpty(arpRegister.Name) && arpRegister.Ordner.Id != -1)
          {
            if (newEntry)
            {
              // A duplicate found by ExistRegister is rejected with message DMS90008 and the
              // register name.
              if (!ArpManager.ExistRegister(arpRegister))
              {
                ArpManager.AddRegister(arpRegister);
              }
              else
              {
                MessageManager.Show(this, "DMS90008", arpRegister.Name);
                return;
              }
            }
            else
            {
              if (!ArpManager.ExistRegister(arpRegister))
              {
                // Only a changed name or Ordner can affect documents; otherwise the register is
                // just modified.
                if (arpRegister.Name != previousValues.Name || arpRegister.Ordner != previousValues.Ordner)
                {
                  // Count of documents for the old register values; only a positive count asks for
                  // confirmation.
                  var anzahl = ArpManager.CheckDocsBeforeDelete(null, null, previousValues);
                  if (anzahl > 0)
                  {
                    // Example: renaming a register with 5 counted documents shows DMS90019 with 5
                    // and "Register"; any answer other than OK returns with nothing stored.
                    if (MessageManager.Show<MessageResult>(this, "DMS90019", anzahl, "Register") == MessageResult.OK)
                    {
                      // The register is modified before the documents are updated in the
                      // background.
                      ArpManager.ModifyRegister(arpRegister);

                      worker.WorkerSupportsCancellation = true;
                      Exception workerError = null;

                      using (var waitingProgress = Services.Get<IWaitingManager>().AddNewWaitingProgress(this))
                      {
                        // Runs on the worker thread with the old name and the new Bereich, Ordner
                        // and register, reporting through waitingProgress.
                        worker.DoWork += (sender, e) => ArpManager.ChangeArpValuesForDocument(previousValues.Name, arpRegister.Ordner.Bereich, arpRegister.Ordner, arpRegister, waitingProgress);
                        worker.RunWorkerCompleted += (sender, e) =>
                                                       {
                                                         // Closes the progress display however the work
                                                         // ended.
                                                         workerError = e.Error;
                                                         waitingProgress.Close();
                                                       };

                        // The worker is started only when a progress display exists; Canceled is
                        // wired before the start so a cancel request reaches
                        // WaitingProgressCanceled.
                        if (waitingProgress != null)
                        {
                          waitingProgress.Canceled += WaitingProgressCanceled;
                          worker.RunWorkerAsync();
                          waitingProgress.Show(smartPart as Control);
                        }
                      }
                      if (workerError != null)
                      {
                        throw new InvalidOperationException(workerError.Message, workerError);
                      }
                    }
                    else
                    {
                      return;
                    }
                  }
                  else
                  {
                    ArpManager.ModifyRegister(arpRegister);
                  }

                  // The count for the old values is read again after the update, and a positive
                  // result is reported with DMS90029.
                  anzahl = ArpManager.CheckDocsBeforeDelete(null, null, previousValues);
                  if (anzahl > 0)
                  {
                    MessageManager.Show(this, "DMS90029", anzahl);
                  }
                }
                else
                {
                  ArpManager.ModifyRegister(arpRegister);
                }
              }
              else
              {
                MessageManager.Show(this, "DMS90008", arpRegister.Name);
                return;
              }
            }
          }
          else
          {
            if (String.IsNullOrEmpty(arpRegister.Name))
            {
              MessageManager.Show(this, "DMS90009");
            }
            else
            {
              MessageManager.Show(this, "DMS90017");
            }
            return;
          }
        }
        // Reached after a successful add or modify, and also when State holds no IArpRegister.
        Terminate();
      }
    }

    private void WaitingProgressCanceled(object sender, EventArgs e)
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "WaitingProgressCanceled", "PeldeRel.Configuration", this))
      {
        var waitingProgress = sender as IWaitingProgress;
        // Answering No, with a progress object present, withdraws the cancel request and lets the
        // update go on; every other answer, or a sender that is not an IWaitingProgress, requests
        // cancellation of the worker.
        if (MessageManager.Show<MessageResult>(this, "DMS90026") == MessageResult.No && waitingProgress != null)
        {
          waitingProgress.IsCanceled = false;
          waitingProgress.IsQuestionAnswered = true;
        }
        else
        {
          if (waitingProgress != null)
          {
            // Marks the question as answered in both branches.
            waitingProgress.IsQuestionAnswered = true;
          }
          // Allowed because SaveChanges set WorkerSupportsCancellation before starting the worker.
          worker.CancelAsync();
        }
      }
    }

    /// <summary>
    /// Method: CloseForm
    /// </summary>
    public void CloseForm()
    {
      using (DmsRecorder.RecordScope(Reasons.RecorderReasonCreate, KonfigToolWorkflowModule.AblagestrukturNewEditRegisterWorkItem, "CloseForm", "PeldeRel.Configuration", this))
      {
        // Closes without saving; edits made to the register object are not passed to ArpManager.
        Terminate();
      }
    }
    #endregion
  }
}
