/*
 * Turns each deleted-client issue into one document result that the data quality tool shows as an
 * editable "verify" issue. CleanDeletedMandantIssues walks the issues in order and, for each,
 * builds a validation item, fills its IncorrectData with the document's current values, then wraps
 * it with the document's identifiers. Every issue gets the client fields, and archive documents
 * (DdcName "I_ARCHIV") also get cost centre, partner, order and case fields plus two dropdowns.
 * The keys and value columns used here are the same column names that
 * DeletedMandantDataProvider.ProvideDmsData returns, so the dropdowns can show its lookup rows.
 */
using Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.WorkItemModel;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Business
{
  internal class DeletedMandantCleanser
  {
    private IDQToolSystemManager _systemManager;

    private WorkItem WorkItem { get; set; }

    /// <summary>
    /// Resolved from the work item's services on first use and cached, so the two install checks
    /// below do not look the service up again.
    /// </summary>
    private IDQToolSystemManager SystemManager => _systemManager ?? (_systemManager = WorkItem.Services.Get<IDQToolSystemManager>());

    public DeletedMandantCleanser(WorkItem workItem)
    {
      WorkItem = workItem;
    }

    public IList<DQToolDocumentResult> CleanDeletedMandantIssues(IList<DeletedMandantIssueItem> issues)
    {
      // One result per issue, in the same order as the input; an empty input list gives an empty
      // result list.
      IList<DQToolDocumentResult> validationResults = new List<DQToolDocumentResult>();
      foreach (DeletedMandantIssueItem issueItem in issues)
      {
        // Each issue gets its own fresh validation item carrying the same fixed message.
        DQToolValidationItem validationItem = DQToolValidationItem.CreateNewDQToolValidationItem("Mandant ist gelöscht", DQToolValidationType.Verify);
        MapFieldsToBeCleanedToValidation(validationItem, issueItem);
        DQToolDocumentResult documentResult = MapIssueToDocumentResult(validationItem, issueItem);
        validationResults.Add(documentResult);
      }

      return validationResults;
    }

    private void MapFieldsToBeCleanedToValidation(DQToolValidationItem validation, DeletedMandantIssueItem issueItem)
    {
      //the order dropdown is readonly if EO Comfort is installed, the case dropdown if only Phantasy is installed
      bool orderDropdownReadOnly = SystemManager.IsEoComfortInstalled();
      // Worked cases: with both products installed, the order dropdown is read-only and the case
      // dropdown stays editable; with neither installed, both stay editable.
      bool caseDropdownReadOnly = !SystemManager.IsEoComfortInstalled() && SystemManager.IsPhantasyInstalled();

      if (!string.IsNullOrEmpty(issueItem.ClientNumber.ToString()))
      {
        DQToolPropertyItem clientNumberProperty = DQToolPropertyItem.CreatePropertyItem("Mandantennummer:", issueItem.ClientNumber.ToString(), true, DQToolPreallocationMode.NoPreallocation, true, 1, true, true, false);
        // The client dropdown lists number and name, but its ValueColumn is MANDANT_ID, so the
        // chosen value is the client id; ProvideProposedData and the order and case lookups all
        // read it under that key.
        clientNumberProperty.VisibleColumnsInManualCleansingDropDown.Add("MANDANT_NR");
        clientNumberProperty.VisibleColumnsInManualCleansingDropDown.Add("MANDANT_BEZ");
        clientNumberProperty.ValueColumn = "MANDANT_ID";
        validation.ValidationType = DQToolValidationType.Verify;
        validation.IncorrectData.Add("MANDANT_NR", clientNumberProperty);
        // The name, id and group are not shown as dropdowns; they hold the document's current
        // values for the selected client row.
        validation.IncorrectData.Add("MANDANT_BEZ", DQToolPropertyItem.CreatePropertyItem("MANDANT_BEZ", issueItem.ClientNotation, false));
        validation.IncorrectData.Add("MANDANT_ID", DQToolPropertyItem.CreatePropertyItem("MANDANT_ID", issueItem.ClientId, false));
        validation.IncorrectData.Add("MANDANT_GRUPPE", DQToolPropertyItem.CreatePropertyItem("MANDANT_GRUPPE", issueItem.ClientGroup, false));

        // Only archive documents carry the extra fields and the order and case dropdowns; for any
        // other DdcName the issue offers only the client fields.
        if (issueItem.DdcName == "I_ARCHIV")
        {
          validation.IncorrectData.Add("KZL_NL_BEZ", DQToolPropertyItem.CreatePropertyItem("KZL_NL_BEZ", issueItem.KzlNlBez, false));
          validation.IncorrectData.Add("KZL_NL_NR", DQToolPropertyItem.CreatePropertyItem("KZL_NL_NR", issueItem.KzlNlNr, false));
          validation.IncorrectData.Add("KZL_NL_ID", DQToolPropertyItem.CreatePropertyItem("KZL_NL_ID", issueItem.KzlNlId, false));
          validation.IncorrectData.Add("KZL_KST_BEZ", DQToolPropertyItem.CreatePropertyItem("KZL_KST_BEZ", issueItem.KzlKstBez, false));
          validation.IncorrectData.Add("KZL_KST_ID", DQToolPropertyItem.CreatePropertyItem("KZL_KST_ID", issueItem.KzlKstId, false));
          validation.IncorrectData.Add("KZL_KST_NR", DQToolPropertyItem.CreatePropertyItem("KZL_KST_NR", issueItem.KzlKstNr, false));
          validation.IncorrectData.Add("RA_PARTNER", DQToolPropertyItem.CreatePropertyItem("RA_PARTNER", issueItem.RaPartner, false));
          validation.IncorrectData.Add("RA_SB", DQToolPropertyItem.CreatePropertyItem("RA_SB", issueItem.RaSb, false));
          validation.IncorrectData.Add("RA_SB_NR", DQToolPropertyItem.CreatePropertyItem("RA_SB_NR", issueItem.RaSbNr, false));
          validation.IncorrectData.Add("KZL_SACHGEBIET_BEZ", DQToolPropertyItem.CreatePropertyItem("KZL_SACHGEBIET_BEZ", issueItem.KzlSgBez, false));
          validation.IncorrectData.Add("KZL_SG_ID", DQToolPropertyItem.CreatePropertyItem("KZL_SG_ID", issueItem.KzlSgId, false));
          validation.IncorrectData.Add("KZL_SG_NR", DQToolPropertyItem.CreatePropertyItem("KZL_SG_NR", issueItem.KzlSgNr, false));
          validation.IncorrectData.Add("KZL_UNTERNEHMEN_BEZ", DQToolPropertyItem.CreatePropertyItem("KZL_UNTERNEHMEN_BEZ", issueItem.KzlUntBez, false));
          validation.IncorrectData.Add("KZL_UNT_ID", DQToolPropertyItem.CreatePropertyItem("KZL_UNT_ID", issueItem.KzlUntId, false));
          validation.IncorrectData.Add("KZL_UNT_NR", DQToolPropertyItem.CreatePropertyItem("KZL_UNT_NR", issueItem.KzlUntNr, false));
          validation.IncorrectData.Add("RA_PROJEKT_NR", DQToolPropertyItem.CreatePropertyItem("RA_PROJEKT_NR", issueItem.RaProjektNr, false));

          //create dropdown items
          DQToolPropertyItem orderAjNrProperty = DQToolPropertyItem.CreatePropertyItem("Auftragsnummer:", issueItem.AuftragAjNr, orderDropdownReadOnly, DQToolPreallocationMode.NoPreallocation, false, 3);
          orderAjNrProperty.VisibleColumnsInManualCleansingDropDown.Add("AUFTRAG_AJ_NR");
          orderAjNrProperty.VisibleColumnsInManualCleansingDropDown.Add("AUFTRAG_BEZ");
          // The value column equals the dictionary key, so a chosen order comes back under
          // AUFTRAG_AJ_NR, which is the key ProvideProposedData checks.
          orderAjNrProperty.ValueColumn = "AUFTRAG_AJ_NR";
          validation.IncorrectData.Add("AUFTRAG_AJ_NR", orderAjNrProperty);
          validation.IncorrectData.Add("AUFTRAG_BEZ", DQToolPropertyItem.CreatePropertyItem("AUFTRAG_BEZ", issueItem.AuftragBez, false));

          // Same pattern as the order dropdown, using the case read-only flag and the case number
          // as both key and value column.
          DQToolPropertyItem caseNrProperty = DQToolPropertyItem.CreatePropertyItem("Aktennummer:", issueItem.RaAktenNr, caseDropdownReadOnly, DQToolPreallocationMode.NoPreallocation, false, 2);
          caseNrProperty.VisibleColumnsInManualCleansingDropDown.Add("RA_AKTEN_NR");
          caseNrProperty.ValueColumn = "RA_AKTEN_NR";
          validation.IncorrectData.Add("RA_AKTEN_NR", caseNrProperty);
          validation.IncorrectData.Add("RA_RUBRUM", DQToolPropertyItem.CreatePropertyItem("RA_RUBRUM", issueItem.RaRubrum, false));
          validation.IncorrectData.Add("RA_REFERAT", DQToolPropertyItem.CreatePropertyItem("RA_REFERAT", issueItem.RaReferat, false));
          validation.IncorrectData.Add("RA_AZ", DQToolPropertyItem.CreatePropertyItem("RA_AZ", issueItem.RaAz, false));
          validation.IncorrectData.Add("RA_AKTEN_GUID", DQToolPropertyItem.CreatePropertyItem("RA_AKTEN_GUID", issueItem.RaAktenGuid, false));
          validation.IncorrectData.Add("PERSONAL_NR", DQToolPropertyItem.CreatePropertyItem("PERSONAL_NR", issueItem.PersonalNr, false));
          validation.IncorrectData.Add("PERSONAL_NAME", DQToolPropertyItem.CreatePropertyItem("PERSONAL_NAME", issueItem.PersonalName, false));
        }
      }
    }

    private DQToolDocumentResult MapIssueToDocumentResult(DQToolValidationItem validation, DeletedMandantIssueItem issueItem)
    {
      // int.Parse throws if the PlugInId resource is not an integer string.
      return DQToolDocumentResult.CreateNewDocumentResult(issueItem.Xxsysid, issueItem.Xhdoc, issueItem.DdcName, issueItem.Uid,
          false, validation, int.Parse(Resources.PlugInId), Resources.ProtocolPluginText, issueItem.DocumentNumber);
    }
  }
}
