/*
 * Serves the data quality tool's two requests during manual cleansing: the lookup rows behind the
 * client, order and case dropdowns, and the replacement values for a document once the user has
 * picked entries. Database work is delegated to a DeletedMandantDataBaseAccess that is created on
 * first use and reused. Order and case lookups depend on a client already having been chosen,
 * which is passed in under the key MANDANT_ID.
 */
using Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.Framework.WorkItemModel;
using System.Collections.Generic;
using System.Data;

namespace Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Business
{
  internal class DeletedMandantDataProvider
  {
    private DeletedMandantDataBaseAccess _dataBaseAccess;

    private DeletedMandantDataBaseAccess DataBaseAccess => _dataBaseAccess ?? (_dataBaseAccess = new DeletedMandantDataBaseAccess(WorkItem));

    private WorkItem WorkItem { get; set; }

    public DeletedMandantDataProvider(WorkItem workItem)
    {
      WorkItem = workItem;
    }

    internal DataSet ProvideDmsData(string property, string changedProperty, IDictionary<string, string> filledControls)
    {
      DataSet results = new DataSet();
      // Any other property name gets back a DataSet with no tables.
      switch (property)
      {
        case "MANDANT_ID":
          results.Tables.Add("Result");
          results.Tables[0].Columns.Add("MANDANT_ID");
          results.Tables[0].Columns.Add("MANDANT_NR");
          results.Tables[0].Columns.Add("MANDANT_BEZ");
          DataBaseAccess.FillClientDataSet(results);

          break;

        case "AUFTRAG_AJ_NR":
          results.Tables.Add("Result");
          results.Tables[0].Columns.Add("AUFTRAG_AJ_NR");
          results.Tables[0].Columns.Add("AUFTRAG_BEZ");
          // Without a chosen client id, the table keeps its columns but no rows, so the order
          // dropdown stays empty.
          if (filledControls.Keys.Contains("MANDANT_ID"))
            DataBaseAccess.FillOrderDataSet(results, filledControls["MANDANT_ID"]);
          break;

        case "RA_AKTEN_NR":
          results.Tables.Add("Result");
          results.Tables[0].Columns.Add("RA_AKTEN_NR");
          results.Tables[0].Columns.Add("RA_RUBRUM");
          // Same client dependency as the order list; the case list is empty until a client id has
          // been chosen.
          if (filledControls.Keys.Contains("MANDANT_ID"))
            DataBaseAccess.FillCaseDataSet(results, filledControls["MANDANT_ID"]);
          break;
      }

      return results;
    }

    public void ProvideProposedData(DQToolDocumentResult result, IDictionary<string, string> chosenValues)
    {
      // Archive documents can take a new client, order and case; receipt documents ("I_BELEG")
      // only a new client, matching the fields the cleanser offers for each type.
      if (result.DDCName == "I_ARCHIV")
      {
        if (chosenValues.ContainsKey("MANDANT_ID"))
        {
          DataBaseAccess.FillDocumentValues(result, chosenValues["MANDANT_ID"]);
        }
        if (chosenValues.ContainsKey("AUFTRAG_AJ_NR"))
        {
          DataBaseAccess.FillOrderValues(result, chosenValues["AUFTRAG_AJ_NR"]);
        }
        if (chosenValues.ContainsKey("RA_AKTEN_NR"))
        {
          DataBaseAccess.FillCaseValues(result, chosenValues["RA_AKTEN_NR"]);
        }
      }
      if (result.DDCName == "I_BELEG")
      {
        if (chosenValues.ContainsKey("MANDANT_ID"))
        {
          DataBaseAccess.FillDocumentValues(result, chosenValues["MANDANT_ID"]);
        }
      }
    }
  }
}
