/*
 * Routes each command to the standard office-integration work item and does nothing else. Every
 * handler is a one-line pass-through, so all validation, state and user interaction happen inside
 * the work item. The work item arrives through the constructor and is kept in one read-only field
 * that every handler shares. Commands come in families, each spread over profile kinds: new and
 * delete over five kinds (Add, Archive, ArchiveMail, Insert, Query), user access over four, and
 * copy over two.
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
  public sealed class OfficeIntegrationStandardActionContext
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="OfficeIntegrationStandardActionContext"/> class.
    /// </summary>
    /// <param name="workItem">The current workItem</param>
    public OfficeIntegrationStandardActionContext([ServiceDependency] OfficeIntegrationStandardWorkItem workItem)
    {
      // The constructor stores the injected work item with no null check, so a missing dependency
      // first shows up as a NullReferenceException when a handler runs.
      this.workItem = workItem;
    }

    /// <summary>
    /// Handler names and work item names differ here: NewProfileX calls NewProfileNameX. Search by
    /// the work item name when tracing what a new-profile command actually does.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileAdd")]
    public void NewProfileAdd()
    {
      this.workItem.NewProfileNameAdd();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileArchive")]
    public void NewProfileArchive()
    {
      this.workItem.NewProfileNameArchive();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileArchiveMail")]
    public void NewProfileArchiveMail()
    {
      this.workItem.NewProfileNameArchiveMail();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileInsert")]
    public void NewProfileInsert()
    {
      this.workItem.NewProfileNameInsert();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileQuery")]
    public void NewProfileQuery()
    {
      this.workItem.NewProfileNameQuery();
    }

    /// <summary>
    /// Delete handlers cover the same five profile kinds as the new-profile handlers, and each one
    /// maps one-to-one onto a same-named work item method.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileAdd")]
    public void DeleteProfileAdd()
    {
      this.workItem.DeleteProfileAdd();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileArchive")]
    public void DeleteProfileArchive()
    {
      this.workItem.DeleteProfileArchive();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileArchiveMail")]
    public void DeleteProfileArchiveMail()
    {
      this.workItem.DeleteProfileArchiveMail();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileInsert")]
    public void DeleteProfileInsert()
    {
      this.workItem.DeleteProfileInsert();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileQuery")]
    public void DeleteProfileQuery()
    {
      this.workItem.DeleteProfileQuery();
    }

    /// <summary>
    /// User access exists only for Archive, Add, Insert and Query, with no ArchiveMail variant. The
    /// target strings also leave out the word Open that the method names carry.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationArchiveUserAccess")]
    public void OpenArchiveUserAccess()
    {
      this.workItem.OpenArchiveUserAccess();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationAddUserAccess")]
    public void OpenAddUserAccess()
    {
      this.workItem.OpenAddUserAccess();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationInsertUserAccess")]
    public void OpenInsertUserAccess()
    {
      this.workItem.OpenInsertUserAccess();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationQueryUserAccess")]
    public void OpenQueryUserAccess()
    {
      this.workItem.OpenQueryUserAccess();
    }

    /// <summary>
    /// Reset and field mapping carry no profile kind, so any choice of profile or scope has to come
    /// from the work item's own state.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationResetStandard")]
    public void ResetStandard()
    {
      this.workItem.ResetStandard();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationOpenFieldMapping")]
    public void OpenFieldMapping()
    {
      this.workItem.OpenFieldMapping();
    }

    /// <summary>
    /// Copy is wired only for Archive and ArchiveMail profiles, so the other three kinds have no
    /// copy command here.
    /// </summary>
    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationCopyProfileArchive")]
    public void CopyProfileArchive()
    {
      this.workItem.CopyProfileArchive();
    }

    [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationCopyProfileArchiveMail")]
    public void CopyProfileArchiveMail()
    {
      this.workItem.CopyProfileArchiveMail();
    }

    /// <summary>
    /// Assigned once in the constructor and never replaced, so every handler acts on the same work
    /// item instance for the life of this context.
    /// </summary>
    private readonly OfficeIntegrationStandardWorkItem workItem;
  }
}
