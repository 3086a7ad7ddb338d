/*
 * Builds SQL for each table and database type, runs it in the plug-in's transaction, and filters
 * the rows in code. Every matching row becomes a DQToolDocumentResult paired with an issue-key
 * resource string. The three public queries share one shape: for each table, get its statements,
 * read every row, apply a null or empty test, and map the row by fixed column position.
 * MapToDocResult therefore relies on each select list keeping the order sys id, name, file or
 * tenant name, DDC date, file date, scan date, stack number.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.MicroKernel;

namespace Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.Data
{
    public class UIDDataAccess
    {
        #region Private Members
        /// <summary>
        /// The transaction is fetched once, in the constructor, using the PlugInId resource string,
        /// and every statement from this instance runs in it.
        /// </summary>
        private TransactionIdentifier Transaction { get; }

        private Torderel.Framework.WorkItemModel.WorkItem WorkItem { get; }

        /// <summary>
        /// This is looked up from the work item on every access and not cached.
        /// </summary>
        private IDatabaseService DatabaseService => WorkItem.Services.Get<IDatabaseService>();
        #endregion

        public UIDDataAccess(Torderel.Framework.WorkItemModel.WorkItem workItem) : base()
        {
            Transaction = workItem.Services.Get<IDQToolTransactionService>()
                .GetTransaction(Resource.PlugInId);
            WorkItem = workItem;
        }

        /// <summary>
        /// The statement has no WHERE clause and no grouping, so every row of the table is read. A
        /// row is kept when sys id, both name columns, at least one of DDC date or file date, the
        /// scan date and the stack number are all non-null. For example, a row with a null DDC date
        /// but a set file date still passes. The names are coalesced to '' in the select, so only
        /// the date and number columns can drop a row.
        /// </summary>
        public List<KeyValuePair<DQToolDocumentResult,string>> ExecuteMultipleUidQuery(IList<string> tableNames)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, DataBaseAccessModule.ExecuteMultipleUidQuery, $""))
            {
                List<KeyValuePair<DQToolDocumentResult, string>> toDoList = new List<KeyValuePair<DQToolDocumentResult, string>>();

            
                foreach (var table in tableNames)
                {
                    var statemens = GetMultipleUidStatementsByTable(table);
                    foreach (var statement in statemens)
                    {
                        using var reader = DatabaseService.ExecuteReader(Transaction, statement);

                        while(reader.Read())
                        {
                            if (!reader.IsDBNull(0) && (
                                    !reader.IsDBNull(1) && !reader.IsDBNull(2) &&
                                (!reader.IsDBNull(3) || !reader.IsDBNull(4)) && !reader.IsDBNull(5) && 
                                !reader.IsDBNull(6)
                                ))
                            {
                                toDoList.Add(MapToDocResult(reader, Resource.IssueKeyMultipleUID));
                            }
                        }
                        // The reader is closed before the next statement runs.
                        reader.Close();
                    }
                }
                scope.SetScopeReturnValue(toDoList);
                return toDoList;
            }
        }

        /// <summary>
        /// The WHERE clause already limits rows to a value of ''. The code test then keeps a row
        /// when column 1 or column 2 is a non-null empty string. For example, ddcname '' with a
        /// null datei_name_domain is kept through column 1.
        /// </summary>
        public List<KeyValuePair<DQToolDocumentResult, string>> ExecuteEmptyOrNullUidQuery(IList<string> tableNames)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, DataBaseAccessModule.ExecuteNullOrEmptyUidQuery, $""))
            {
                List<KeyValuePair<DQToolDocumentResult, string>> toDoList = new List<KeyValuePair<DQToolDocumentResult, string>>();

                foreach (var table in tableNames)
                {
                    var statemens = GetNullOrEmptyUidStatementsByTable(table);
                    foreach (var statement in statemens)
                    {
                        // The using declaration disposes the reader at the end of each statement's
                        // loop pass.
                        using var reader = DatabaseService.ExecuteReader(Transaction, statement);
                        while(reader.Read())
                        {
                            if (!reader.IsDBNull(0) && (
                                (!reader.IsDBNull(1) && string.IsNullOrEmpty(reader.GetString(1))) ||
                                (!reader.IsDBNull(2) && string.IsNullOrEmpty(reader.GetString(2)))
                             ))
                            {
                                toDoList.Add(MapToDocResult(reader, Resource.IssueKeyEmptyUID));
                            }
                        }
                    }
                }
                scope.SetScopeReturnValue(toDoList);
                return toDoList;
            }
        }

        /// <summary>
        /// The WHERE clause picks rows whose name column contains a comma. Both name columns are
        /// coalesced to '', so neither is null, and the non-empty test passes for any matched row.
        /// For example, ddcname 'A,B' with a null datei_name_domain gives 'A,B' and '', and the row
        /// is kept.
        /// </summary>
        public List<KeyValuePair<DQToolDocumentResult, string>> ExecuteUidNotCorrectQuery(IList<string> tableNames)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, DataBaseAccessModule.ExecuteUidNotCorrectQuery, $""))
            {
                List<KeyValuePair<DQToolDocumentResult, string>> toDoList = new List<KeyValuePair<DQToolDocumentResult, string>>();


                foreach (var table in tableNames)
                {
                    var statemens = GetUidNotCorrectStatementsByTable(table);
                    foreach (var statement in statemens)
                    {
                        using var reader = DatabaseService.ExecuteReader(Transaction, statement);
                        while(reader.Read())
                        {
                            if (!reader.IsDBNull(0) && (
                                    !reader.IsDBNull(1) && !reader.IsDBNull(2) &&
                                    (!string.IsNullOrEmpty(reader.GetString(1)) || !string.IsNullOrEmpty(reader.GetString(2)))
                                ))
                            {
                                toDoList.Add(MapToDocResult(reader, Resource.IssueKeyIncorrectFormatedUID));
                            }
                        }
                    }
                }
                scope.SetScopeReturnValue(toDoList);
                return toDoList;
            }
        }

        /// <summary>
        /// Reads positions 0 to 6 by index, turning nulls into empty strings for the string-taking
        /// setters. Column 0 is read as Int64 without a null check, and every caller tests
        /// IsDBNull(0) before calling.
        /// </summary>
        private static KeyValuePair<DQToolDocumentResult, string> MapToDocResult(IReader reader, string key)
        {
            using (DmsRecorder.RecordScope(Reasons.Job, DataBaseAccessModule.MapToDocResult, $""))
            {
                DQToolDocumentResult docResult = new DQToolDocumentResult();

                docResult.SetXXSysID(reader.GetInt64(0));
                docResult.SetDDCName(reader.IsDBNull(1) ? string.Empty : reader.GetString(1));
                docResult.SetDateiName(reader.IsDBNull(2) ? string.Empty : reader.GetString(2));
                docResult.SetDDCDateFromString(reader.IsDBNull(3) ? string.Empty : reader.GetTimestamp(3).ToString());
                docResult.SetFileDateFromString(reader.IsDBNull(4) ? string.Empty : reader.GetTimestamp(4).ToString());
                docResult.SetSkanDateFromString(reader.IsDBNull(5) ? string.Empty : reader.GetTimestamp(5).ToString());
                docResult.SetQueueNumFromString(reader.IsDBNull(6) ? string.Empty : reader.GetInt(6).ToString());

                return new KeyValuePair<DQToolDocumentResult, string>(docResult, key);
            }
        }

        /// <summary>
        /// I_ARCHIV gets the full seven-column select. I_BELEG gets four columns padded with NULLs
        /// to seven, with mandant aliased as datei_name_domain. Any other table, such as I_KAMMER, matches no case and
        /// gets an empty list, so no query runs for it.
        /// </summary>
        private IList<string> GetMultipleUidStatementsByTable(string table)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, DataBaseAccessModule.GetMultipleUidStatementByTable, $""))
            {
                var tableManager = WorkItem.Services.Get<IDQToolSystemManager>();
                IList<string> statements = new List<string>();

                // Postgres gets bare column names. Other database types get double-quoted
                // lowercase names, which SQL matches exactly as written instead of case-folding.
                string fileDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " datei_datum "
                    : " \"datei_datum\" ";

                string skanDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " datum_scan "
                    : " \"datum_scan\" ";

                string sTagesNummerStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " scanstapelnummer "
                    : " \"scanstapelnummer\" ";

                string ddcDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " ddc_datum "
                    : " \"ddc_datum\" ";

                string dcNameStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " coalesce(ddcname, '') "
                    : " coalesce(\"ddcname\", '') ";

                string datFileNameStr;
                string statement;

                switch (table)
                {
                    case "I_ARCHIV":
                        datFileNameStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                            ? " coalesce(datei_name_domain, '') "
                            : " coalesce(\"datei_name_domain\", '') ";

                        statement = "SELECT xxsysid, " + dcNameStr + ", " + datFileNameStr + ", " + ddcDatumStr + ", " +
                                fileDatumStr + ", " + skanDatumStr + ", " + sTagesNummerStr +
                                " FROM I_ARCHIV ";
                        statements.Add(statement);

                        break;

                    case "I_BELEG":
                        datFileNameStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                            ? " coalesce(mandant, '') as datei_name_domain "
                            : " coalesce(\"mandant\", '') as \"datei_name_domain\" ";

                        statement = "SELECT xxsysid, " + dcNameStr + ", " + datFileNameStr + ", " + ddcDatumStr +
                                ", NULL, NULL, NULL" +
                                " FROM i_beleg ";
                        statements.Add(statement);
                        break;
                }


                scope.SetScopeReturnValue(statements);
                return statements;
            }
        }

        /// <summary>
        /// Always returns exactly one statement. For I_BELEG the WHERE clause also matches an empty
        /// mandant. Comparing with = '' never matches a NULL column, so rows that are only null are
        /// not selected here.
        /// </summary>
        private IList<string> GetNullOrEmptyUidStatementsByTable(string table)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, DataBaseAccessModule.GetNullOrEmptyUidStatementByTable, $""))
            {
                var tableManager = WorkItem.Services.Get<IDQToolSystemManager>();
                IList<string> statements = new List<string>();

                var where = table switch
                {
                    "I_BELEG" =>
                        tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                            ? " WHERE (ddcname = '' OR datei_name_domain = '') or(mandant = '')"
                            : " WHERE (\"ddcname\" = '' OR \"datei_name_domain\" = '') or(\"mandant\" = '')",
                    _ =>
                        tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                            ? " WHERE (ddcname = '' OR datei_name_domain = '')"
                            : " WHERE (\"ddcname\" = '' OR \"datei_name_domain\" = '')"
                };


                string fileDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " datei_datum "
                    : " \"datei_datum\" ";

                string skanDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " datum_scan "
                    : " \"datum_scan\" ";

                string sTagesNummerStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " scanstapelnummer "
                    : " \"scanstapelnummer\" ";

                string ddcDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " ddc_datum "
                    : " \"ddc_datum\" ";

                // Unlike the other builders, the names are not coalesced, so a NULL stays visible
                // to the IsDBNull tests in ExecuteEmptyOrNullUidQuery.
                string dcNameStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " ddcname, datei_name_domain "
                    : " \"ddcname\", \"datei_name_domain\" ";



                // For I_BELEG four columns are selected and padded with NULLs, with mandant renamed.
                // Other tables get the full seven-column list in MapToDocResult's order.
                var selctCols = table switch
                {
                    "I_BELEG" => " xxsysid, " + (tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres ? " ddcname " : " \"ddcname\" ") +
                                 ", mandant " + " as datei_name_domain, " + ddcDatumStr + ", NULL, NULL, NULL",
                    _ => " xxsysid, " + dcNameStr + ", " + ddcDatumStr + ", " + fileDatumStr + ", " + skanDatumStr +
                         ", " + sTagesNummerStr
                };

                // The table name is joined into the SQL directly. In this document it comes from
                // the fixed list in GetExistingTables.
                var statement = "SELECT " + selctCols +
                                " FROM " +
                                table + " " + where;

                statements.Add(statement);

                scope.SetScopeReturnValue(statements);
                return statements;
            }
        }

        /// <summary>
        /// Finds commas with position(',' in column) &gt; 0, and the I_BELEG variant tests mandant
        /// instead of datei_name_domain.
        /// </summary>
        private IList<string> GetUidNotCorrectStatementsByTable(string table)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, DataBaseAccessModule.GetUidNotCorrectStatementByTable, $""))
            {
                var tableManager = WorkItem.Services.Get<IDQToolSystemManager>();
                IList<string> statements = new List<string>();

                var where = table switch
                {
                    "I_BELEG" => tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                        ? " WHERE (ddcname is not null and position(',' in ddcname)>0) OR (mandant is not null and position(',' in mandant)>0)"
                        : " WHERE (\"ddcname\" is not null and position(',' in ddcname)>0) OR (\"mandant\" is not null and position(',' in mandant)>0)",
                    _ => tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                        ? " WHERE (ddcname is not null and position(',' in ddcname)>0) OR (datei_name_domain is not null and position(',' in datei_name_domain)>0)"
                        : " WHERE (\"ddcname\" is not null and position(',' in ddcname)>0) OR (\"datei_name_domain\" is not null and position(',' in datei_name_domain)>0)"
                };

                string fileDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " datei_datum "
                    : " \"datei_datum\" ";

                string skanDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " datum_scan "
                    : " \"datum_scan\" ";

                string sTagesNummerStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " scanstapelnummer "
                    : " \"scanstapelnummer\" ";

                string ddcDatumStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " ddc_datum "
                    : " \"ddc_datum\" ";

                string dcNameStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? " coalesce(ddcname, '') "
                    : " coalesce(\"ddcname\", '') ";


                string fileNameStr = tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres ?
                    " coalesce(datei_name_domain, '') " : " coalesce(\"datei_name_domain\", '') ";

                // Position 2 is always coalesced: mandant renamed to datei_name_domain for
                // I_BELEG, and datei_name_domain itself for other tables.
                var tableCols = table switch
                {
                    "I_BELEG" =>
                        tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                            ? " coalesce(mandant, '') as datei_name_domain "
                            : " coalesce(\"mandant\", '') as \"datei_name_domain\" ",
                    _ => fileNameStr
                };

                // I_BELEG selects four columns padded with NULLs to seven, and other tables select
                // seven in MapToDocResult's order.
                var selctCols = table switch
                {
                    "I_BELEG" => " xxsysid, " + dcNameStr + ", " + tableCols + ", " + ddcDatumStr + ", NULL, NULL, NULL",
                    _ => " xxsysid, " + dcNameStr + ", " + tableCols + ", " + ddcDatumStr + ", " + fileDatumStr +
                         ", " + skanDatumStr + ", " + sTagesNummerStr
                };

                var statement = "SELECT " + selctCols +
                                " FROM " +
                                table + " " + where;

                statements.Add(statement);

                scope.SetScopeReturnValue(statements);
                return statements;
            }
        }

        /// <summary>
        /// On Postgres the integer is read directly. Other database types read the field's bytes,
        /// decode them as ASCII and parse them, so the bytes of "42" give 42, and non-digit text
        /// makes int.Parse throw FormatException.
        /// </summary>
        private int GetIntValueFromField(IReader reader, int index)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Job, DataBaseAccessModule.GetIntValueFromField, $""))
            {
                var tableManager = WorkItem.Services.Get<IDQToolSystemManager>();

                var returnValue =  tableManager.GetDatabaseType() == PlugInDatabaseType.Postgres
                    ? reader.GetInt(index)
                    : int.Parse(System.Text.ASCIIEncoding.ASCII.GetString(reader.GetBytes(index)));
            
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }
    }
}
