/*
 * Forwards the save and close commands of the new-profile step to their own work item type, which
 * is separate from the standard office-integration work item. The two handlers do nothing beyond
 * the call, so saving and closing behave exactly as that work item's methods do.
 */
using PeldeRel.Configuration.Workflow.OfficeIntegration;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow.OfficeIntegration
{
  /// <summary>
  /// Provides workflow module actions in an object-oriented way.
  /// </summary>
  [ActionContext("WorkItem")]
  public sealed class OfficeIntegrationStandardNewProfileActionContext
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="OfficeIntegrationStandardNewProfileActionContext"/> class.
    /// </summary>
    /// <param name="workItem">The current workItem</param>
    public OfficeIntegrationStandardNewProfileActionContext(
      [ServiceDependency] OfficeIntegrationStandardNewProfileWorkItem workItem)
    {
      // Kept without a null check, so a missing dependency surfaces only when Save or Close is
      // invoked.
      this.workItem = workItem;
    }


    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileSaveAction")]
    public void Save()
    {
      this.workItem.SaveNewProfile();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileCloseAction")]
    public void Close()
    {
      this.workItem.Close();
    }

    private readonly OfficeIntegrationStandardNewProfileWorkItem workItem;
  }
}
