/*
 * Maps the save and close view actions onto AblagestrukturNewEditRegisterWorkItem. The work item
 * is injected as a service dependency, and each action target forwards to it only when it is
 * present.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow
{
  /// <summary>
  /// ActionContext für die AblagestrukturNewEdit-SmartPart
  /// </summary>
  [ActionContext("WorkItem")]
  public sealed class AblagestrukturNewEditRegisterActionContext
  {
    /// <summary>
    /// WorkItem
    /// </summary>
    private readonly AblagestrukturNewEditRegisterWorkItem workItem;

    /// <summary>
    /// Initializes a new instance of the <see cref="AblagestrukturNewEditRegisterActionContext" /> class used as Action Context
    /// </summary>
    /// <param name="workItem">The parent work item.</param>
    public AblagestrukturNewEditRegisterActionContext([ServiceDependency] AblagestrukturNewEditRegisterWorkItem workItem)
    {
      // The injected work item is kept for the lifetime of this context and is the only target of
      // both actions.
      this.workItem = workItem;
    }

    /// <summary>
    /// Saves the changes.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterSaveChangesAction")]
    public void SaveChanges()
    {
      // A missing work item turns the save action into a no-op instead of throwing.
      if (this.workItem != null)
      {
        this.workItem.SaveChanges();
      }
    }

    /// <summary>
    /// Closes a the form.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterCloseAction")]
    public void CloseForm()
    {
      if (this.workItem != null)
      {
        // Closing goes through the work item, so its own termination handling applies.
        this.workItem.CloseForm();
      }
    }
  }
}
