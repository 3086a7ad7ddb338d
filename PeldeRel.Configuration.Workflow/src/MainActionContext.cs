/*
 * Handles application-wide actions for the shell. Exiting closes the shell workspace captured at
 * construction, saving settings is passed on to the work item, and one status handler hides and
 * disables every tree command in this context.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow
{
  [ActionContext("Application")]
  public sealed class MainActionContext
  {
    private readonly UIWorkItem workItem;
    private readonly IShellWorkspace shellWorkspace;

    [InjectionConstructor]
    public MainActionContext([ServiceDependency] UIWorkItem workItem, [ServiceDependency] IShellWorkItem shellWorkItem)
    {
      this.workItem = workItem;
      // The shell is read only once, here, so FileExit closes whichever shell the shell work item
      // held when this context was built.
      this.shellWorkspace = shellWorkItem.Shell;
    }

    [ActionTarget("File.Exit")]
    public void FileExit()
    {
      this.workItem.Services.Get<IPresentationManager>(true).CloseShell(this.shellWorkspace);
    }

    [ActionTarget("PeldeRel.Configuration.SaveSettings")]
    public void SaveSettings()
    {
      ((ContentWorkItem) this.workItem).SaveSettings();
    }

    [ActionStatus("Tree.NewFolder")]
    [ActionStatus("Tree.NewLeaf")]
    [ActionStatus("Tree.Rename")]
    [ActionStatus("Tree.CopyTo")]
    [ActionStatus("Tree.MoveTo")]
    [ActionStatus("Tree.Cut")]
    [ActionStatus("Tree.Copy")]
    [ActionStatus("Tree.Paste")]
    [ActionStatus("Tree.MoveUp")]
    [ActionStatus("Tree.MoveDown")]
    [ActionStatus("Tree.Settings")]
    [ActionStatus("Tree.Reset")]
    [ActionStatus("Tree.Hide")]
    [ActionStatus("Tree.VisibilityDialog")]
    [ActionStatus("Tree.Delete")]
    public void DisableTreeCommands(CommandStatusQueryResult status)
    {
      // Both flags are cleared for every tree command listed above, so none of them can be shown
      // or run while this handler answers.
      status.Executable = false;
      status.Visible = false;
    }
  }
}
