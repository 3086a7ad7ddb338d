/*
 * Runs the deleted-client check once and returns the plug-in status. Execute reads archive issues
 * and then receipt issues from the database, has the cleanser turn them into document results, and
 * files each result under the DeletedMandant analysis step before building that step's issue
 * groups. The status object passed to the constructor is shared: the database reads receive it,
 * and it is marked completed and returned at the end.
 */
using Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.WorkItemModel;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Business
{
  internal class DeletedMandantManager
  {
    private IDQToolIssueDocumentHolderService _issueDocumentHolderService;
    private DeletedMandantDataBaseAccess _dataBaseAccess;
    private DeletedMandantCleanser _cleanser;

    private WorkItem WorkItem { get; set; }

    private DQToolPlugInStatus Status { get; set; }

    private IDQToolIssueDocumentHolderService IssueDocumentHolder => _issueDocumentHolderService ??
                                                                     (_issueDocumentHolderService = WorkItem.Services.Get<IDQToolIssueDocumentHolderService>());

    private DeletedMandantDataBaseAccess DataBaseAccess => _dataBaseAccess ?? (_dataBaseAccess = new DeletedMandantDataBaseAccess(WorkItem));

    private DeletedMandantCleanser Cleanser => _cleanser ?? (_cleanser = new DeletedMandantCleanser(WorkItem));

    public DeletedMandantManager(WorkItem workItem, DQToolPlugInStatus status)
    {
      WorkItem = workItem;
      Status = status;
    }

    public DQToolPlugInStatus Execute()
    {
      try
      {
        List<DeletedMandantIssueItem> issues = DataBaseAccess.ReadDeletedMandantIssueDocuments(Status);
        // Receipt issues are appended after archive issues, so archive results are added first.
        issues.AddRange(DataBaseAccess.ReadDeletedBelegMandantIssueItems(Status));

        IList<DQToolDocumentResult> validationResults = Cleanser.CleanDeletedMandantIssues(issues);
        foreach (DQToolDocumentResult validationResult in validationResults)
        {
          IssueDocumentHolder.AddIssueDocument((int)DataAnalysisStepType.DeletedMandant, validationResult);
        }

        // Runs only after every result has been added, so the groups cover the whole run.
        IssueDocumentHolder.CreateIssueGroups((int)DataAnalysisStepType.DeletedMandant);
      }
      catch (DQPlugInException ex)
      {
        // Only DQPlugInException is caught and wrapped. Any other exception propagates unchanged,
        // and in both cases the status is never marked completed.
        throw new DQPlugInException(@"Error while executing dataanalysis check inner exception", ex);
      }

      //finally, mark plugin as completed
      Status.IsCompleted = true;
      // Returns the same status instance that was passed in, now marked complete. This is reached
      // only when no exception was thrown.
      return Status;
    }

  }
}
