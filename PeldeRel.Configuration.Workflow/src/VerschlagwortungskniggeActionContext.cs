/*
 * Connects the menu actions of the keyword rule view to its work item. Each ActionTarget method
 * forwards to one work item method, and the ActionStatus method decides whether the copy action
 * may run. The work item is injected as a service dependency, and every method does nothing when
 * it is null.
 */
namespace PeldeRel.Configuration.Workflow
{
  using Torderel.Framework.ActionModel;
  using Torderel.Framework.ServiceModel;

  /// <summary>
  /// Stellt die Aktionen der Verschlagwortungsknigge bereit.
  /// </summary>
  [ActionContext("WorkItem")]
  public sealed class VerschlagwortungskniggeActionContext
  {
    #region Fields

    /// <summary>
    /// The reference to the work item.
    /// </summary>
    private readonly VerschlagwortungskniggeWorkItem workItem;

    #endregion

    #region Konstruktor

    /// <summary>
    /// Initializes a new instance of the <see cref="VerschlagwortungskniggeActionContext"/> class.
    /// </summary>
    /// <param name="workItem">The work item.</param>
    public VerschlagwortungskniggeActionContext([ServiceDependency] VerschlagwortungskniggeWorkItem workItem)
    {
      this.workItem = workItem;
    }

    #endregion

    #region Actions

    /// <summary>
    /// Ruft die Maske zum Eingeben von neue Schalgworteintraege auf.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditAction")]
    public void VerschlagwortungskniggeNewEdit()
    {
      if (this.workItem != null)
      {
        // New and edit share the same work item method: this action passes true and
        // EditBeschreibung passes false.
        this.workItem.VerschlagwortungskniggeNewEdit(true);
      }
    }

    /// <summary>
    /// Ruft die Maske zum Bearbeiten der Schalgworteintraege auf.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeEditRowAction")]
    public void EditBeschreibung()
    {
      if (this.workItem != null)
      {
        this.workItem.VerschlagwortungskniggeNewEdit(false);
      }
    }

    /// <summary>
    /// Kopiert die zuweisung und aufruf die Maske zum bearbeitung auf.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCopyAction")]
    public void CopyBeschreibung()
    {
      if (this.workItem != null)
      {
        // The copy action is enabled only while the ActionStatus overload below finds
        // OneSelectedRow true.
        this.workItem.VerschlagwortungskniggeCopy();
      }
    }

    /// <summary>
    /// Entfernt den ausgewählten Schlagworteintrag.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeDeleteAction")]
    public void DeleteBeschreibung()
    {
      if (this.workItem != null)
      {
        // Deleting the selected entry is left entirely to the work item; no selection check
        // happens here.
        this.workItem.VerschlagwortungskniggeDelete();
      }
    }

    /// <summary>
    /// Überprüft ob eine Beschreibung ausgewählt ist.
    /// </summary>
    /// <param name="status">CommandStatusQueryResult des Aufrufers.</param>
    [ActionStatus("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCopyAction")]
    public void CopyBeschreibung(CommandStatusQueryResult status)
    {
      if (this.workItem != null)
      {
        // Both CopyBeschreibung overloads use the same action id: the parameterless one runs the
        // action, and this one sets Executable from OneSelectedRow. Without a work item,
        // Executable keeps whatever value the caller passed in.
        status.Executable = this.workItem.OneSelectedRow();
      }
    }

    /// <summary>
    /// Startet die Prüfung der Verschlagwortungsknigge.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeRunCheck")]
    public void VerschlagwortungskniggeRunCheck()
    {
      if (this.workItem != null)
      {
        // Only forwards the action; the check itself is carried out by the work item.
        this.workItem.VerschlagwortungskniggeRunCheck();
      }
    }

    #endregion
  }
}
