/*
 * Routes the stamp actions to StempelverwaltungWorkItem and decides when they may run. New, edit,
 * read and delete calls are forwarded unless the work item is missing. Edit and delete depend on
 * the entry selected in the work item's state and on admin-group membership, and new depends on
 * the work item's Trafo flags.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow
{
  [ActionContext("WorkItem")]
  public sealed class StempelverwaltungActionContext
  {
    private readonly StempelverwaltungWorkItem workItem;

    public StempelverwaltungActionContext([ServiceDependency] StempelverwaltungWorkItem workItem)
    {
      this.workItem = workItem;
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiNewAction")]
    public void StempelNew()
    {
      // With no work item injected, the action does nothing.
      if (this.workItem == null)
        return;
      this.workItem.AddStempel();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiEditAction")]
    public void StempelEdit()
    {
      if (this.workItem == null)
        return;
      this.workItem.EditStempel();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.StempelverwaltungReadNewAction")]
    public void ReadNew()
    {
      if (this.workItem == null)
        return;
      this.workItem.ReadNew();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.StempelverwaltungDeleteAction")]
    public void DeleteStempel()
    {
      if (this.workItem == null)
        return;
      this.workItem.DeleteStempel();
    }

    [ActionStatus("PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiEditAction")]
    public void StempelEdit(CommandStatusQueryResult status)
    {
      // Returning early leaves the status as it was rather than setting it.
      if (this.workItem == null)
        return;
      Interface.Services.ISaperionAccessController service = this.workItem.Services.Get<Interface.Services.ISaperionAccessController>();
      if (service != null)
      {
        // The selected entry is read from the work item's State; anything that is not an IStempel
        // counts as no selection.
        Interface.Business.IStempel selectedStempel = this.workItem.State["PeldeRel.Configuration.StempelSelectedEntry"] as Interface.Business.IStempel;
        // A selected entry whose Gueltigkeit is not 0 and whose GueltigkeitText is not "mehrere
        // Benutzer" can be edited by anyone. Every other case, including no selection, needs
        // membership in the admin group.
        if (selectedStempel != null && selectedStempel.Gueltigkeit != 0 && selectedStempel.GueltigkeitText != "mehrere Benutzer")
        {
          status.Executable = true;
          return;
        }
        status.Executable = service.IsCurrentUserMemberOfAdminGroup();
      }
      else
        status.Executable = false;
    }

    [ActionStatus("PeldeRel.Configuration.Presentation.StempelverwaltungDeleteAction")]
    public void DeleteStempel(CommandStatusQueryResult status)
    {
      if (this.workItem == null)
        return;
      Interface.Services.ISaperionAccessController service = this.workItem.Services.Get<Interface.Services.ISaperionAccessController>();
      if (service != null)
      {
        Interface.Business.IStempel selectedStempel = this.workItem.State["PeldeRel.Configuration.StempelSelectedEntry"] as Interface.Business.IStempel;
        // This is the same rule as for editing, so edit and delete are enabled under the same
        // conditions for the same selection.
        if (selectedStempel != null && selectedStempel.Gueltigkeit != 0 && selectedStempel.GueltigkeitText != "mehrere Benutzer")
        {
          status.Executable = true;
          return;
        }
        status.Executable = service.IsCurrentUserMemberOfAdminGroup();
      }
      else
        status.Executable = false;
    }

    [ActionStatus("PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiNewAction")]
    public void StempelNew(CommandStatusQueryResult status)
    {
      if (this.workItem == null)
        return;
      // Executable is false only when Trafo is not running and TrafoStempelPassed is false. For
      // example, a running Trafo gives true, and a stopped Trafo with TrafoStempelPassed true also
      // gives true.
      if (!this.workItem.TrafoIsRunning)
      {
        if (this.workItem.TrafoStempelPassed)
          status.Executable = true;
        else
          status.Executable = false;
      }
      else
        status.Executable = true;
    }
  }
}
