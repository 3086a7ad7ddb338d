/*
 * Binds the save-global-settings action key to the global settings work item: the status handler
 * always marks the action executable, and the target forwards to SaveGlobalSettings.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  [ActionContext("WorkItem")]
  public class GlobalSettingsActionContext
  {
    private readonly GlobalSettingsWorkItem workItem;

    [InjectionConstructor]
    public GlobalSettingsActionContext([Dependency] GlobalSettingsWorkItem workItem)
    {
      this.workItem = workItem;
    }

    [ActionStatus("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveGlobalSettings")]
    public void SaveGlobalSettings(CommandStatusQueryResult status)
    {
      // A null status is skipped; no condition here ever disables saving.
      if (status != null) status.Executable = true;
    }

    [ActionTarget("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveGlobalSettings")]
    public void SaveGlobalSettings()
    {
      workItem.SaveGlobalSettings();
    }
  }
}
