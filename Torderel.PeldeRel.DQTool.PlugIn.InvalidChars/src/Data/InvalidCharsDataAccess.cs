/*
 * Queries one table column at a time for rows whose value holds any of a fixed list of control
 * characters, and folds each row into a shared list of document results. AddInvalidCharsResults
 * builds the SQL through GetInvalidCharsStatement and AddWhereClause. It runs the query on the
 * connection and transaction supplied by the data-model connection manager and passes each row to
 * MapToDocResult. Results are keyed by table and XXSYSID. Any failure is recorded and rethrown as
 * DQPlugInException with the EXC00001 message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using System.Data.SqlClient;
using System.Data;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.Data
{
    internal class InvalidCharsDataAccess
    {
        private IDmsDataModelConnectionManager _dataModelConnectionManager;

        private WorkItem WorkItem { get; }

        private IDmsDataModelConnectionManager DataModelConnectionManager => _dataModelConnectionManager ?? (_dataModelConnectionManager = WorkItem.Services.Get<IDmsDataModelConnectionManager>());

        #region [ Constructors ]

        internal InvalidCharsDataAccess(WorkItem workItem)
        {
            WorkItem = workItem;
        }
        #endregion [ Constructors ]
        /// <summary>
        /// The list is passed by ref but only added to, never replaced, so the caller's list
        /// receives the new documents.
        /// </summary>
        internal void AddInvalidCharsResults(string tableName, string column, ref IList<DQToolDocumentResult> documentsWithInvalidChars)
        {
            using (DmsRecorder.RecordScope(OpCodes.InvalidCharsDataAccessModule.AddInvalidCharsResults))
            {
                try
                {
                    var sqlStatement = GetInvalidCharsStatement(tableName, column);
                                        
                    // GetConnectionHandler is called twice, once for the connection and once for
                    // the transaction; the command runs inside whatever transaction that handler
                    // currently holds.
                    using (SqlCommand reportCommand = new SqlCommand(sqlStatement, this.DataModelConnectionManager.GetConnectionHandler().SqlConnection, this.DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                    {
                        // 600 seconds, in place of the SqlCommand default of 30.
                        reportCommand.CommandTimeout = 600;

                        using (SqlDataReader reader = reportCommand.ExecuteReader(CommandBehavior.Default))
                        {
                            while (reader.Read())
                            {
                                // Called once per matching row; a row for a document already in
                                // the list adds to that document.
                                MapToDocResult(reader, tableName, column, ref documentsWithInvalidChars);                               
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The try covers building, running and mapping alike, including the
                    // unknown-table exception and Int32.Parse failures. Callers therefore only see
                    // DQPlugInException, with the original exception as its inner exception.
                    DmsRecorder.RecordError(OpCodes.InvalidCharsDataAccessModule.AddInvalidCharsResults, e);
                    throw new DQPlugInException(Resources.EXC00001, e);
                }
            }                
        }

        private string GetInvalidCharsStatement(string tableName, string column)
        {
            using (var recorderScope = DmsRecorder.RecordScope(OpCodes.InvalidCharsDataAccessModule.GetInvalidCharsStatement))
            {
                string retVal;
                // The three queries differ only in table, alias and number column: I_BELEG uses
                // BELEG_NR and the others use DOKU_NR. All of them alias the number as NUMMER and
                // the checked column as BEZ, so MapToDocResult can read fixed names.
                switch (tableName)
                {
                    case "I_ARCHIV":
                        retVal = $@"SELECT A.XXSYSID, A.UNIQUE_DOK_ID, A.XHDOC, A.DOKU_NR AS NUMMER, A.{column} AS BEZ 
                                   FROM I_ARCHIV AS A
                                   WHERE ";
                        break;
                    case "I_BELEG":
                        retVal = $@"SELECT B.XXSYSID, B.UNIQUE_DOK_ID, B.XHDOC, B.BELEG_NR AS NUMMER, B.{column} AS BEZ 
                                   FROM I_BELEG AS B
                                   WHERE ";
                        break;
                    case "I_KAMMER":
                        retVal = $@"SELECT K.XXSYSID, K.UNIQUE_DOK_ID, K.XHDOC, K.DOKU_NR AS NUMMER, K.{column} AS BEZ  
                                   FROM I_KAMMER AS K
                                   WHERE ";
                        break;
                    default:
                        throw new DQPlugInException($"incorrect tableName: {tableName}");
                }
                // Each statement ends with "WHERE ", so the filter is appended directly.
                retVal = retVal + AddWhereClause(column);
                recorderScope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }
        
        private void MapToDocResult(SqlDataReader reader, string table, string column, ref IList<DQToolDocumentResult> documentsWithInvalidChars)
        {
            using (var recorderScope = DmsRecorder.RecordScope(OpCodes.InvalidCharsDataAccessModule.MapToDocResult))
            {
                // Read through ToString and Int32.Parse, so a NULL database value fails to parse
                // and throws; NUMMER is handled the same way below.
                var xxsysid = Int32.Parse(reader["XXSYSID"].ToString());
                
                DQToolDocumentResult doc;
                DQToolValidationItem itm;
                // A document counts as already collected only when both table and XXSYSID match,
                // because the list holds rows from all three tables.
                var documents = documentsWithInvalidChars.Where(d => d.DDCName == table && d.XXSysId == xxsysid).ToList();
                if (documents.Count == 0)
                {
                    doc = new DQToolDocumentResult();
                    doc.XXSysId = xxsysid;
                    doc.XHDoc = reader["XHDOC"].ToString();
                    doc.DocumentNumber = Int32.Parse(reader["NUMMER"].ToString());
                    doc.DDCName = table;
                    doc.UniqueDocId = reader["UNIQUE_DOK_ID"].ToString();
                    doc.PlugInId = Int32.Parse(Resources.PlugInId);
                    // The validation item is created only together with a new document; later
                    // columns of that document reuse it through doc.Validation.
                    itm = DQToolValidationItem.CreateNewDQToolValidationItem(string.Empty, DQToolValidationType.Error);
                    // The issue key names only the column that first produced this document; later
                    // columns add values but no further keys.
                    doc.IssueKeys.Add(string.Format(Resources.InvalidCharsInColumn, column));                    
                    documentsWithInvalidChars.Add(doc);
                }
                else
                {
                    doc = documents[0];
                    itm = doc.Validation;
                }
                DQToolPropertyItem property = new DQToolPropertyItem();
                // Stores the raw value, read through the BEZ alias, under the real column name,
                // which CleanUpInvalidChars later uses as the ProposedData key. Example: an
                // I_ARCHIV row matched in BETREFF and then in BEMERKUNG gives one document whose
                // IncorrectData has both keys.
                property.Value = reader["BEZ"].ToString();
                itm.IncorrectData.Add(column, property);
                // Needed for a new document; for an existing one it writes back the same item.
                doc.Validation = itm;
            }
        }
        
        private string AddWhereClause(string column)
        {
            using (var recorderScope = DmsRecorder.RecordScope(OpCodes.InvalidCharsDataAccessModule.AddBetreffWhereClause))
            {
                // Each PATINDEX returns 0 when its character is absent and a position of 1 or more
                // when present. The sum is therefore above 0 exactly when at least one listed
                // character occurs. A NULL column makes the sum NULL, so that row never matches.
                // Rows with SYSINDEXSTATE of 65000 or more are always excluded.
                var retVal = $@"PATINDEX('%' + CHAR(0x01) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x02) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x03) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x04) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x05) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x06) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x07) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x08) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x0B) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x0C) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x0E) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x0F) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x10) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x11) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x12) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x13) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x14) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x15) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x16) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x17) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x18) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x19) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1A) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1B) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1C) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1D) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1E) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1F) + '%', [{column}]) > 0  
                                        AND SYSINDEXSTATE < 65000";
                recorderScope.SetScopeReturnValue(retVal);
                return retVal;
            }          
        }
    }
}
