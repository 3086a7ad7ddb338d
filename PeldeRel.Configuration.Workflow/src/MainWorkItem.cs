/*
 * Root work item bound to the shell. Run stores the shell and starts the item, and start-up checks
 * login and group membership, closing the shell if either fails. It then sets up the security
 * principal where needed and runs a ContentWorkItem. Shell events switch the idle service and the
 * action host on and off, and each heartbeat asks the action manager to query action statuses
 * until this item's own shell closes.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Events.PresentationModel.ApplicationIdleTimer;
using Torderel.Framework.Events.PresentationModel.ShellWorkspace;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Security;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Utility;
using Torderel.Framework.WorkItemModel;
using System.Threading;
using PeldeRel.Configuration.Interface.Services;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Environment;
using System;

namespace PeldeRel.Configuration.Workflow
{
  [WorkItem(typeof(IShellWorkItem))]
  public sealed class MainWorkItem : UIWorkItem, IShellWorkItem
  {
    private IShellWorkspace shellWorkspace;
    private readonly IPresentationManager presentationManager;
    private IActionManager actionManager;

    [InjectionConstructor]
    public MainWorkItem([ServiceDependency] IPresentationManager presentationManager, [ServiceDependency] IActionManager actionManager)
    {
      this.presentationManager = presentationManager;
      this.actionManager = actionManager;
    }

    [OnShown]
    public void OnShellWorkspaceShown(object sender, WorkspaceEventArgs e)
    {
      // Passing false lets the lookup return null, so a missing idle service simply skips the
      // setup; an idle service that is already enabled keeps its interval.
      IApplicationIdleService service = this.Services.Get<IApplicationIdleService>(false);
      if (service == null || service.Enabled)
        return;
      service.IdleInterval = 250;
      service.Enabled = true;
    }

    [OnActivated]
    public void OnShellWorkspaceActivated(object sender, WorkspaceEventArgs e)
    {
      IShellWorkspace shellWorkspace = sender as IShellWorkspace;
      if (shellWorkspace == null || shellWorkspace.ActionSourceHost == null)
        return;
      shellWorkspace.ActionSourceHost.IsActive = true;
    }

    [OnDeactivated]
    public void OnShellWorkspaceDeactivated(object sender, WorkspaceEventArgs e)
    {
      IShellWorkspace shellWorkspace = sender as IShellWorkspace;
      if (shellWorkspace == null || shellWorkspace.ActionSourceHost == null)
        return;
      shellWorkspace.ActionSourceHost.IsActive = false;
    }

    [OnClosing]
    public void OnShellWorkspaceClosing(object sender, WorkspaceCancelEventArgs e)
    {
    }

    [OnClosed]
    public void OnShellWorkspaceClosed(object sender, WorkspaceEventArgs e)
    {
      if (sender != this.shellWorkspace)
        return;
      // Only the shell stored by Run gets this far. Clearing the manager stops
      // OnApplicationHeartbeat from querying statuses once that shell is gone.
      this.actionManager = null;
      IApplicationIdleService service = this.Services.Get<IApplicationIdleService>(false);
      if (service == null || !service.Enabled)
        return;
      service.Enabled = false;
    }

    [OnCreated]
    public void OnShellWorkspaceCreated(object sender, WorkspaceEventArgs e)
    {
    }

    [OnHeartbeat(ThreadOption.UserInterface)]
    public void OnApplicationHeartbeat(object sender, IdleTimerEventArgs e)
    {
      if (this.actionManager == null)
        return;
      this.actionManager.QueryStatus();
    }

    protected override void OnRunStarted()
    {
      using (DmsRecorder.RecordScope(Reasons.Entering, Interface.OpCodes.KonfigToolWorkflowModule.MainWorkItem, "OnRunStarted", "PeldeRel.Configuration", this, new object[0]))
      {
        // Without an access controller, both the login check and the group check are skipped and
        // start-up goes on.
        ISaperionAccessController accessController = this.Services.Get<ISaperionAccessController>();
        if (accessController != null)
        {
          if (!accessController.UserLogin())
          {
            // Returning before base.OnRunStarted means a failed login never creates the content
            // work item.
            this.Services.Get<IPresentationManager>(true).CloseShell(this.shellWorkspace);
            return;
          }
          if (!accessController.IsCurrentUserMemberOfGroups())
          {
            // The user is shown message DMS90057 and the shell then closes; as with a failed
            // login, nothing further starts.
            this.Services.Get<IMessageManager>().Show("DMS90057");
            this.Services.Get<IPresentationManager>(true).CloseShell(this.shellWorkspace);
            return;
          }
        }
        // Security setup runs only outside an all-in-one installation and only when component
        // K0000150 reports a successful install. The security plug-in is loaded and activated only
        // if it is not already present.
        if (!this.Services.Get<IInstalledEnvironmentManager>().IsDmsAllInOne() && this.Services.Get<IEnvironmentManager>().GetComponent("K0000150").IsSuccessfullyInstalled())
        {
          IPlugInManager plugInManager = this.Services.Get<IPlugInManager>();
          if (!plugInManager.PlugIns.Contains("Torderel.Framework.Security"))
          {
            plugInManager.LoadPlugIn("Torderel.Framework.Security");
            plugInManager.ActivatePlugIns();
          }
          this.Services.Get<ISecurityManager>().ExtendPrincipal("K0000150", "", "1.0", AuthorizationEntryScope.Caller);
          // Code on this thread that reads Thread.CurrentPrincipal then gets the principal built
          // after ExtendPrincipal.
          Thread.CurrentPrincipal = this.Services.Get<ISecurityManager>().CreatePrincipal(true, true);
        }
        base.OnRunStarted();
        this.presentationManager.UpdatePresentations();
        this.Activate();
        // The content work item is added only after the base start, the presentation update and
        // activation, and it is run at once.
        ContentWorkItem contentWorkItem = this.WorkItems.AddNew<ContentWorkItem>("PeldeRel.Configuration.ContentWorkItem");
        contentWorkItem.Run();
      }
    }

    public void Run(IShellWorkspace shell)
    {
      using (DmsRecorder.RecordScope(Reasons.Entering, Interface.OpCodes.KonfigToolWorkflowModule.MainWorkItem, "Run", "PeldeRel.Configuration", this, new object[0]))
      {
        // The shell is stored before base.Run so that it is already set for start-up code such as
        // the CloseShell calls in OnRunStarted and for the Shell getter, which returns null until
        // then.
        this.shellWorkspace = shell;
        base.Run();
      }
    }

    IShellWorkspace IShellWorkItem.Shell
    {
      get
      {
        return this.shellWorkspace;
      }
    }

    void IShellWorkItem.Activate()
    {
      this.Activate();
    }
  }
}
