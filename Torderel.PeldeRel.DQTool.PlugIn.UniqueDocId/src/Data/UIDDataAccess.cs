/*
 * Finds documents whose unique document ID is duplicated, empty or null, or not in hyphenated
 * 8-4-4-4-12 hex form, in the tables the caller names. Each of the three public Execute methods
 * loops over those names and picks a fixed SQL text for each table from its matching
 * Get...StatementByTable method. It runs that text on the connection and transaction of a
 * connection manager taken lazily from the work item, and maps each row through MapToDocResult.
 * Every row becomes a pair: the mapped document, tagged with an issue key, and the upper-cased
 * NewUid value the query returned, with all tables' pairs returned in the order the names were
 * given.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.Data
{
    using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.Framework.WorkItemModel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Data Access layer for the UIDPlugIn
    /// </summary>
    public class UIDDataAccess
    {
        /// <summary>
        /// The data model connection manager
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;

        /// <summary>
        /// Gets or sets the work item.
        /// </summary>
        /// <value>The work item.</value>
        private WorkItem WorkItem { get; set; }

        /// <summary>
        /// Gets the data model connection manager.
        /// </summary>
        /// <value>The data model connection manager.</value>
        private IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                // The manager is resolved from the work item's services on first access and cached
                // in the field, so the constructor must have set a work item before any query
                // runs; a null lookup result is not cached and is looked up again on the next
                // access.
                if (this._dataModelConnectionManager == null)
                    this._dataModelConnectionManager = this.WorkItem.Services.Get<IDmsDataModelConnectionManager>();

                return this._dataModelConnectionManager;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIDDataAccess"/> class.
        /// </summary>
        /// <param name="workItm">The work item.</param>
        public UIDDataAccess(WorkItem workItm)
        {
            // The work item is only stored here; nothing is resolved from it until a query first
            // touches DataModelConnectionManager.
            this.WorkItem = workItm;
        }

        /// <summary>
        /// Searches all documents which have duplicate UniqueDocIds
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public List<KeyValuePair<DQToolDocumentResult, string>> ExecuteMultipleUidQuery(IList<string> tableNames)
        {
            // The trace scope wraps the whole run, catch block included, so it also closes when
            // the wrapped exception leaves the method.
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.DataBaseAccessModule.ExecuteMultipleUidQuery, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Hits from every table go into this one list, grouped by table in input order; an
                // empty list of names returns an empty list without touching the database.
                var issueDocuments = new List<KeyValuePair<DQToolDocumentResult, string>>();

                try
                {
                    foreach (var tableName in tableNames)
                    {
                        // An unrecognised table name yields an empty statement, which ADO.NET
                        // refuses to execute, so it surfaces as the wrapped exception below rather
                        // than being skipped.
                        var statement = this.GetMultipleUidStatementByTable(tableName);

                        // GetConnectionHandler is asked twice, once for the connection and once
                        // for the transaction, so the command runs inside whatever transaction the
                        // handler holds; the connection is neither opened nor closed here.
                        using (var sqlCommand = new SqlCommand(statement, DataModelConnectionManager.GetConnectionHandler().SqlConnection, DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                        {
                            // 600 seconds is twenty times the 30-second ADO.NET default.
                            sqlCommand.CommandTimeout = 600; // The real bottleneck ist the SQL Query itself. No chance to repair it easily. Better increase the timeout.

                            using (var reader = sqlCommand.ExecuteReader(CommandBehavior.Default))
                            {
                                // Rows are streamed one at a time; the statements have no ORDER
                                // BY, so row order within a table is whatever the database
                                // returns.
                                while (reader.Read())
                                {
                                    // MapToDocResult reads only the columns that all three table
                                    // queries share, so it works for every table name.
                                    var docResult = this.MapToDocResult(reader, tableName);
                                    // The issue key joins the duplicate prefix from resources, the
                                    // document number property and XXSysId with underscores, so
                                    // rows that share one UID but differ in XXSysId get distinct
                                    // keys.
                                    docResult.IssueKeys.Add(Resource.IssueKeyMultipleUID + "_" + docResult.DocumentNumber + "_" + docResult.XXSysId);
                                    // The value side is the NewUid column upper-cased; a NULL
                                    // there would become an empty string, since DBNull converts to
                                    // an empty string.
                                    issueDocuments.Add(
                                        new KeyValuePair<DQToolDocumentResult, string>(docResult,
                                        reader["NewUid"].ToString().ToUpper()));
                                }
                            }
                        }
                    }

                    // A list is returned only after every table has run; the same list is handed
                    // to the trace scope.
                    scope.SetScopeReturnValue(issueDocuments);
                    return issueDocuments;
                }
                catch (Exception ex)
                {
                    // A failure in any table, such as a SQL error or a timeout, discards the hits
                    // already collected from earlier tables: the error is recorded, then rethrown
                    // wrapped with the original as inner exception.
                    DmsRecorder.RecordError(OpCodes.DataBaseAccessModule.ExecuteMultipleUidQuery, ex);
                    throw new DQPlugInException(Resource.EXC00001, ex);
                }
            }
        }

        /// <summary>
        /// Finds all Dokuments with empty or null UID...
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public List<KeyValuePair<DQToolDocumentResult, string>> ExecuteEmptyOrNullUidQuery(IList<string> tableNames)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.DataBaseAccessModule.ExecuteNullOrEmptyUidQuery, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var issueDocuments = new List<KeyValuePair<DQToolDocumentResult, string>>();

                try
                {
                    foreach (var tableName in tableNames)
                    {
                        var statement = this.GetEmptyOrNullUidStatementByTable(tableName);

                        using (var sqlCommand = new SqlCommand(statement, DataModelConnectionManager.GetConnectionHandler().SqlConnection, DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                        {
                            sqlCommand.CommandTimeout = 600;  // The real bottleneck ist the SQL Query itself. No chance to repair it easily. Better increase the timeout.

                            using (var reader = sqlCommand.ExecuteReader(CommandBehavior.Default))
                            {
                                while (reader.Read())
                                {
                                    // For these rows UniqueDocId ends up as an empty string
                                    // whether the column was NULL or empty, because MapToDocResult
                                    // converts DBNull to an empty string.
                                    var docResult = this.MapToDocResult(reader, tableName);
                                    // The empty-ID prefix keeps these keys apart from the
                                    // duplicate and format keys, since one document can match more
                                    // than one search.
                                    docResult.IssueKeys.Add(Resource.IssueKeyEmptyUID + "_" + docResult.DocumentNumber + "_" + docResult.XXSysId);
                                    issueDocuments.Add(
                                        new KeyValuePair<DQToolDocumentResult, string>(docResult,
                                        reader["NewUid"].ToString().ToUpper()));
                                }
                            }
                        }
                    }

                    scope.SetScopeReturnValue(issueDocuments);
                    return issueDocuments;
                }
                catch (Exception ex)
                {
                    // Recorded under this search's own op code, so the log tells the three
                    // searches apart although all three throw with the same resource message.
                    DmsRecorder.RecordError(OpCodes.DataBaseAccessModule.ExecuteNullOrEmptyUidQuery, ex);
                    throw new DQPlugInException(Resource.EXC00001, ex);
                }
            }
        }
        /// <summary>
        /// Finds all dokuments that does not have a Uid with the correct format.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public List<KeyValuePair<DQToolDocumentResult, string>> ExecuteUidNotCorrectQuery(IList<string> tableNames)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.DataBaseAccessModule.ExecuteUidNotCorrectQuery, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var issueDocuments = new List<KeyValuePair<DQToolDocumentResult, string>>();

                try
                {
                    foreach (var tableName in tableNames)
                    {
                        // The format statements do not exclude empty IDs, so a document with an
                        // empty ID appears here as well as in the empty-or-null search.
                        var statement = this.GetUidNotCorrectStatementByTable(tableName);

                        using (var sqlCommand = new SqlCommand(statement, DataModelConnectionManager.GetConnectionHandler().SqlConnection, DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                        {
                            sqlCommand.CommandTimeout = 600;  // The real bottleneck ist the SQL Query itself. No chance to repair it easily. Better increase the timeout.

                            using (var reader = sqlCommand.ExecuteReader(CommandBehavior.Default))
                            {
                                // DQDocuments with UniqueDocId format not correct...
                                while (reader.Read())
                                {
                                    var docResult = this.MapToDocResult(reader, tableName);
                                    // The format prefix makes this key differ from the empty-ID
                                    // key for the same document, so both issues can be reported
                                    // side by side.
                                    docResult.IssueKeys.Add(Resource.IssueKeyIncorrectFormatedUID + "_" + docResult.DocumentNumber + "_" + docResult.XXSysId);
                                    issueDocuments.Add(
                                        new KeyValuePair<DQToolDocumentResult, string>(docResult,
                                        reader["NewUid"].ToString().ToUpper()));
                                }
                            }
                        }
                    }

                    scope.SetScopeReturnValue(issueDocuments);
                    return issueDocuments;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.DataBaseAccessModule.ExecuteUidNotCorrectQuery, ex);
                    throw new DQPlugInException(Resource.EXC00001, ex);
                }
            }
        }

        /// <summary>
        /// Gets the multiple UID statement by the specified view/table name
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>System.String.</returns>
        private string GetMultipleUidStatementByTable(string tableName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.DataBaseAccessModule.GetMultipleUidStatementByTable, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Table names must match exactly, because a C# string switch compares ordinally
                // and case-sensitively; any other name leaves the statement empty.
                string statement = string.Empty;

                switch (tableName)
                {
                    // Duplicates are counted within one table only; the same ID in I_ARCHIV and in
                    // I_KAMMER is not reported by this search.
                    case "I_ARCHIV":
                        // Every row that shares a non-empty ID with another row below the
                        // SYSINDEXSTATE limit is returned, not just the extras. For IDs X, X, Y,
                        // both X rows come back, each with its own NewUid, and Y does not. The
                        // grouping subquery applies the same limit, so a row at 65000 or above is
                        // neither reported nor makes another row a duplicate.
                        statement = @"SELECT A.XXSYSID, A.UNIQUE_DOK_ID, A.DOKU_NR AS NUMMER, A.ARP_BEREICH_BEZ, A.ARP_ORDNER_BEZ,
                                        A.ARP_REGISTER_BEZ, A.MANDANT_NR, A.MANDANT_BEZ, A.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid 
                                    FROM I_ARCHIV AS A
                                    WHERE ((NOT A.UNIQUE_DOK_ID IS NULL) AND A.UNIQUE_DOK_ID != '') 
                                        AND A.SYSINDEXSTATE < 65000 
                                        AND A.UNIQUE_DOK_ID 
                                            IN (SELECT UNIQUE_DOK_ID FROM I_ARCHIV 
                                                WHERE SYSINDEXSTATE < 65000 GROUP BY UNIQUE_DOK_ID HAVING COUNT(UNIQUE_DOK_ID) > 1)";
                        break;

                    case "I_BELEG":
                        // I_BELEG has no ARP_* columns and uses BELEG_NR as the number, so its
                        // select list is shorter, but every column that MapToDocResult reads is
                        // still present.
                        statement = @"SELECT B.XXSYSID, B.UNIQUE_DOK_ID, B.BELEG_NR AS NUMMER, B.MANDANT_NR, B.MANDANT_BEZ, B.XHDOC , (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid
                                    FROM I_BELEG AS B
                                    WHERE ((NOT B.UNIQUE_DOK_ID IS NULL) AND B.UNIQUE_DOK_ID != '') 
                                        AND B.SYSINDEXSTATE < 65000 
                                        AND B.UNIQUE_DOK_ID 
                                            IN (SELECT UNIQUE_DOK_ID FROM I_BELEG 
                                                WHERE SYSINDEXSTATE < 65000 GROUP BY UNIQUE_DOK_ID HAVING COUNT(UNIQUE_DOK_ID) > 1)";
                        break;

                    case "I_KAMMER":
                        statement = @"SELECT K.XXSYSID, K.UNIQUE_DOK_ID, K.DOKU_NR AS NUMMER, K.ARP_BEREICH_BEZ, K.ARP_ORDNER_BEZ,
                                        K.ARP_REGISTER_BEZ, K.MANDANT_NR, K.MANDANT_BEZ, K.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid 
                                    FROM I_KAMMER AS K
                                    WHERE ((NOT K.UNIQUE_DOK_ID IS NULL) AND K.UNIQUE_DOK_ID != '') 
                                        AND K.SYSINDEXSTATE < 65000 
                                        AND K.UNIQUE_DOK_ID 
                                            IN (SELECT UNIQUE_DOK_ID FROM I_KAMMER 
                                                WHERE SYSINDEXSTATE < 65000 GROUP BY UNIQUE_DOK_ID HAVING COUNT(UNIQUE_DOK_ID) > 1) ";
                        break;
                }

                // An unmatched name returns the empty string as-is, not null.
                scope.SetScopeReturnValue(statement);
                return statement;
            }
        }

        /// <summary>
        /// Gets the null or empty UID statement by the specified view/table name
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>System.String.</returns>
        private string GetEmptyOrNullUidStatementByTable(string tableName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.DataBaseAccessModule.GetNullOrEmptyUidStatementByTable, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                string statement = string.Empty;

                switch (tableName)
                {
                    case "I_ARCHIV":
                        // NULL is tested explicitly because the format statements' NOT LIKE yields
                        // unknown for NULL, so NULL IDs are found only by this search.
                        statement = @"SELECT A.XXSYSID, A.UNIQUE_DOK_ID, A.DOKU_NR AS NUMMER, A.ARP_BEREICH_BEZ, A.ARP_ORDNER_BEZ,
                                        A.ARP_REGISTER_BEZ, A.MANDANT_NR, A.MANDANT_BEZ, A.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid  
                                    FROM I_ARCHIV AS A
                                    WHERE (A.UNIQUE_DOK_ID = '' OR A.UNIQUE_DOK_ID IS NULL) AND A.SYSINDEXSTATE < 65000";
                        break;

                    case "I_BELEG":
                        statement = @"SELECT B.XXSYSID, B.UNIQUE_DOK_ID, B.BELEG_NR AS NUMMER, B.MANDANT_NR, B.MANDANT_BEZ, B.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid 
                                    FROM I_BELEG AS B
                                    WHERE (B.UNIQUE_DOK_ID = '' OR B.UNIQUE_DOK_ID IS NULL) AND B.SYSINDEXSTATE < 65000";
                        break;

                    case "I_KAMMER":
                        statement = @"SELECT K.XXSYSID, K.UNIQUE_DOK_ID, K.DOKU_NR AS NUMMER, K.ARP_BEREICH_BEZ, K.ARP_ORDNER_BEZ,
                                        K.ARP_REGISTER_BEZ, K.MANDANT_NR, K.MANDANT_BEZ, K.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid 
                                    FROM I_KAMMER AS K
                                    WHERE (K.UNIQUE_DOK_ID = '' OR K.UNIQUE_DOK_ID IS NULL) AND K.SYSINDEXSTATE < 65000";
                        break;
                }

                scope.SetScopeReturnValue(statement);
                return statement;
            }
        }

        /// <summary>
        /// Gets the uid not correct statement by the specified view/table name
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>System.String.</returns>
        private string GetUidNotCorrectStatementByTable(string tableName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.DataBaseAccessModule.GetUidNotCorrectStatementByTable, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                string statement = string.Empty;

                switch (tableName)
                {
                    case "I_ARCHIV":
                        // REPLACE turns each 0 of the template into [0-9a-fA-F], giving a LIKE
                        // pattern for exactly 36 characters in 8-4-4-4-12 hex groups. For example,
                        // 'ABCDEF01-2345-6789-abcd-EF0123456789' matches, while a braced value,
                        // one without hyphens or an empty string fails and is reported.
                        statement = @"SELECT A.XXSYSID, A.UNIQUE_DOK_ID, A.DOKU_NR AS NUMMER, A.ARP_BEREICH_BEZ, A.ARP_ORDNER_BEZ,
                                        A.ARP_REGISTER_BEZ, A.MANDANT_NR, A.MANDANT_BEZ, A.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid
                                    FROM I_ARCHIV AS A
                                    WHERE A.UNIQUE_DOK_ID NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]') AND A.SYSINDEXSTATE < 65000";
                        break;

                    case "I_BELEG":
                        statement = @"SELECT B.XXSYSID, B.UNIQUE_DOK_ID, B.BELEG_NR AS NUMMER, B.MANDANT_NR, B.MANDANT_BEZ, B.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid
                                    FROM I_BELEG AS B
                                    WHERE B.UNIQUE_DOK_ID NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]') AND B.SYSINDEXSTATE < 65000";
                        break;

                    case "I_KAMMER":
                        statement = @"SELECT K.XXSYSID, K.UNIQUE_DOK_ID, K.DOKU_NR AS NUMMER, K.ARP_BEREICH_BEZ, K.ARP_ORDNER_BEZ,
                                        K.ARP_REGISTER_BEZ, K.MANDANT_NR, K.MANDANT_BEZ, K.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid
                                    FROM I_KAMMER AS K
                                    WHERE K.UNIQUE_DOK_ID NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]') AND K.SYSINDEXSTATE < 65000";
                        break;
                }

                scope.SetScopeReturnValue(statement);
                return statement;
            }
        }

        /// <summary>
        /// Copies the object from sql reader object into DQToolDocumentResult object.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="table">The table.</param>
        /// <returns>DQToolDocumentResult.</returns>
        private DQToolDocumentResult MapToDocResult(SqlDataReader reader, string table)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.DataBaseAccessModule.MapToDocResult, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var documentResult = new DQToolDocumentResult();
                // XXSYSID goes through GetIntValueFromField, so a NULL or non-numeric value
                // becomes -1 instead of throwing.
                documentResult.XXSysId = this.GetIntValueFromField(reader["XXSYSID"]);
                // ToString turns DBNull into an empty string, so NULL XHDOC or UNIQUE_DOK_ID
                // values come through as empty strings.
                documentResult.XHDoc = reader["XHDOC"].ToString();
                // DDCName records the table name passed in by the caller; it is not read from the
                // row.
                documentResult.DDCName = table;
                documentResult.UniqueDocId = reader["UNIQUE_DOK_ID"].ToString();
                documentResult.DocumentNumber = this.GetIntValueFromField(reader["NUMMER"]);
                // Int32.Parse throws if the resource is not an integer; inside the Execute loops
                // that becomes the wrapped DQPlugInException.
                documentResult.PlugInId = Int32.Parse(Resource.PlugInId);

                scope.SetScopeReturnValue(documentResult);
                return documentResult;
            }
        }

        /// <summary>
        /// Gets the int value from field.
        /// </summary>
        /// <param name="fieldValue">The field value.</param>
        /// <returns>System.Int32.</returns>
        private int GetIntValueFromField(object fieldValue)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.DataBaseAccessModule.GetIntValueFromField, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Null maps straight to -1, and DBNull converts to an empty string, which fails
                // TryParse and also ends at -1. For example, 42 gives 42, while 'abc' or
                // 3000000000 (beyond int range) gives -1, so -1 stands for a missing or unparsable
                // value.
                var stringVal = fieldValue == null ? "-1" : fieldValue.ToString();
                int numericVal;
                if (!int.TryParse(stringVal, out numericVal))
                    numericVal = -1;

                scope.SetScopeReturnValue(numericVal);
                return numericVal;
            }
        }
    }
}
