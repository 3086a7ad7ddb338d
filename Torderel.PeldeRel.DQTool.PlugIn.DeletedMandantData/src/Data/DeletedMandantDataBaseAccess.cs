/*
 * Finds receipt rows in I_BELEG and archive rows in I_ARCHIV whose client is missing from
 * N_MANDANT, one document-number window at a time, and turns each row into a
 * DeletedMandantIssueItem. Other methods fill caller-supplied DataSets with clients, and with a
 * client's cases and orders, to offer as choices. Once a value is chosen, FillDocumentValues,
 * FillCaseValues and FillOrderValues write replacement values into a result's ProposedData.
 * FillDocumentValues clears that data first, so it has to run before the other two. All SQL runs
 * on the connection and transaction of the shared connection manager, and both services are looked
 * up lazily from the WorkItem.
 */
using System;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Business;

namespace Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Data
{
    /// <summary>
    /// Holds only the WorkItem and two cached services, and keeps no query results between calls.
    /// </summary>
    class DeletedMandantDataBaseAccess
    {
        /// <summary>
        /// Both fields stay null until their property is first read. From then on they hold the
        /// service found in WorkItem.Services for the life of this object.
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;
        private IDmsDataModelAccessService _dataModelAccessService;

        private IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                // The service is looked up on first use, not in the constructor, so building this
                // object needs only the WorkItem. If the lookup returns null, the field stays null
                // and the next read tries again.
                if(_dataModelConnectionManager == null)
                    _dataModelConnectionManager = WorkItem.Services.Get<IDmsDataModelConnectionManager>();
                return _dataModelConnectionManager;
            }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                // Uses the same lazy, cached lookup as DataModelConnectionManager. Only the
                // Fill*Values methods and GetCostCentre use this service.
                if(_dataModelAccessService == null)
                    _dataModelAccessService = WorkItem.Services.Get<IDmsDataModelAccessService>();
                return _dataModelAccessService;
            }
        }

        private WorkItem WorkItem { get; }

        /// <summary>
        /// The WorkItem has to provide both services before any query or fill method runs, because
        /// each of them reaches the services through the lazy properties.
        /// </summary>
        public DeletedMandantDataBaseAccess(WorkItem workItem)
        {
            WorkItem = workItem;
        }

        /// <summary>
        /// Returns receipts whose MANDANT_ID has no match in N_MANDANT. Only rows with
        /// SYSINDEXSTATE below 65000 count, and only within the BELEG_NR window that
        /// ReadIssuesFromDb binds.
        /// </summary>
        public IList<DeletedMandantIssueItem> ReadDeletedBelegMandantIssueItems(DQToolPlugInStatus status)
        {
            const string sqlCommand = "SELECT XHDOC,\r\n\t                               XXSYSID,\r\n\t                               UNIQUE_DOK_ID,\r\n\t                               BELEG_NR,\r\n\t                               MANDANT_ID,\r\n\t                               MANDANT_NR,\r\n\t                               MANDANT_BEZ,\r\n\t                               MANDANT_GRUPPE,\r\n\t                               SYSINDEXSTATE\r\n\t\t                             FROM I_BELEG\r\n\t\t                             WHERE MANDANT_ID  NOT IN (SELECT MANDANT_ID FROM N_MANDANT) AND\r\n\t\t\t\t                            SYSINDEXSTATE < 65000 AND\r\n\t\t\t\t                            BELEG_NR >= @docFrom AND BELEG_NR <= @docTo";
            return ReadIssuesFromDb(sqlCommand, status, "I_BELEG");
        }

        /// <summary>
        /// Archive rows are matched on MANDANT_NR, not MANDANT_ID, and must also have no case
        /// number and no order number. ISNULL(...,'') treats NULL and empty text alike, so a
        /// document already linked to a case or order is left out.
        /// </summary>
        public List<DeletedMandantIssueItem> ReadDeletedMandantIssueDocuments(DQToolPlugInStatus status)
        {
            const string sqlCommand = "SELECT  XXSYSID,\r\n\t\t                            XHDOC,\r\n\t\t                            UNIQUE_DOK_ID,\r\n\t\t                            DOKU_NR, \r\n\t\t                            MANDANT_ID, \r\n\t\t                            MANDANT_BEZ, \r\n\t\t                            MANDANT_NR, \r\n\t\t                            MANDANT_GRUPPE,\r\n\t\t                            KZL_NL_BEZ,\r\n\t\t                            KZL_NL_NR ,\r\n\t\t                            KZL_NL_ID ,\r\n\t\t                            KZL_KST_BEZ,\r\n\t\t                            KZL_KST_ID ,\r\n\t\t                            KZL_KST_NR ,\r\n\t\t                            RA_PARTNER,\r\n\t\t                            RA_SB     ,\r\n\t\t                            RA_SB_NR  ,\r\n\t\t                            KZL_SACHGEBIET_BEZ ,\r\n\t\t                            KZL_SG_ID,\r\n\t\t                            KZL_SG_NR ,\r\n\t\t                            KZL_UNTERNEHMEN_BEZ,\r\n\t\t                            KZL_UNT_ID,\r\n\t\t                            KZL_UNT_NR,\r\n\t\t                            RA_PROJEKT_NR,\r\n\t\t                            AUFTRAG_AJ_NR,\r\n\t\t                            AUFTRAG_BEZ,\r\n\t\t                            RA_AKTEN_NR,\r\n\t\t                            RA_RUBRUM,\r\n\t\t                            RA_REFERAT,\r\n\t\t                            RA_AZ,\r\n\t\t                            RA_AKTEN_GUID,\r\n                                    PERSONAL_NR,\r\n                                    PERSONAL_NAME,\r\n\t\t                            SYSINDEXSTATE FROM I_ARCHIV\r\n\t\t                            WHERE MANDANT_NR NOT IN (SELECT MANDANT_NR FROM N_MANDANT) AND SYSINDEXSTATE < 65000 \r\n                                    AND ISNULL(RA_AKTEN_NR,'') = '' AND ISNULL(AUFTRAG_AJ_NR, '') = '' AND\r\n\t\t\t\t                    DOKU_NR >= @docFrom AND DOKU_NR <= @docTo";
            return ReadIssuesFromDb(sqlCommand, status, "I_ARCHIV");
        }

        /// <summary>
        /// Runs either query for one package of document numbers and maps every row. The ddc
        /// argument picks the mapper: "I_BELEG" gives receipt items, and any other value gives
        /// archive items. The name passed must therefore match the columns the query selects.
        /// </summary>
        private List<DeletedMandantIssueItem> ReadIssuesFromDb(string sqlCommand, DQToolPlugInStatus status,
            string ddc)
        {
            var deletedItemList = new List<DeletedMandantIssueItem>();
            // The command is given the handler's connection and transaction, so the read runs
            // inside that transaction rather than on a separate connection.
            using(var command = new SqlCommand(sqlCommand,
                DataModelConnectionManager.GetConnectionHandler().SqlConnection,
                DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
            {
                // The timeout is in seconds, so one package may run up to ten minutes before
                // SqlClient aborts it.
                command.CommandTimeout = 600;
                // The window is inclusive at both ends and starts just after the current position.
                // With CurrentDocumentPosition 200 and PackageSize 100, the query covers numbers
                // 201 to 300. If the position then advances by PackageSize, the next window starts
                // at 301.
                command.Parameters.AddWithValue("@docFrom", status.CurrentDocumentPosition + 1);
                command.Parameters.AddWithValue("@docTo", status.CurrentDocumentPosition + status.PackageSize);
                using(var reader = command.ExecuteReader(CommandBehavior.Default))
                    while(reader.Read())
                        if(ddc == "I_BELEG")
                        {
                            deletedItemList.Add(CreateBelegIssueItems(reader));
                        }
                        else
                        {
                            deletedItemList.Add(CreateArchivIssueItems(reader));
                        }
            }

            return deletedItemList;
        }

        /// <summary>
        /// Receipt rows carry only the client columns, so this uses the short constructor and fixes
        /// the table name to I_BELEG. Numeric columns are read as text and parsed to int.
        /// </summary>
        private DeletedMandantIssueItem CreateBelegIssueItems(SqlDataReader reader)
        {
            return new DeletedMandantIssueItem(reader["XHDOC"].ToString(), int.Parse(reader["XXSYSID"].ToString()),
                reader["UNIQUE_DOK_ID"].ToString(), int.Parse(reader["MANDANT_NR"].ToString()),
                reader["MANDANT_ID"].ToString(), reader["MANDANT_BEZ"].ToString(),
                int.Parse(reader["BELEG_NR"].ToString()), "I_BELEG", reader["MANDANT_GRUPPE"].ToString());
        }
        /// <summary>
        /// Passes every archive column to the long constructor. The argument position, not the
        /// column name, decides which field gets each value. A column added to the SELECT must
        /// therefore also be placed here at the matching position.
        /// </summary>
        private DeletedMandantIssueItem CreateArchivIssueItems(SqlDataReader reader)
        {
            return new DeletedMandantIssueItem(reader["XHDOC"].ToString(), int.Parse(reader["XXSYSID"].ToString()),
                reader["UNIQUE_DOK_ID"].ToString(), int.Parse(reader["MANDANT_NR"].ToString()),
                reader["MANDANT_ID"].ToString(), reader["MANDANT_BEZ"].ToString(),
                int.Parse(reader["DOKU_NR"].ToString()), "I_ARCHIV", 
                reader["MANDANT_GRUPPE"].ToString(), reader["KZL_NL_BEZ"].ToString(),
                reader["KZL_NL_ID"].ToString(), reader["KZL_NL_NR"].ToString(),
                reader["KZL_KST_NR"].ToString(), reader["KZL_KST_ID"].ToString(),
                reader["KZL_KST_BEZ"].ToString(), reader["KZL_SACHGEBIET_BEZ"].ToString(),
                reader["KZL_SG_ID"].ToString(), 
                reader["KZL_SG_NR"].ToString(), reader["KZL_UNTERNEHMEN_BEZ"].ToString(),
                reader["KZL_UNT_ID"].ToString(), reader["KZL_UNT_NR"].ToString(),
                reader["RA_PARTNER"].ToString(), reader["RA_SB"].ToString(), reader["RA_SB_NR"].ToString(),
                reader["RA_PROJEKT_NR"].ToString(), reader["AUFTRAG_AJ_NR"].ToString(),
                reader["AUFTRAG_BEZ"].ToString(), reader["RA_AKTEN_NR"].ToString(), 
                reader["RA_RUBRUM"].ToString(), reader["RA_REFERAT"].ToString(),
                reader["RA_AZ"].ToString(), reader["RA_AKTEN_GUID"].ToString(),
                reader["PERSONAL_NR"].ToString(), reader["PERSONAL_NAME"].ToString());
        }

        /// <summary>
        /// Appends every client to the first table of result, which must already have MANDANT_ID,
        /// MANDANT_NR and MANDANT_BEZ columns. Existing rows are kept, so calling this twice on the
        /// same DataSet lists each client twice.
        /// </summary>
        public void FillClientDataSet(DataSet result)
        {
            const string sqlCommand = "SELECT MANDANT_ID, MANDANT_NR, MANDANT_BEZ FROM N_MANDANT";

            using(var command = new SqlCommand(sqlCommand,
                DataModelConnectionManager.GetConnectionHandler().SqlConnection,
                DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
            {
                command.CommandTimeout = 600;
                using(var reader = command.ExecuteReader(CommandBehavior.Default))
                    while(reader.Read())
                    {
                        var row = result.Tables[0].NewRow();
                        row["MANDANT_ID"] = reader["MANDANT_ID"];
                        row["MANDANT_NR"] = reader["MANDANT_NR"];
                        row["MANDANT_BEZ"] = reader["MANDANT_BEZ"];

                        result.Tables[0].Rows.Add(row);
                    }
            }
        }

        /// <summary>
        /// Lists one client's cases with SYSINDEXSTATE below 65000 as the choices for RA_AKTEN_NR.
        /// Rows go into result.Tables[0], which needs RA_AKTEN_NR and RA_RUBRUM columns.
        /// </summary>
        public void FillCaseDataSet(DataSet result, string clientId)
        {
            const string sqlCommand = "SELECT RA_AKTEN_NR, RA_RUBRUM FROM N_AKTE WHERE MANDANT_ID = @clientId AND SYSINDEXSTATE < 65000";

            using(var command = new SqlCommand(sqlCommand,
                DataModelConnectionManager.GetConnectionHandler().SqlConnection,
                DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
            {
                command.CommandTimeout = 600;
                if(!clientId.Equals(string.Empty))
                    command.Parameters.AddWithValue("@clientId", clientId);
                else
                    command.Parameters.AddWithValue("@clientId", DBNull.Value);
                using(var reader = command.ExecuteReader(CommandBehavior.Default))
                    while(reader.Read())
                    {
                        var row = result.Tables[0].NewRow();
                        row["RA_AKTEN_NR"] = reader["RA_AKTEN_NR"];
                        row["RA_RUBRUM"] = reader["RA_RUBRUM"];

                        result.Tables[0].Rows.Add(row);
                    }
            }
        }

        /// <summary>
        /// Follows the same pattern as FillCaseDataSet but reads N_AUFTRAG. result.Tables[0] needs
        /// AUFTRAG_AJ_NR and AUFTRAG_BEZ columns.
        /// </summary>
        public void FillOrderDataSet(DataSet result, string clientId)
        {
            const string sqlCommand = "SELECT AUFTRAG_AJ_NR, AUFTRAG_BEZ FROM N_AUFTRAG WHERE MANDANT_ID = @clientId AND SYSINDEXSTATE < 65000";

            using (var command = new SqlCommand(sqlCommand,
                DataModelConnectionManager.GetConnectionHandler().SqlConnection,
                DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
            {
                command.CommandTimeout = 600;
                if(!clientId.Equals(string.Empty))
                    command.Parameters.AddWithValue("@clientId", clientId);
                else
                    command.Parameters.AddWithValue("@clientId", DBNull.Value);
                using(var reader = command.ExecuteReader(CommandBehavior.Default))
                    while(reader.Read())
                    {
                        var row = result.Tables[0].NewRow();
                        row["AUFTRAG_AJ_NR"] = reader["AUFTRAG_AJ_NR"];
                        row["AUFTRAG_BEZ"] = reader["AUFTRAG_BEZ"];

                        result.Tables[0].Rows.Add(row);
                    }
            }
        }

        /// <summary>
        /// Builds the client part of a proposal from the first client whose Identifier equals
        /// chosenValue. If none matches, ?. skips the rest of each chain, so every client, branch,
        /// subject-group and company value becomes null.
        /// </summary>
        public DQToolDocumentResult FillDocumentValues(DQToolDocumentResult result, string chosenValue)
        {
            // Clearing first means a new choice replaces every earlier proposed key, including
            // case and order keys added by the other Fill methods.
            result.Validation.ProposedData.Clear();
            var client = DataModelAccessService.AsDataModelAccess<IClient>()
                .Read(x => x.Identifier == chosenValue).FirstOrDefault();
            result.Validation.ProposedData.Add("MANDANT_ID", client?.Identifier);
            result.Validation.ProposedData.Add("MANDANT_NR", client?.Number);
            result.Validation.ProposedData.Add("MANDANT_BEZ", client?.Name);
            result.Validation.ProposedData.Add("MANDANT_GRUPPE", client?.Group);

            result.Validation.ProposedData.Add("KZL_NL_BEZ", client?.Branch.Name);
            result.Validation.ProposedData.Add("KZL_NL_ID", client?.Branch.Identifier);
            result.Validation.ProposedData.Add("KZL_NL_NR", client?.Branch.Number);

            result.Validation.ProposedData.Add("KZL_SACHGEBIET_BEZ", client?.SubjectGroup.Name);
            result.Validation.ProposedData.Add("KZL_SG_ID", client?.SubjectGroup.Identifier);
            result.Validation.ProposedData.Add("KZL_SG_NR", client?.SubjectGroup.Number);

            // The company Identifier is proposed as text here, while the same value goes to
            // GetCostCentre as a nullable int.
            result.Validation.ProposedData.Add("KZL_UNT_ID", client?.Company.Identifier.ToString());
            result.Validation.ProposedData.Add("KZL_UNT_NR", client?.Company.Number);
            result.Validation.ProposedData.Add("KZL_UNTERNEHMEN_BEZ", client?.Company.Name);
            // When no client was found, the argument is null. The cost-centre fields are then
            // filled only if GetCostCentre still finds exactly one match.
            var costCentre = GetCostCentre(client?.Company.Identifier);
            // When there is no single cost centre, for example when the company has two, empty
            // strings are proposed rather than nulls.
            if(costCentre == null)
            {
                result.Validation.ProposedData.Add("KZL_KST_ID", string.Empty);
                result.Validation.ProposedData.Add("KZL_KST_BEZ", string.Empty);
                result.Validation.ProposedData.Add("KZL_KST_NR", string.Empty);
            }
            else
            {
                result.Validation.ProposedData.Add("KZL_KST_ID", costCentre.Identifier);
                result.Validation.ProposedData.Add("KZL_KST_BEZ", costCentre.Name);
                result.Validation.ProposedData.Add("KZL_KST_NR", costCentre.Number);
            }
            return result;
        }

        /// <summary>
        /// Adds the order chosen by its year number. FirstOrDefault takes the first of several
        /// matches, and an unknown number proposes null for both keys. Nothing is cleared here, so
        /// this adds to what FillDocumentValues left.
        /// </summary>
        public DQToolDocumentResult FillOrderValues(DQToolDocumentResult result, string chosenValue)
        {
           var order = DataModelAccessService.AsDataModelAccess<IOrder>()
                .Read(x => x.YearNumber == chosenValue).FirstOrDefault();
            result.Validation.ProposedData.Add("AUFTRAG_AJ_NR", order?.YearNumber);
            result.Validation.ProposedData.Add("AUFTRAG_BEZ", order?.Name);
            return result;
        }

        /// <summary>
        /// Looks up the case by CaseFileReference.Number and adds its GUID, reference, partner,
        /// project, unit, rubrum and clerk values to the existing proposal without clearing it.
        /// </summary>
        public DQToolDocumentResult FillCaseValues(DQToolDocumentResult result, string chosenValue)
        {
            var caseFile = DataModelAccessService.AsDataModelAccess<ICaseFile>()
                .Read(x => x.CaseFileReference.Number == chosenValue).FirstOrDefault();
            result.Validation.ProposedData.Add("RA_AKTEN_GUID", caseFile?.Guid);
            result.Validation.ProposedData.Add("RA_AKTEN_NR", caseFile?.CaseFileReference.Number);
            result.Validation.ProposedData.Add("RA_AZ", caseFile?.CaseFileReference.Reference);
            result.Validation.ProposedData.Add("RA_PARTNER", caseFile?.Partner);
            result.Validation.ProposedData.Add("RA_PROJEKT_NR", caseFile?.ProjectNumber);
            result.Validation.ProposedData.Add("RA_REFERAT", caseFile?.UnitName);
            result.Validation.ProposedData.Add("RA_RUBRUM", caseFile?.CaseFileReference.Rubrum);
            result.Validation.ProposedData.Add("RA_SB", caseFile?.AccountingClerkName);
            // A case without a clerk number proposes "0", because GetValueOrDefault(0) turns a
            // null int? into 0. The value is null only when no case was found at all.
            result.Validation.ProposedData.Add("RA_SB_NR", caseFile?.AccountingClerkNumber.GetValueOrDefault(0).ToString());
            return result;
        }

        /// <summary>
        /// Returns a cost centre only when exactly one belongs to company untId. Zero or several
        /// matches both give null, so a company with more than one cost centre never has one picked
        /// for it.
        /// </summary>
        public ICostCentre GetCostCentre(int? untId)
        {
            IList<ICostCentre> costCentreList;
            var costCentreAccess = DataModelAccessService.AsDataModelAccess<ICostCentre>();
            costCentreList = costCentreAccess.Read(c => c.Company.Identifier == untId).ToList();

            ICostCentre costCentre = null;
            if(costCentreList.Count == 1)
                costCentre = costCentreList[0];
            return costCentre;
        }
    }
}
