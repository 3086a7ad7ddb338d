/*
 * Finds rows in I_ARCHIV, I_BELEG and I_KAMMER whose status is either a not-editable catalogue
 * state or a value absent from the table's status catalogue, one numbered window at a time, and
 * returns each row as a StatusQueryResult. Both public scans take the table's state list from a
 * per-instance cache filled on first use. They build an IN or NOT IN statement with one @paramN
 * placeholder per state, bind those same states plus the @docFrom/@docTo bounds, and map every row
 * through MapToStatusQueryResult. All queries run on the connection and transaction of the manager
 * resolved from the WorkItem, and every failure is recorded and rethrown as DQPlugInException.
 * Three more methods return the editable state names of each catalogue.
 */
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.Status.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Torderel.PeldeRel.DQTool.PlugIn.Status.Data
{
    /// <summary>
    /// Keeps no open command or reader between calls; its only state is the lazily resolved
    /// connection manager and the two state caches, all of which live as long as the instance.
    /// </summary>
    public class DataAccess
    {
        /// <summary>
        /// Filled on first access through DataModelConnectionManager; nothing else reads or writes
        /// it.
        /// </summary>
        IDmsDataModelConnectionManager _dataModelConnectionManager;

        /// <summary>
        /// Maps a table name to its not-editable state names. Entries are added once and never
        /// removed in this class, so a catalogue change made after the first lookup is not seen by
        /// this instance.
        /// </summary>
        IDictionary<string, IList<string>> _cachedInactiveStatesByTable;
        /// <summary>
        /// Like the inactive cache, but holds every catalogue state of the table, whatever its
        /// not-editable flag.
        /// </summary>
        IDictionary<string, IList<string>> _cachedExistingStatesByTable;


        /// <summary>
        /// Source of services; only the constructor sets it.
        /// </summary>
        Framework.WorkItemModel.WorkItem WorkItem { get; set; }
        IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                // Resolved on first use and kept, so every later query goes through the same
                // manager and the constructor performs no service lookup.
                if(_dataModelConnectionManager == null)
                    _dataModelConnectionManager = WorkItem.Services.Get<IDmsDataModelConnectionManager>();
                return _dataModelConnectionManager;
            }
        }

        IDictionary<string, IList<string>> CachedInactiveStatesByTable
        {
            get
            {
                if (_cachedInactiveStatesByTable == null)
                    _cachedInactiveStatesByTable = new Dictionary<string, IList<string>>();
                return _cachedInactiveStatesByTable;
            }
        }

        IDictionary<string, IList<string>> CachedExistingStatesByTable
        {
            get
            {
                if (_cachedExistingStatesByTable == null)
                    _cachedExistingStatesByTable = new Dictionary<string, IList<string>>();
                return _cachedExistingStatesByTable;
            }
        }

        /// <summary>
        /// Only stores the work item; no database access happens until a query method runs.
        /// </summary>
        public DataAccess(Framework.WorkItemModel.WorkItem workItem)
        {
            WorkItem = workItem;
        }
        
        /// <summary>
        /// executes the sql query for the states the document/order should have.
        /// </summary>
        public IList<StatusQueryResult> ExecuteInactiveStateSqlQuery(IList<string> tableNames, DQToolPlugInStatus status)
        {
            // Everything below runs inside a recorder scope that the using block disposes, whether
            // the method returns or throws.
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.ExecuteInactiveStateSqlQuery))
            {
                // Collects hits from all tables in the order of tableNames. If any table throws,
                // the rows gathered so far are dropped, because the exception leaves the method
                // before the return.
                IList<StatusQueryResult> queryResult = new List<StatusQueryResult>();

                try
                {
                    //defining sql Statement
                    foreach (var table in tableNames)
                    {
                        //no states are configured
                        if (GetInactiveStatesByTable(table).Count == 0)
                            continue;

                        // A table with no not-editable states was skipped just above, since an
                        // empty IN () list is not valid T-SQL. Every other table needs an
                        // ArchiveSetup entry whose Archive equals the table name exactly. A
                        // missing entry raises DQPlugInException, which the catch below records
                        // and wraps a second time.
                        var archiveSetup = status.ArchiveSetup.FirstOrDefault(s => s.Archive == table);

                        if (archiveSetup == null)
                            throw new DQPlugInException("archiveSetup is <null>");

                        // A table whose setup is marked finished gets no query, so it contributes
                        // nothing however often the scan is repeated.
                        if (archiveSetup.IsFinished)
                            continue;
                        //select documents and orders of the tables where states is expected
                        var statement = GetInactiveStateDocumentsStatementByTable(table);

                        // The statement's placeholders were generated from the same cached list
                        // that is bound below, so placeholder names and parameter count match.
                        // Passing the handler's transaction lets the command run on a connection
                        // that already has an open local transaction.
                        using (SqlCommand sqlCommand = new SqlCommand(statement
                                                ,DataModelConnectionManager.GetConnectionHandler().SqlConnection
                                                ,DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                        {
                            // Binds states by position: with cached states A, B, C this adds
                            // @param0=A, @param1=B, @param2=C. Every lookup in the loop is a cache
                            // hit, so no extra query runs.
                            for (int i = 0; i < GetInactiveStatesByTable(table).Count; i++)
                            {
                                sqlCommand.Parameters.AddWithValue(string.Format("@param{0}", i), GetInactiveStatesByTable(table)[i]);
                            }

                            // Allows 600 seconds, i.e. ten minutes, per query.
                            sqlCommand.CommandTimeout = 600;
                            // The window is inclusive at both ends and starts just after the
                            // current position. With CurrentDocumentPosition 1000 and PackageSize
                            // 500 the query covers numbers 1001 to 1500, exactly 500 numbers.
                            sqlCommand.Parameters.AddWithValue("@docFrom", (status.CurrentDocumentPosition +1 ));
                            sqlCommand.Parameters.AddWithValue("@docTo", (status.CurrentDocumentPosition + status.PackageSize));


                            //execute and process the results of the query
                            using (SqlDataReader reader = sqlCommand.ExecuteReader())
                            {
                                // All rows are read and the reader is closed by its using block
                                // before the next table's command is created, so only one reader
                                // is open on the shared connection at a time.
                                while (reader.Read())
                                {
                                    //prepare a result mapping
                                    StatusQueryResult row = MapToStatusQueryResult(reader, table);

                                    queryResult.Add(row);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Records the original exception, then throws a DQPlugInException with the
                    // resource message and the original as inner exception. Callers therefore see
                    // one exception type for SQL, setup and mapping failures.
                    DmsRecorder.RecordError(DataAccessModule.ExecuteInactiveStateSqlQuery, e);
                    throw new DQPlugInException(Resource.Exc00001, e);
                }

                // The logged count is the total across all scanned tables, not per table.
                scopeRecorder.RecordInformation("State Issue Document Count: {0}", queryResult.Count);
                scopeRecorder.SetScopeReturnValue(queryResult);
                return queryResult;
            }
        }
        
        /// <summary>
        /// executes the sql query for the states the document/order should have.
        /// </summary>
        public IList<StatusQueryResult> ExecuteNotExistingStateSqlQuery(IList<string> tableNames, DQToolPlugInStatus status)
        {
            // Mirrors ExecuteInactiveStateSqlQuery, but excludes every catalogue state with NOT
            // IN, so a hit is a document whose state value appears nowhere in its table's
            // catalogue, editable or not.
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.ExecuteNotExistingStateSqlQuery))
            {
                IList<StatusQueryResult> queryResult = new List<StatusQueryResult>();

                try
                {
                    //defining sql Statement
                    foreach (var table in tableNames)
                    {
                        //no states are configured
                        if (GetExistingStatesByTable(table).Count == 0)
                            continue;

                        // Tables with an empty catalogue were skipped above, which avoids an
                        // invalid NOT IN () list. The setup lookup and the finished check follow
                        // the same rules as the inactive scan.
                        var archiveSetup = status.ArchiveSetup.FirstOrDefault(s => s.Archive == table);

                        if (archiveSetup == null)
                            throw new DQPlugInException("archiveSetup is <null>");

                        if (archiveSetup.IsFinished)
                            continue;
                        //select documents and orders of the tables where states is expected
                        var statement = GetExistingStateDocumentsStatementByTable(table);

                        using (SqlCommand sqlCommand = new SqlCommand(statement
                                                ,DataModelConnectionManager.GetConnectionHandler().SqlConnection
                                                ,DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                        {
                            // Binds all catalogue states in the order the cache holds them,
                            // matching the placeholders written by
                            // GetExistingStateDocumentsStatementByTable.
                            for (int i = 0; i < GetExistingStatesByTable(table).Count; i++)
                            {
                                sqlCommand.Parameters.AddWithValue(string.Format("@param{0}", i), GetExistingStatesByTable(table)[i]);
                            }

                            sqlCommand.CommandTimeout = 600;
                            // Uses the same inclusive window as the inactive scan: position 0 and
                            // package size 200 give numbers 1 to 200.
                            sqlCommand.Parameters.AddWithValue("@docFrom", (status.CurrentDocumentPosition + 1));
                            sqlCommand.Parameters.AddWithValue("@docTo", (status.CurrentDocumentPosition + status.PackageSize));


                            //execute and process the results of the query
                            using (SqlDataReader reader = sqlCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    //prepare a result mapping
                                    StatusQueryResult row = MapToStatusQueryResult(reader, table);

                                    queryResult.Add(row);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(DataAccessModule.ExecuteNotExistingStateSqlQuery, e);
                    throw new DQPlugInException(Resource.Exc00001, e);
                }

                scopeRecorder.RecordInformation("State Issue Document Count: {0}", queryResult.Count);
                scopeRecorder.SetScopeReturnValue(queryResult);
                return queryResult;
            }
        }

        /// <summary>
        /// gets all the states from N_DOKU_STATUS
        /// </summary>
        public IList<string> GetAllStatesFromNDokuStatus()
        {
            // Runs on the same connection and transaction as the scans. The result is not cached,
            // so each call queries the catalogue again.
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetAllStatesFromNDokuStatus))
            {
                IList<string> states = new List<string>();

                try
                {
                    // Returns only states whose not-editable flag is 0 and whose SYSINDEXSTATE is
                    // below 65000, i.e. the complement of the inactive list within the same
                    // catalogue.
                    var statement = "SELECT DOKU_STATUS_BEZ AS STATE FROM N_DOKU_STATUS WHERE SYSINDEXSTATE < 65000 AND DOKU_STATUS_NICHTEDITIERBAR = 0";

                    using (SqlCommand sqlCommand = new SqlCommand(statement, DataModelConnectionManager.GetConnectionHandler().SqlConnection, DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                    {
                        sqlCommand.CommandTimeout = 600;

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // ToString turns a NULL column into an empty string, so such a row
                                // still adds an entry.
                                states.Add(reader["STATE"].ToString());
                            }
                        }
                    }
                }
                catch (Exception e)
                {

                    DmsRecorder.RecordError(DataAccessModule.GetAllStatesFromNDokuStatus, e);
                    throw new DQPlugInException(Resource.Exc00001, e);
                }
                // An exception skips this, so a caller never receives a partly filled list.
                scopeRecorder.SetScopeReturnValue(states);
                return states;
            }
        }

        /// <summary>
        /// gets all the states from N_BO_DOKU_STATUS
        /// </summary>
        public IList<string> GetAllStatesFromNBoDokuStatus()
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetAllStatesFromNBoDokuStatus))
            {
                IList<string> states = new List<string>();

                try
                {
                    // Same filter as GetAllStatesFromNDokuStatus, applied to the cash-document
                    // catalogue N_BO_DOKU_STATUS.
                    var statement = "SELECT DOKU_STATUS_BEZ AS STATE FROM N_BO_DOKU_STATUS WHERE SYSINDEXSTATE < 65000 AND DOKU_STATUS_NICHTEDITIERBAR = 0";

                    using (SqlCommand sqlCommand = new SqlCommand(statement, DataModelConnectionManager.GetConnectionHandler().SqlConnection, DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                    {
                        sqlCommand.CommandTimeout = 600;

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                states.Add(reader["STATE"].ToString());
                            }
                        }
                    }
                }
                catch (Exception e)
                {

                    DmsRecorder.RecordError(DataAccessModule.GetAllStatesFromNBoDokuStatus, e);
                    throw new DQPlugInException(Resource.Exc00001, e);
                }
                scopeRecorder.SetScopeReturnValue(states);
                return states;
            }
        }

        /// <summary>
        /// gets all the states from N_BELEG_STATUS
        /// </summary>
        public IList<string> GetAllStatesFromNBelegStatus()
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetAllStatesFromNBelegStatus))
            {
                IList<string> states = new List<string>();

                try
                {
                    // The document catalogue uses BELEG_STATUS columns; the alias STATE lets the
                    // reader loop match the other two methods.
                    var statement = "SELECT BELEG_STATUS_BEZ AS STATE FROM N_BELEG_STATUS WHERE SYSINDEXSTATE < 65000 AND BELEG_STATUS_NICHTEDITIERBAR = 0";

                    using (SqlCommand sqlCommand = new SqlCommand(statement, DataModelConnectionManager.GetConnectionHandler().SqlConnection, DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                    {
                        sqlCommand.CommandTimeout = 600;

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                states.Add(reader["STATE"].ToString());
                            }
                        }
                    }
                }
                catch (Exception e)
                {

                    DmsRecorder.RecordError(DataAccessModule.GetAllStatesFromNBelegStatus, e);
                    throw new DQPlugInException(Resource.Exc00001, e);
                }
                scopeRecorder.SetScopeReturnValue(states);
                return states;
            }
        }

        #region Helper methods
        /// <summary>
        /// gets the states defined in a dataset.
        /// Archive -> N_DOKU_STATUS
        /// Cash Document -> N_BO_DOKU_STATUS
        /// Document -> N_BELEG_STATUS
        /// </summary>
        private string GetExistingStatesStatementByTable(string tableName)
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetExistingStatesStatementByTable, tableName))
            {
                string result = null;
                // Each branch selects every catalogue state of the table, whatever its
                // not-editable flag, aliased to STATE for the shared reader loop. An unrecognised
                // table name leaves the result null.
                switch (tableName)
                {
                    case "I_ARCHIV":
                        result = "SELECT DOKU_STATUS_BEZ AS STATE FROM N_DOKU_STATUS WHERE SYSINDEXSTATE < 65000";
                        break;
                    case "I_BELEG":
                        result = "SELECT BELEG_STATUS_BEZ AS STATE FROM N_BELEG_STATUS WHERE SYSINDEXSTATE < 65000";
                        break;
                    case "I_KAMMER":
                        result = "SELECT DOKU_STATUS_BEZ AS STATE FROM N_BO_DOKU_STATUS WHERE SYSINDEXSTATE < 65000";
                        break;
                    default:
                        break;
                }
                scopeRecorder.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// gets all the States with NOT EDITABLE flag.
        /// Archive -> N_DOKU_STATUS
        /// Cash Document -> N_BO_DOKU_STATUS
        /// Document -> N_BELEG_STATUS
        /// </summary>
        private string GetInactiveStateStatementByTable(string tableName)
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetInactiveStateStatementByTable, tableName))
            {
                string result = null;
                // Differs from the existing-state queries only by requiring the not-editable flag
                // to be 1. An unrecognised table name also returns null here.
                switch (tableName)
                {
                    case "I_ARCHIV":
                        result = "SELECT DOKU_STATUS_BEZ AS STATE FROM N_DOKU_STATUS WHERE SYSINDEXSTATE < 65000 AND DOKU_STATUS_NICHTEDITIERBAR = 1 ";
                        break;
                    case "I_BELEG":
                        result = "SELECT BELEG_STATUS_BEZ AS STATE FROM N_BELEG_STATUS WHERE SYSINDEXSTATE < 65000 AND BELEG_STATUS_NICHTEDITIERBAR = 1";
                        break;
                    case "I_KAMMER":
                        result = "SELECT DOKU_STATUS_BEZ AS STATE FROM N_BO_DOKU_STATUS WHERE SYSINDEXSTATE < 65000 AND DOKU_STATUS_NICHTEDITIERBAR = 1";
                        break;
                    default:
                        break;
                }
                scopeRecorder.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// executes the stateStatementByTable with the specific tableName and returns values in an Iist<string>
        /// </summary>
        private IList<string> GetExistingStatesByTable(string tableName)
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetExistingStatesByTable, tableName))
            {
                // A cache hit returns the same list instance earlier callers received. This keeps
                // the placeholder count of a built statement equal to the number of parameters
                // bound afterwards.
                if (CachedExistingStatesByTable.ContainsKey(tableName))
                {
                    scopeRecorder.SetScopeReturnValue("Found in cache");
                    return CachedExistingStatesByTable[tableName];
                }


                IList<string> results = new List<string>();

                //get existing states
                var statement = GetExistingStatesStatementByTable(tableName);

                try
                {
                    using (SqlCommand sqlCommand = new SqlCommand(statement
                                    , DataModelConnectionManager.GetConnectionHandler().SqlConnection
                                    , DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                    {
                        sqlCommand.CommandTimeout = 600;

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                results.Add(reader["STATE"].ToString());
                            }
                        }
                        // Added only after the reader finished without error, so a failed lookup
                        // leaves no entry and the next call queries again. An empty result is
                        // cached as well.
                        CachedExistingStatesByTable.Add(tableName, results);
                    }
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(DataAccessModule.GetExistingStatesByTable, e);
                    throw new DQPlugInException(Resource.Exc00001, e);
                }
                scopeRecorder.SetScopeReturnValue(results);
                return results;
            }
        }

        /// <summary>
        /// executes the stateStatementByTable with the specific tableName and returns values in an Iist<string>
        /// </summary>
        private IList<string> GetInactiveStatesByTable(string tableName)
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetInactiveStatesByTable, tableName))
            {
                // Same caching rule as GetExistingStatesByTable. The scans call this repeatedly
                // per table, and only the first call reaches the database.
                if (CachedInactiveStatesByTable.ContainsKey(tableName))
                {
                    scopeRecorder.SetScopeReturnValue("Found in cache");
                    return CachedInactiveStatesByTable[tableName];
                }


                IList<string> results = new List<string>();

                //get states not editable    
                var statement = GetInactiveStateStatementByTable(tableName);

                try
                {
                    using (SqlCommand sqlCommand = new SqlCommand(statement
                                    , DataModelConnectionManager.GetConnectionHandler().SqlConnection
                                    , DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                    {
                        sqlCommand.CommandTimeout = 600;

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                results.Add(reader["STATE"].ToString());
                            }
                        }
                        // Even an empty list is cached, so a table with no not-editable states is
                        // looked up once and then skipped by the scan without another query.
                        CachedInactiveStatesByTable.Add(tableName, results); 
                    }
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(DataAccessModule.GetInactiveStatesByTable, e);
                    throw new DQPlugInException(Resource.Exc00001, e);
                }
                scopeRecorder.SetScopeReturnValue(results);
                return results;
            }
        }

        /// <summary>
        /// gets all documents with a state that is not editable.
        /// Archive -> N_DOKU_STATUS
        /// Cash Document -> N_BO_DOKU_STATUS
        /// Document -> N_BELEG_STATUS
        /// </summary>
        private string GetInactiveStateDocumentsStatementByTable(string tableName)
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetInactiveStateDocumentsStatementByTable, tableName))
            {
                StringBuilder statement = new StringBuilder();
                // Every branch selects the same seven output columns and aliases the number column
                // to NUMMER and the status column to STATE, so MapToStatusQueryResult reads all
                // three tables alike.
                switch (tableName)
                {
                    case "I_ARCHIV":
                        statement.Append(@"SELECT 
                                            A.XXSYSID, A.XHDOC, A.UNIQUE_DOK_ID, A.DOKU_NR AS NUMMER, A.MANDANT_NR, A.MANDANT_BEZ, A.DOKU_STATUS AS STATE
                                        FROM I_ARCHIV AS A 
                                        WHERE DOKU_STATUS IN (");
                        break;
                    case "I_BELEG":
                        statement.Append(@"SELECT 
                                            B.XXSYSID, B.XHDOC, B.UNIQUE_DOK_ID, B.BELEG_NR AS NUMMER, B.MANDANT_NR, B.MANDANT_BEZ, B.BELEG_STATUS AS STATE
                                        FROM I_BELEG AS B
                                        WHERE BELEG_STATUS IN (");
                        break;
                    case "I_KAMMER":
                        statement.Append(@"SELECT 
                                            K.XXSYSID, K.XHDOC, K.UNIQUE_DOK_ID, K.DOKU_NR AS NUMMER, K.MANDANT_NR, K.MANDANT_BEZ, K.DOKU_STATUS AS STATE
                                        FROM I_KAMMER AS K
                                        WHERE DOKU_STATUS IN (");
                        break;
                    default:
                        break;
                }
                // Writes one placeholder per cached state, separated by commas: three states give
                // "@param0, @param1, @param2". The separator is skipped after the last one.
                for (int i = 0; i < GetInactiveStatesByTable(tableName).Count; i++)
                {
                    statement.Append(string.Format("@param{0}", i));
                    if (i + 1 < GetInactiveStatesByTable(tableName).Count)
                        statement.Append(", ");
                }

                // Closes the IN list. For I_BELEG with two states, the statement ends in
                // "BELEG_STATUS IN (@param0, @param1) AND SYSINDEXSTATE < 65000 AND  BELEG_NR >=
                // @docFrom AND BELEG_NR <= @docTo".
                statement.Append(") AND SYSINDEXSTATE < 65000");

                statement.Append(" AND ");
                // I_ARCHIV and I_KAMMER are bounded by DOKU_NR and I_BELEG by BELEG_NR, the same
                // columns selected as NUMMER above.
                switch (tableName)
                {
                    case "I_ARCHIV":
                    case "I_KAMMER":
                        statement.Append(" DOKU_NR >= @docFrom AND DOKU_NR <= @docTo");
                        break;
                    case "I_BELEG":
                        statement.Append(" BELEG_NR >= @docFrom AND BELEG_NR <= @docTo");
                        break;
                    default:
                        break;
                }

                string result = statement.ToString();
                scopeRecorder.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// gets all documents with a state that is editable and exists
        /// Archive -> N_DOKU_STATUS
        /// Cash Document -> N_BO_DOKU_STATUS
        /// Document -> N_BELEG_STATUS
        /// </summary>
        private string GetExistingStateDocumentsStatementByTable(string tableName)
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetExistingStateDocumentsStatementByTable, tableName))
            {
                StringBuilder statement = new StringBuilder();
                // Same layout as the inactive statement, but with NOT IN over every catalogue
                // state, so a row matches only when its status equals none of them.
                switch (tableName)
                {
                    case "I_ARCHIV":
                        statement.Append(@"SELECT 
                                            A.XXSYSID, A.XHDOC, A.UNIQUE_DOK_ID, A.DOKU_NR AS NUMMER, A.MANDANT_NR, A.MANDANT_BEZ, A.DOKU_STATUS AS STATE
                                        FROM I_ARCHIV AS A 
                                        WHERE DOKU_STATUS NOT IN (");
                        break;
                    case "I_BELEG":
                        statement.Append(@"SELECT 
                                            B.XXSYSID, B.XHDOC, B.UNIQUE_DOK_ID, B.BELEG_NR AS NUMMER, B.MANDANT_NR, B.MANDANT_BEZ, B.BELEG_STATUS AS STATE
                                        FROM I_BELEG AS B
                                        WHERE BELEG_STATUS NOT IN (");
                        break;
                    case "I_KAMMER":
                        statement.Append(@"SELECT 
                                            K.XXSYSID, K.XHDOC, K.UNIQUE_DOK_ID, K.DOKU_NR AS NUMMER, K.MANDANT_NR, K.MANDANT_BEZ, K.DOKU_STATUS AS STATE
                                        FROM I_KAMMER AS K
                                        WHERE DOKU_STATUS NOT IN (");
                        break;
                    default:
                        break;
                }
                // Placeholder names start again at @param0, because each statement gets its own
                // command with its own parameter collection.
                for (int i = 0; i < GetExistingStatesByTable(tableName).Count; i++)
                {
                    statement.Append(string.Format("@param{0}", i));
                    if (i + 1 < GetExistingStatesByTable(tableName).Count)
                        statement.Append(", ");
                }

                statement.Append(") AND SYSINDEXSTATE < 65000");

                statement.Append(" AND ");
                // The trailing space after @docTo has no effect on the query.
                switch (tableName)
                {
                    case "I_ARCHIV":
                    case "I_KAMMER":
                        statement.Append(" DOKU_NR >= @docFrom AND DOKU_NR <= @docTo ");
                        break;
                    case "I_BELEG":
                        statement.Append(" BELEG_NR >= @docFrom AND BELEG_NR <= @docTo ");
                        break;
                    default:
                        break;
                }

                string result = statement.ToString();
                scopeRecorder.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// simple mapping from record to result.
        /// </summary>
        private StatusQueryResult MapToStatusQueryResult(SqlDataReader reader, string table)
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.MapToStatusQueryResult))
            {
                StatusQueryResult statusQuery = new StatusQueryResult();
                // Numeric columns go through GetIntValueFromField, so a NULL or non-integer value
                // becomes -1 instead of throwing.
                statusQuery.XXSysId = GetIntValueFromField(reader["XXSYSID"]);
                // Records the source table so results from several tables can be told apart in one
                // list.
                statusQuery.DDCName = table;
                statusQuery.XHDoc = reader["XHDOC"].ToString();
                statusQuery.UniqueDocId = reader["UNIQUE_DOK_ID"].ToString();
                statusQuery.DocumentNumber = GetIntValueFromField(reader["NUMMER"]);
                // Parsed from the resource on every row. A non-numeric value throws
                // FormatException, which the calling scan records and wraps.
                statusQuery.PlugInId = int.Parse(Resource.PlugInId);
                statusQuery.ClientDescription = reader["MANDANT_BEZ"].ToString();
                statusQuery.ClientNumber = GetIntValueFromField(reader["MANDANT_NR"]);
                // String columns use ToString, so NULL becomes an empty string.
                statusQuery.State = reader["STATE"].ToString();
                
                scopeRecorder.SetScopeReturnValue(statusQuery);
                return statusQuery;
            }
        }

        /// <summary>
        /// simple mapping of a field to integer
        /// </summary>
        private int GetIntValueFromField(object fieldValue)
        {
            using (var scopeRecorder = DmsRecorder.RecordScope(Reasons.DataAccess, DataAccessModule.GetIntValueFromField))
            {
                int result;
                // Parses the text form of the value. null is replaced by "-1" and gives -1; DBNull
                // gives an empty string, which fails to parse and also yields -1; "42" gives 42;
                // text with a decimal point or a number outside the int range fails and yields -1.
                if (!int.TryParse(fieldValue == null ? "-1" : fieldValue.ToString(), out result))
                    result = -1;
                
                scopeRecorder.SetScopeReturnValue(result);
                return result;
            }
        }
        #endregion
    }
}
