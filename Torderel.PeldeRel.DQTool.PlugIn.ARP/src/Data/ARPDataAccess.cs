/*
 * Runs per-table SQL checks against archive tables over a window of document numbers and turns
 * each returned row into an ARPQueryResult. ExecuteArpValidationQuery goes through the requested
 * table names in order. For each one it finds the table's setup in the plug-in state, skips tables
 * marked finished, and gets the statement from GetStatementByTable. It then binds the range from
 * the state's current position and package size and maps each row through MapToARPQueryResult,
 * which uses GetIntValueFromField for numeric columns. Every command runs on the connection and
 * transaction of one connection manager, resolved lazily from the work item, and any failure
 * discards all rows gathered so far.
 */
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel.ConfigurationItems;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.Data
{
    /// <summary>
    /// An instance caches its connection manager after first use, so it stays bound to the work
    /// item it was built with.
    /// </summary>
    public class ARPDataAccess
    {
        /// <summary>
        /// Stays null until DataModelConnectionManager is first read.
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;
        private WorkItem WorkItem { get; set; }

        /// <summary>
        /// Resolved from WorkItem.Services on the first read and cached afterwards; if the lookup
        /// yields null, it is repeated on the next read.
        /// </summary>
        private IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                if (_dataModelConnectionManager == null)
                {
                    _dataModelConnectionManager = this.WorkItem.Services.Get<IDmsDataModelConnectionManager>();
                }

                return _dataModelConnectionManager;
            }
        }

        /// <summary>
        /// The work item is not checked here, so a null one only fails later, when the connection
        /// manager is first resolved.
        /// </summary>
        public ARPDataAccess(WorkItem workItem)
        {
            this.WorkItem = workItem;
        }

        /// <summary>
        /// Returns rows of all unfinished tables, concatenated in the order of tableNames, each
        /// table's rows sorted by DOKU_NR; an empty tableNames gives an empty list.
        /// </summary>
        public IEnumerable<ARPQueryResult> ExecuteArpValidationQuery(IList<string> tableNames, DQToolPlugInStatus state)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Functional, OpCodes.DataBaseAccessModule.ExcuteArpValidationQuery))
            {
                IList<ARPQueryResult> resultList = new List<ARPQueryResult>();

                try
                {
                    foreach (string table in tableNames)
                    {
                        // The statement is built before the setup check; a table name other than
                        // I_ARCHIV or I_KAMMER yields only an ORDER BY clause, which fails when
                        // executed and ends up wrapped by the catch below.
                        string sqlString = GetStatementByTable(table);

                        // Matches the setup by exact, case-sensitive name; a missing setup aborts
                        // the whole call, including tables already read.
                        var archiveSetup = state.ArchiveSetup.FirstOrDefault(s => s.Archive == table);
                        if (archiveSetup == null)
                            throw new DQPlugInException("archiveSetup is <null>");

                        // Finished tables add nothing and issue no query.
                        if (archiveSetup.IsFinished)
                            continue;

                        // Both the connection and the transaction come from the handler, so the
                        // query sees uncommitted changes made in that transaction.
                        using (SqlCommand sqlCommand = new SqlCommand(sqlString, DataModelConnectionManager.GetConnectionHandler().SqlConnection, DataModelConnectionManager.GetConnectionHandler().SqlTransaction))
                        {
                            // Ten minutes, since one package may scan and join a large archive
                            // table.
                            sqlCommand.CommandTimeout = 600;

                            // The window is inclusive on both ends: position 1000 with package
                            // size 500 gives docFrom 1001 and docTo 1500; a package size of 0
                            // makes docFrom exceed docTo, so no rows match.
                            sqlCommand.Parameters.AddWithValue("@docFrom", state.CurrentDocumentPosition + 1);
                            sqlCommand.Parameters.AddWithValue("@docTo", state.CurrentDocumentPosition + state.PackageSize);

                            using (var dataReader = sqlCommand.ExecuteReader())
                            {
                                while (dataReader.Read())
                                {
                                    // Each row is tagged with its source table so results from
                                    // several tables stay distinguishable.
                                    var result = this.MapToARPQueryResult(dataReader, table);
                                    resultList.Add(result);
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Every exception, including the missing-setup one, is recorded and rethrown
                    // as a new DQPlugInException with the original as inner exception, so callers
                    // see a single exception type.
                    DmsRecorder.RecordError(OpCodes.DataBaseAccessModule.ExcuteArpValidationQuery, exc);
                    throw new DQPlugInException(Resources.Exc00001, exc);
                }

                // The count covers all tables queried in this call.
                scope.RecordInformation("ARPQueryResultList Count: {0}", resultList.Count);
                scope.SetScopeReturnValue(resultList);
                return resultList;
            }
        }

        /// <summary>
        /// Text columns use ToString, so a database NULL (DBNull) becomes an empty string; numeric
        /// columns go through GetIntValueFromField, so NULL or non-numeric values become -1.
        /// </summary>
        private ARPQueryResult MapToARPQueryResult(SqlDataReader reader, string table)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Functional, OpCodes.DataBaseAccessModule.ExcuteArpValidationQuery))
            {
                ARPQueryResult result = new ARPQueryResult();
                result.XXSysId = GetIntValueFromField(reader["XXSYSID"]);
                result.XHDoc = reader["XHDOC"].ToString();
                result.DdcName = table;
                result.UniqueDocId = reader["UNIQUE_DOK_ID"].ToString();
                result.DokuNr = GetIntValueFromField(reader["DOKU_NR"]);
                result.BereichBez = reader["ARP_BEREICH_BEZ"].ToString();
                result.BereichId = GetIntValueFromField(reader["ARP_BEREICH_ID"]);
                result.OrdnerBez = reader["ARP_ORDNER_BEZ"].ToString();
                result.OrdnerId = GetIntValueFromField(reader["ARP_ORDNER_ID"]);
                result.RegisterBez = reader["ARP_REGISTER_BEZ"].ToString();
                result.RegisterId = GetIntValueFromField(reader["ARP_REGISTER_ID"]);
                result.MandantBez = reader["MANDANT_BEZ"].ToString();
                result.MandantNr = GetIntValueFromField(reader["MANDANT_NR"]);

                scope.SetScopeReturnValue(result);

                return result;
            }
        }

        /// <summary>
        /// Converts through text: null gives -1, DBNull gives an empty string that fails to parse
        /// and so -1, "42" gives 42, and "3.5" or a value beyond int range gives -1; a stored -1
        /// therefore cannot be told apart from a missing value.
        /// </summary>
        private int GetIntValueFromField(object fieldValue)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Functional, DataBaseAccessModule.GetIntValueFromField))
            {
                int outResult;
                string value = fieldValue == null ? "-1" : fieldValue.ToString();
                if (!int.TryParse(value, out outResult))
                    outResult = -1;

                scope.SetScopeReturnValue(outResult);
                return outResult;
            }
        }

        /// <summary>
        /// Both statements read rows with SYSINDEXSTATE below 65000 and join the register, folder
        /// and area lookups on the same condition. A document is flagged when its folder or area id
        /// is empty or has no lookup match, or when its folder or area name differs from the
        /// lookup's name. It is also flagged when the area id differs from the folder's area link,
        /// or the folder id differs from the register's folder link.
        /// </summary>
        private string GetStatementByTable(string table)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Functional, OpCodes.DataBaseAccessModule.GetStatementByTable, table ?? String.Empty))
            {
                string statement = string.Empty;
                // A table that matches no case, null included, leaves the statement empty.
                switch (table)
                {
                    // Adds a register check: an empty or unmatched register id is flagged only
                    // when the document carries a register name. Example of the link check: area
                    // id 3 with a folder whose area link is 4 is flagged. A register without a
                    // folder link compares equal and passes.
                    case "I_ARCHIV":
                        statement = @"SELECT 
                                A.XXSYSID, A.XHDOC, A.UNIQUE_DOK_ID, A.DOKU_NR, A.ARP_BEREICH_BEZ, A.ARP_BEREICH_ID, A.ARP_ORDNER_BEZ, A.ARP_ORDNER_ID, 
                                A.ARP_REGISTER_BEZ, A.ARP_REGISTER_ID, A.ARP_FACH_BEZ, A.MANDANT_NR, A.MANDANT_BEZ 
                                --,REG.*, ORD.*, BER.*
                            FROM I_ARCHIV AS A 
                            LEFT OUTER JOIN N_ARP_REGISTER AS REG
                                  ON A.ARP_REGISTER_ID = REG.ARP_REGISTER_ID 
                                        AND REG.SYSINDEXSTATE < 65000
                            LEFT OUTER JOIN N_ARP_ORDNER AS ORD
                                  ON A.ARP_ORDNER_ID = ORD.ARP_ORDNER_ID
                                        AND ORD.SYSINDEXSTATE < 65000
                            LEFT OUTER JOIN N_ARP_BEREICH AS BER
                                  ON A.ARP_BEREICH_ID = BER.ARP_BEREICH_ID
                                        AND BER.SYSINDEXSTATE < 65000
      
                            WHERE       A.SYSINDEXSTATE < 65000
                                  --AND A.ARP_REGISTER_BEZ IS NOT NULL 
                                  AND 
                                  (
                                        (
                                              ((REG.ARP_REGISTER_ID IS NULL OR ISNULL(A.ARP_REGISTER_ID, 0) = 0 OR A.ARP_REGISTER_ID = '') 
                                                AND ISNULL(A.ARP_REGISTER_BEZ, '') <> '')
                                              OR 
                                                (ORD.ARP_ORDNER_ID IS NULL OR ISNULL(A.ARP_ORDNER_ID, 0) = 0 OR A.ARP_ORDNER_ID = '') 
                                              OR (BER.ARP_BEREICH_ID IS NULL OR ISNULL(A.ARP_BEREICH_ID, 0) = 0 OR A.ARP_BEREICH_ID = '')
                                        )
                                        OR
                                        (
                                              --ISNULL(A.ARP_REGISTER_BEZ, '') != ISNULL(REG.ARP_REGISTER_BEZ, '')
                                              --OR 
                                                ISNULL(A.ARP_ORDNER_BEZ, '') != ISNULL(ORD.ARP_ORDNER_BEZ, '')
                                              OR ISNULL(A.ARP_BEREICH_BEZ, '') != ISNULL(BER.ARP_BEREICH_BEZ_DMS, '')
                                        )
                                        OR
                                        (
                                              -- Prüfung ob die LINK <-> ID Verbindung passt
                                              ISNULL(BER.ARP_BEREICH_ID, -1) != ISNULL(ORD.ARP_BEREICH_LINK, -1)
                                              OR ORD.ARP_ORDNER_ID != ISNULL(REG.ARP_ORDNER_LINK, ORD.ARP_ORDNER_ID)
                                        )
                                  ) 
                                  AND DOKU_NR >= @docFrom AND DOKU_NR <= @docTo 
                                  ";
                        break;
                    // Same checks as I_ARCHIV except that nothing about the register is tested, so
                    // register ids and names may be missing or unmatched without flagging.
                    case "I_KAMMER":
                        statement = @"SELECT 
                                A.XXSYSID, A.XHDOC, A.UNIQUE_DOK_ID, A.DOKU_NR, A.ARP_BEREICH_BEZ, A.ARP_BEREICH_ID, A.ARP_ORDNER_BEZ, A.ARP_ORDNER_ID, 
                                A.ARP_REGISTER_BEZ, A.ARP_REGISTER_ID, A.ARP_FACH_BEZ, A.MANDANT_NR, A.MANDANT_BEZ 
                                --,REG.*, ORD.*, BER.*
                            FROM I_KAMMER AS A 
                            LEFT OUTER JOIN N_ARP_REGISTER AS REG
                                  ON A.ARP_REGISTER_ID = REG.ARP_REGISTER_ID 
                                        AND REG.SYSINDEXSTATE < 65000
                            LEFT OUTER JOIN N_ARP_ORDNER AS ORD
                                  ON A.ARP_ORDNER_ID = ORD.ARP_ORDNER_ID
                                        AND ORD.SYSINDEXSTATE < 65000
                            LEFT OUTER JOIN N_ARP_BEREICH AS BER
                                  ON A.ARP_BEREICH_ID = BER.ARP_BEREICH_ID
                                        AND BER.SYSINDEXSTATE < 65000
      
                            WHERE       A.SYSINDEXSTATE < 65000
                                  --AND A.ARP_REGISTER_BEZ IS NOT NULL 
                                  AND 
                                  (
                                        (
                                              --(REG.ARP_REGISTER_ID IS NULL OR ISNULL(A.ARP_REGISTER_ID, 0) = 0 OR A.ARP_REGISTER_ID = '') 
                                              --OR 
                                                (ORD.ARP_ORDNER_ID IS NULL OR ISNULL(A.ARP_ORDNER_ID, 0) = 0 OR A.ARP_ORDNER_ID = '') 
                                              OR (BER.ARP_BEREICH_ID IS NULL OR ISNULL(A.ARP_BEREICH_ID, 0) = 0 OR A.ARP_BEREICH_ID = '')
                                        )
                                        OR
                                        (
                                              --ISNULL(A.ARP_REGISTER_BEZ, '') != ISNULL(REG.ARP_REGISTER_BEZ, '')
                                              --OR 
                                                ISNULL(A.ARP_ORDNER_BEZ, '') != ISNULL(ORD.ARP_ORDNER_BEZ, '')
                                              OR ISNULL(A.ARP_BEREICH_BEZ, '') != ISNULL(BER.ARP_BEREICH_BEZ_DMS, '')
                                        )
                                        OR
                                        (
                                              -- Prüfung ob die LINK <-> ID Verbindung passt
                                              ISNULL(BER.ARP_BEREICH_ID, -1) != ISNULL(ORD.ARP_BEREICH_LINK, -1)
                                              OR ORD.ARP_ORDNER_ID != ISNULL(REG.ARP_ORDNER_LINK, ORD.ARP_ORDNER_ID)
                                        )
                                  )     
                                  AND DOKU_NR >= @docFrom AND DOKU_NR <= @docTo 
                                  ";
                        break;
                }

                // Ordering is appended once for every case; each statement ends with the range
                // filter, so the clause follows the WHERE condition.
                statement = statement + " ORDER BY DOKU_NR ";

                scope.SetScopeReturnValue(statement);

                return statement;
            }
        }
    }
}
