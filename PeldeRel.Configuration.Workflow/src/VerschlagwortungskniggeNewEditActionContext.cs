/*
 * Connects the save and close actions of the keyword rule input form to its work item. Each action
 * forwards to one work item method and does nothing when no work item was injected.
 */
namespace PeldeRel.Configuration.Workflow
{
  using Torderel.Framework.ActionModel;
  using Torderel.Framework.ServiceModel;

  /// <summary>
  /// Stellt die Aktionen der Eingabemaske der Verschlagwortungsknigge bereit.
  /// </summary>
  [ActionContext("WorkItem")]
  public sealed class VerschlagwortungskniggeNewEditActionContext
  {
    #region Fields

    /// <summary>
    /// The reference to the work item.
    /// </summary>
    private readonly VerschlagwortungskniggeNewEditWorkItem workItem;

    #endregion

    #region Konstruktor

    /// <summary>
    /// Initializes a new instance of the <see cref="VerschlagwortungskniggeNewEditActionContext"/> class.
    /// </summary>
    /// <param name="workItem">The work item.</param>
    public VerschlagwortungskniggeNewEditActionContext([ServiceDependency] VerschlagwortungskniggeNewEditWorkItem workItem)
    {
      this.workItem = workItem;
    }

    #endregion

    #region Actions

    /// <summary>
    /// Methode zum Eintragen in der Datenbank.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditSaveAction")]
    public void SaveChanges()
    {
      if (this.workItem != null)
      {
        // Saving is left entirely to the work item; this context adds no check of its own.
        this.workItem.SaveChanges();
      }
    }

    /// <summary>
    /// Abbruch der Eingabe.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditCloseAction")]
    public void CloseForm()
    {
      if (this.workItem != null)
      {
        // Closing calls only CloseForm and never SaveChanges, so any unsaved input is handled by
        // the work item alone.
        this.workItem.CloseForm();
      }
    }

    #endregion
  }
}
