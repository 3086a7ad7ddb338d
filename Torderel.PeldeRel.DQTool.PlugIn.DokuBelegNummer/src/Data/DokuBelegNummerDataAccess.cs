/*
 * Scans the requested document tables for rows whose number is zero or shared by several rows, and
 * looks up replacement numbers. The two Execute methods loop over the table names and get each
 * table's SQL from the private query builders. Each query runs on the connection and transaction
 * held by the data-model connection manager, and each row is mapped into a DQToolDocumentResult
 * tagged with an issue key. GetNextFreeDocumentNumber asks the datastore management service for a
 * number instead of querying SQL. Both services are resolved lazily and then cached. Every public
 * method records its failure and rethrows it as a DQPlugInException carrying Resource.EXC00001.
 */
using Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Data;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.Data
{
    public class DokuBelegNummerDataAccess
    {
        #region Fields

        /// <summary>
        /// Used only to reach its service collection when the connection manager is first needed.
        /// </summary>
        private WorkItem WorkItem { get; set; }

        private IDmsDataModelConnectionManager _dataModelConnectionManager;

        /// <summary>
        /// Resolved on first access rather than in the constructor, so the work item's services
        /// only have to be registered before the first query runs; once cached, the value is never
        /// looked up again.
        /// </summary>
        private IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                if (_dataModelConnectionManager == null)
                    _dataModelConnectionManager = WorkItem.Services.Get<IDmsDataModelConnectionManager>();
                return _dataModelConnectionManager;
            }
        }

        private IDmsDatastoreManagementService _datastoreManagementService;

        /// <summary>
        /// Resolved through the static DmsServiceProvider rather than the work item, and cached the
        /// same way.
        /// </summary>
        private IDmsDatastoreManagementService dmsDatastoreManager
        {
            get
            {
                if (_datastoreManagementService == null)
                {
                    _datastoreManagementService = DmsServiceProvider.GetService<IDmsDatastoreManagementService>();
                }
            return _datastoreManagementService;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the work item; no service lookup or database access happens until a method
        /// is called.
        /// </summary>
        public DokuBelegNummerDataAccess(WorkItem workItm)
        {
            this.WorkItem = workItm;
        }

        #endregion

        #region Public Methods (Executes)
        /// <summary>
        /// Get the doku belegNummer if zero from all tables
        /// </summary>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public IList<DQToolDocumentResult> ExecuteDokuBelegNumberIsZero(IList<string> tableNames)
        {
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.DefaultReasons, DataAccessModule.ExecuteDokuBelegNumberIsZero, string.Empty, Resource.PlugInNameText, this))
            {
                // Rows from all tables collect in one list, in the order of tableNames and then in
                // reader order; an empty tableNames yields an empty list.
                IList<DQToolDocumentResult> tableResults = new List<DQToolDocumentResult>();

                try
                {
                    foreach (string table in tableNames)
                    {
                        // A name the builder does not recognise yields an empty query string, and
                        // running that command fails and surfaces through the catch below.
                        string query = this.GetDokuBelegNummerIsZero(table);

                        // Connection and transaction come from the same handler, so the query runs
                        // inside whatever transaction that handler currently holds.
                        using (SqlCommand com = new SqlCommand(query, this.DataModelConnectionManager.GetConnectionHandler().SqlConnection, this.DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                        {
                            // Ten minutes, in place of the ADO.NET default of 30 seconds.
                            com.CommandTimeout = 600;

                            using (SqlDataReader reader = com.ExecuteReader(CommandBehavior.Default))
                            {
                                while (reader.Read())
                                {
                                    DQToolDocumentResult docResult = this.MapToDocResult(reader, table);

                                    // The key is the resource prefix followed directly by the
                                    // system id, so a row with id 1234 gets prefix + "1234", and
                                    // an unreadable id gives prefix + "-1".
                                    docResult.IssueKeys.Add(Resource.IssueKeyDokuBelegNummerIsZero + docResult.XXSysId);

                                    tableResults.Add(docResult);
                                }
                            }
                        }
                    }

                    recorder.SetScopeReturnValue(tableResults);
                    return tableResults;
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DataAccessModule.ExecuteDokuBelegNumberIsZero, exc);
                    throw new DQPlugInException(Resource.EXC00001, exc);
                }
            }
        }

        /// <summary>
        /// Get the duplicated doku belegNummer from all tables
        /// </summary>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public IList<DQToolDocumentResult> ExecuteDuplicateDokuBelegNummer(IList<string> tableNames)
        {
            // Same flow as the zero scan, differing only in the query builder, the issue key
            // prefix and the recorder module code.
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.DefaultReasons, DataAccessModule.ExecuteDuplicateDokuBelegNumber, string.Empty, Resource.PlugInNameText, this))
            {
                IList<DQToolDocumentResult> tableResults = new List<DQToolDocumentResult>();

                try
                {
                    foreach (string table in tableNames)
                    {
                        string query = this.GetDuplicateDokuBelegNummer(table);

                        using (SqlCommand com = new SqlCommand(query, this.DataModelConnectionManager.GetConnectionHandler().SqlConnection, this.DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                        {
                            com.CommandTimeout = 600;

                            using (SqlDataReader reader = com.ExecuteReader(CommandBehavior.Default))
                            {
                                while (reader.Read())
                                {
                                    DQToolDocumentResult docResult = this.MapToDocResult(reader, table);

                                    docResult.IssueKeys.Add(Resource.IssueKeyDuplicateDokuBelegNummer + docResult.XXSysId);
                                    
                                    tableResults.Add(docResult);
                                }
                            }
                        }
                    }

                    recorder.SetScopeReturnValue(tableResults);
                    return tableResults;
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DataAccessModule.ExecuteDuplicateDokuBelegNumber, exc);
                    throw new DQPlugInException(Resource.EXC00001, exc);
                }
            }
        }

        /// <summary>
        /// Calculate the next free doku belegNummer for a table
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public int GetNextFreeDocumentNumber(string tableName)
        {
            // A null table name is logged as an empty string.
            using (DmsRecorder.RecordScope(Reasons.DefaultReasons, DataAccessModule.ExecuteNextFreeDocumentNumber, tableName ?? string.Empty, Resource.PlugInNameText, this))
            {
                try
                {
                    IReadOnlyCollection<string> docNumbers;
                    // Passes 1 to the service, and only the first returned entry is used.
                    if (!dmsDatastoreManager.GetArchiveNumbers(tableName, 1, out docNumbers))
                    {
                        // This exception is caught by the handler below and wrapped again, so
                        // callers see Resource.EXC00001 with this message as the inner exception.
                        throw new DQPlugInException("Could not retrieve DocumentNumbers from " + tableName);
                    }
                    // The service returns strings, so "1024" becomes 1024. A non-numeric entry
                    // throws FormatException and an empty collection makes First throw; both are
                    // wrapped below.
                    return Convert.ToInt32(docNumbers.First());
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DataAccessModule.GetNextFreeDocumentNumber, exc);
                    throw new DQPlugInException(Resource.EXC00001, exc);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Select the Query for get the doku belegNummer is zero for the database tables
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private string GetDokuBelegNummerIsZero(string tableName)
        {
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.DefaultReasons, DataAccessModule.GetDokuBelegNummerIsZero, string.Empty, Resource.PlugInNameText, this))
            {
                string returnValue = string.Empty;
                
                // Matching is exact and case-sensitive, so "i_archiv" or any other table falls
                // through and the empty string is returned.
                switch (tableName)
                {
                    case "I_ARCHIV":
                        // Each query aliases its number column as DOKU_NR so that all three tables
                        // return it under one name. Rows whose SYSINDEXSTATE is 65000 or more are
                        // left out of every query.
                        returnValue = @" SELECT  A.XXSYSID, A.XHDOC, A.DOKU_NR AS DOKU_NR, A.ARP_BEREICH_BEZ, A.ARP_ORDNER_BEZ,
                                            A.ARP_REGISTER_BEZ, A.MANDANT_NR, A.MANDANT_BEZ 
                                    FROM    I_ARCHIV AS A
                                    WHERE   (A.DOKU_NR = '0') AND A.SYSINDEXSTATE < 65000";
                        break;
                    case "I_BELEG":
                        // I_BELEG keeps its number in BELEG_NR, which is selected twice: once
                        // aliased and once under its own name.
                        returnValue = @" SELECT  B.XXSYSID, B.XHDOC, B.BELEG_NR AS DOKU_NR, B.BELEG_NR, B.MANDANT_NR, B.MANDANT_BEZ 
                                    FROM    I_BELEG AS B
                                    WHERE   (B.BELEG_NR = '0') AND B.SYSINDEXSTATE < 65000"; 
                        break;
                    case "I_KAMMER":
                        returnValue = @" SELECT  K.XXSYSID, K.XHDOC, K.UNIQUE_DOK_ID, K.DOKU_NR AS DOKU_NR, K.ARP_BEREICH_BEZ, K.ARP_ORDNER_BEZ,
                                            K.ARP_REGISTER_BEZ, K.MANDANT_NR, K.MANDANT_BEZ 
                                    FROM    I_KAMMER AS K
                                    WHERE   (K.DOKU_NR = '0') AND K.SYSINDEXSTATE < 65000";
                        break;
                        
                }

                recorder.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Select the Query for get the duplicated doku belegNummer for the database tables
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private string GetDuplicateDokuBelegNummer(string tableName)
        {
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.DefaultReasons, DataAccessModule.GetDuplicateDokuBelegNummer, tableName ?? string.Empty, Resource.PlugInNameText, this))
            {
                string returnValue = string.Empty;

                switch (tableName)
                {
                    case "I_ARCHIV":
                        // The subquery groups the non-excluded rows by number and keeps numbers
                        // that occur more than once; COUNT(DOKU_NR) skips NULLs, so NULL never
                        // forms a group. With numbers 17, 17, 17 and 5, all three rows with 17 are
                        // returned, including the first holder, and the row with 5 is not.
                        returnValue = @" SELECT  A.XXSYSID, A.XHDOC, A.UNIQUE_DOK_ID, A.DOKU_NR AS DOKU_NR, A.ARP_BEREICH_BEZ, A.ARP_ORDNER_BEZ,
                                            A.ARP_REGISTER_BEZ, A.MANDANT_NR, A.MANDANT_BEZ 
                                    FROM    I_ARCHIV AS A
                                    WHERE   ((NOT A.DOKU_NR IS NULL) AND A.DOKU_NR != '') 
                                            AND A.SYSINDEXSTATE < 65000 
                                            AND A.DOKU_NR 
                                                IN  (SELECT DOKU_NR FROM I_ARCHIV 
                                                    WHERE SYSINDEXSTATE < 65000 GROUP BY DOKU_NR HAVING COUNT(DOKU_NR) > 1)";
                        break;
                    case "I_BELEG":
                        // Same duplicate rule as I_ARCHIV, grouped on BELEG_NR.
                        returnValue = @" SELECT  B.XXSYSID, B.XHDOC, B.UNIQUE_DOK_ID, B.BELEG_NR AS DOKU_NR, B.MANDANT_NR, B.MANDANT_BEZ 
                                    FROM    I_BELEG AS B
                                    WHERE   ((NOT B.BELEG_NR IS NULL) AND B.BELEG_NR != '') 
                                            AND B.SYSINDEXSTATE < 65000 
                                            AND B.BELEG_NR 
                                                IN  (SELECT BELEG_NR FROM I_BELEG 
                                                    WHERE SYSINDEXSTATE < 65000 GROUP BY BELEG_NR HAVING COUNT(BELEG_NR) > 1) ";
                        break;
                    case "I_KAMMER":
                        // Same duplicate rule as I_ARCHIV, applied to I_KAMMER.
                        returnValue = @" SELECT  K.XXSYSID, K.XHDOC, K.UNIQUE_DOK_ID, K.DOKU_NR AS DOKU_NR, K.ARP_BEREICH_BEZ, K.ARP_ORDNER_BEZ,
                                            K.ARP_REGISTER_BEZ, K.MANDANT_NR, K.MANDANT_BEZ 
                                    FROM    I_KAMMER AS K
                                    WHERE   ((NOT K.DOKU_NR IS NULL) AND K.DOKU_NR != '') 
                                            AND K.SYSINDEXSTATE < 65000 
                                            AND K.DOKU_NR 
                                                IN  (SELECT DOKU_NR FROM I_KAMMER 
                                                    WHERE SYSINDEXSTATE < 65000 GROUP BY DOKU_NR HAVING COUNT(DOKU_NR) > 1) ";
                        break;
                }
                recorder.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Map a select to create a doc result 
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private DQToolDocumentResult MapToDocResult(SqlDataReader reader, string table)
        {
            // XXSYSID, XHDOC and DOKU_NR are read, by name, so every query must select them; the name
            // indexer of SqlDataReader throws IndexOutOfRangeException for a missing column.
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.DefaultReasons, DataAccessModule.MapToDocResult, "{0}--{1}", Resource.PlugInNameText, this, reader, table))
            {

                DQToolDocumentResult tableResult = new DQToolDocumentResult();

                tableResult.XXSysId = GetIntValuesFromField(reader["XXSYSID"]);
                tableResult.DDCName = table;
                // A database NULL arrives as DBNull, whose ToString gives an empty string.
                tableResult.XHDoc = reader["XHDOC"].ToString();
                tableResult.DocumentNumber = GetIntValuesFromField(reader["DOKU_NR"]);
                // Parsed for every row; a non-numeric resource value throws FormatException, which
                // aborts the scan.
                tableResult.PlugInId = int.Parse(Resource.PlugInId);

                recorder.SetScopeReturnValue(tableResult);
                return tableResult;
            }
        }

        /// <summary>
        /// Returns a int value from the fieldvalue or -1 if the fieldvalue can not be parsed.
        /// </summary>
        /// <param name="fieldValue">DataBase Field Value</param>
        private int GetIntValuesFromField(object fieldValue)
        {
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.DefaultReasons, DataAccessModule.GetIntValuesFromField, string.Empty, Resource.PlugInNameText, this))
            {
                int result;
                string parseValue;

                // A database NULL arrives as DBNull rather than null, becomes an empty string and
                // fails the parse below, so both null and NULL end as -1.
                if (fieldValue == null)
                    parseValue = "-1";
                else
                    parseValue = fieldValue.ToString();

                // Uses the default integer style: "42" and " 42 " give 42, while "4.2" or a value
                // beyond the int range gives -1, which cannot be told apart from a stored -1.
                if (!int.TryParse(parseValue, out result))
                    result = -1;

                recorder.SetScopeReturnValue(result);
                return result;
            }
        }

        #endregion

    }
}
