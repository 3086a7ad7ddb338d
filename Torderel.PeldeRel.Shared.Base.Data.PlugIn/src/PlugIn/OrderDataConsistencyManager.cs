/*
 * Keeps the copied number and name columns of N_AUFTRAG in line with their master tables, and
 * writes batches of orders supplied as XML. Every public method follows one pattern: it opens a
 * recorder scope, takes a connection handler from the lazily fetched
 * IDmsDataModelConnectionManager, runs one multi-statement T-SQL batch through a SqlCommand and
 * logs the affected-row count. On any failure it logs the error and rethrows it wrapped in
 * DmsDataAccessException. The company/structure, client and case-file refreshes each come in a
 * one-key form and an all-rows form with the same statements but no key filter. Only SaveOrders
 * begins and commits its own transaction; the refresh methods use whatever transaction the handler
 * supplies.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    /// <summary>
    /// Manages redundant data in N_ORDER
    /// </summary>
    [Service(typeof(IOrderDataConsistencyManager))]
    public class OrderDataConsistencyManager : IOrderDataConsistencyManager
    {
        #region Fields

        /// <summary>
        /// The WorkItem from the constructor. Its Services collection is the only place the
        /// connection manager is fetched from, so it must stay set for the whole lifetime of the
        /// object.
        /// </summary>
        private readonly WorkItem _workItem;
        /// <summary>
        /// Cache for the connection manager. It is filled on the first use of
        /// DataModelConnectionManager and reused by every later call. Read it only through that
        /// property, because it is null until the property has run.
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;

        #endregion

        #region Construction

        /// <summary>
        /// Generated Constructor
        /// </summary>
        /// <param name="workItem">The current WorkItem object</param>
        public OrderDataConsistencyManager([ServiceDependency] WorkItem workItem)
        {
            // Only stores the WorkItem. No service is resolved here, so the lookup of
            // IDmsDataModelConnectionManager is put off until the first database call.
            _workItem = workItem;
        }

        #endregion

        #region Managed Properties

        /// <summary>
        /// Service DmsDataModelConnectionManager
        /// </summary>
        private IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                // Fast path: once the field is set, the recorder scope and the service lookup are
                // skipped, so only the first access is recorded.
                if (_dataModelConnectionManager == null)
                {
                    using (DmsRecorder.RecordScope(Reasons.DebugSWCallTree, OrderDataConsistencyManagerModule.DataModelConnectionManager))
                    {
                        // EnsureInitialized sets the field to the factory result only while the
                        // field is still null, then returns the field's value. If two threads pass
                        // the null check together, both get the same published instance, although
                        // the lookup may run twice. Writing the return value back into the same
                        // field changes nothing.
                        _dataModelConnectionManager = LazyInitializer.EnsureInitialized(ref _dataModelConnectionManager, () => _workItem.Services.Get<IDmsDataModelConnectionManager>());
                    }
                }
                // Returns the cached instance after the first lookup. Each method below calls
                // GetConnectionHandler on it once per operation.
                return _dataModelConnectionManager;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshs redundant data in N_ORDER for single company
        /// </summary>
        /// <param name="companyId">CompanyId</param>
        /// <exception cref="DmsDataAccessException">Error while refreshing redundant order data for single company.</exception>
        public void RefreshRedundantRelationCompanyAndStructures(Int32 companyId)
        {
            // Four UPDATEs in one batch share @UNT_ID: company number and name first, then branch,
            // subject area and cost centre. A statement changes only orders whose copy is NULL or
            // differs, so a rerun on consistent data reports 0. The structure statements also
            // require KZL_UNT_LINK = @UNT_ID, so an order of company 7 whose branch row links to
            // company 8 keeps its branch columns. For companyId 0, the first UPDATE matches
            // nothing because of the KZL_UNT_ID != 0 test. The IS NULL tests are needed because !=
            // against NULL yields unknown.
            string command = @"
                            -- Alle Aufträge mit abweichender Unternehmensnummer oder -bezeichnung zu einer UnternehmensId korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
							SET [KZL_UNT_NR] = unt.[KZL_UNT_NR],
								[AUFTRAG_UNTERNEHMEN] = unt.[KZL_UNT_BEZ]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_KZL_UNTERNEHMEN] unt
	                            ON auf.KZL_UNT_ID = unt.KZL_UNT_ID
                            WHERE  (auf.[KZL_UNT_ID] = @UNT_ID) 
								AND (auf.KZL_UNT_ID != 0) 
								AND (auf.[KZL_UNT_NR] IS NULL OR auf.[KZL_UNT_NR] != unt.[KZL_UNT_NR]
									OR auf.[AUFTRAG_UNTERNEHMEN] IS NULL OR auf.[AUFTRAG_UNTERNEHMEN] != unt.[KZL_UNT_BEZ]);

                            -- Alle Aufträge  mit abweichender Niederlassungsnummer oder -bezeichnung zu einer UnternehmensId korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
	                            SET [KZL_NL_NR] = nl.[KZL_NL_NR],
									[AUFTRAG_NL] = nl.[KZL_NL_BEZ]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_KZL_NL] nl
	                            ON auf.KZL_NL_ID = nl.KZL_NL_ID
                            WHERE ((auf.[KZL_UNT_ID] = @UNT_ID) AND (nl.[KZL_UNT_LINK] = @UNT_ID)) 
								AND (auf.[KZL_NL_NR] IS NULL OR auf.[KZL_NL_NR] != nl.[KZL_NL_NR]
									OR auf.[AUFTRAG_NL] IS NULL OR auf.[AUFTRAG_NL] != nl.[KZL_NL_BEZ]);

                            -- Alle Aufträge  mit abweichender Sachgebietsnummer oder -bezeichnung zu einer UnternehmensId korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
	                            SET [KZL_SG_NR] = sg.[KZL_SG_NR],
									[AUFTRAG_SACHGEBIET] = sg.[KZL_SG_BEZ]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_KZL_SACHGEBIET] sg
	                            ON auf.KZL_SG_ID = sg.KZL_SG_ID
                            WHERE ((auf.[KZL_UNT_ID] = @UNT_ID) AND (sg.[KZL_UNT_LINK] = @UNT_ID))
								AND (auf.[KZL_SG_NR] IS NULL OR auf.[KZL_SG_NR] != sg.[KZL_SG_NR]
									OR auf.[AUFTRAG_SACHGEBIET] IS NULL OR auf.[AUFTRAG_SACHGEBIET] != sg.[KZL_SG_BEZ]);

                            -- Alle Aufträge  mit abweichender Kostnummer oder -bezeichnung zu einer UnternehmensId korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
	                            SET [KZL_KST_NR] = kst.[KZL_KST_NR],
									[AUFTRAG_KST] = kst.[KZL_KST_BEZ]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_KZL_KST] kst
	                            ON auf.KZL_KST_ID = kst.KZL_KST_ID
                            WHERE ((auf.[KZL_UNT_ID] = @UNT_ID) AND (kst.[KZL_UNT_LINK] = @UNT_ID))
								AND (auf.[KZL_KST_NR] IS NULL OR auf.[KZL_KST_NR] != kst.[KZL_KST_NR]
									OR auf.[AUFTRAG_KST] IS NULL OR auf.[AUFTRAG_KST] != kst.[KZL_KST_BEZ]);
                            ";

            // The recorder scope wraps the try block, so it is closed both on success and when the
            // wrapped exception leaves the method.
            using (DmsRecorder.RecordScope(Reasons.DebugSWCallTree, OrderDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures))
            {
                try
                {
                    // A new handler is taken on each call and disposed at the end of this using,
                    // on success and on failure alike.
                    using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        // The command is bound to the handler's connection and its current
                        // transaction. ADO.NET rejects a command that lacks the matching
                        // transaction while the connection has a local transaction open, so this
                        // binding lets the refresh run inside a caller's transaction.
                        using (SqlCommand cmd = new SqlCommand(command, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // AddWithValue infers the type from the Int32, so @UNT_ID is sent as
                            // int and compared directly with KZL_UNT_ID and KZL_UNT_LINK.
                            cmd.Parameters.AddWithValue("@UNT_ID", companyId);
                            // The value is in seconds, so each batch may run for up to ten minutes
                            // before the client gives up.
                            cmd.CommandTimeout = 600;
                            // For a batch, ExecuteNonQuery sums the rows affected by all four
                            // UPDATEs. For example, 3 company fixes plus 5 branch fixes give 8. An
                            // order changed by two statements is counted twice.
                            var count = cmd.ExecuteNonQuery();

                            // Only the total is logged, because the batch gives no count per
                            // statement.
                            DmsRecorder.RecordInformation(Reasons.MethodResult, OrderDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures, "RefreshRedundantRelationCompanyAndStructures - companyId: {0} Count: {1}", companyId, count);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Every failure is recorded first, including one while getting the handler. It
                    // is then rethrown as DmsDataAccessException, with the company id in the
                    // message and the original exception as the inner exception.
                    DmsRecorder.RecordError(OrderDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures, ex);
                    throw new DmsDataAccessException("Error while refreshing redundant order data for companyId: " + companyId, ex);
                }
            }
        }

        /// <summary>
        /// Refreshs redundant data in N_ORDER for company and structures
        /// </summary>
        /// <exception cref="DmsDataAccessException">Error while refreshing redundant order data - company and structures.</exception>
        public void RefreshRedundantRelationCompaniesAndStructures()
        {
            // The same four UPDATEs as the single-company form, without the @UNT_ID filter and
            // without the KZL_UNT_LINK check. Every order is therefore compared with whatever
            // branch, subject-area and cost-centre row its id points to, whichever company owns
            // that row. Only the company statement still skips KZL_UNT_ID 0. The INNER JOIN leaves
            // out orders whose id has no master row, so those are never touched. The OR chains
            // need no extra grouping, because the join condition sits in ON and not in WHERE.
            string command = @"
                            -- Alle Aufträge mit abweichender Unternehmensnummer oder -bezeichnung korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
							SET [KZL_UNT_NR] = unt.[KZL_UNT_NR],
								[AUFTRAG_UNTERNEHMEN] = unt.[KZL_UNT_BEZ]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_KZL_UNTERNEHMEN] unt
	                            ON auf.KZL_UNT_ID = unt.KZL_UNT_ID
                            WHERE auf.KZL_UNT_ID != 0 
								AND (auf.[KZL_UNT_NR] IS NULL OR auf.[KZL_UNT_NR] != unt.[KZL_UNT_NR]
									OR auf.[AUFTRAG_UNTERNEHMEN] IS NULL OR auf.[AUFTRAG_UNTERNEHMEN] != unt.[KZL_UNT_BEZ]);

                            -- Alle Aufträge  mit abweichender Niederlassungsnummer oder -bezeichnung korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
	                            SET [KZL_NL_NR] = nl.[KZL_NL_NR],
									[AUFTRAG_NL] = nl.[KZL_NL_BEZ]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_KZL_NL] nl
	                            ON auf.KZL_NL_ID = nl.KZL_NL_ID
                            WHERE auf.[KZL_NL_NR] IS NULL OR auf.[KZL_NL_NR] != nl.[KZL_NL_NR]
									OR auf.[AUFTRAG_NL] IS NULL OR auf.[AUFTRAG_NL] != nl.[KZL_NL_BEZ];

                            -- Alle Aufträge  mit abweichender Sachgebietsnummer oder -bezeichnung korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
	                            SET [KZL_SG_NR] = sg.[KZL_SG_NR],
									[AUFTRAG_SACHGEBIET] = sg.[KZL_SG_BEZ]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_KZL_SACHGEBIET] sg
	                            ON auf.KZL_SG_ID = sg.KZL_SG_ID
                            WHERE auf.[KZL_SG_NR] IS NULL OR auf.[KZL_SG_NR] != sg.[KZL_SG_NR]
									OR auf.[AUFTRAG_SACHGEBIET] IS NULL OR auf.[AUFTRAG_SACHGEBIET] != sg.[KZL_SG_BEZ];

                            -- Alle Aufträge  mit abweichender Kostnummer oder -bezeichnung korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
	                            SET [KZL_KST_NR] = kst.[KZL_KST_NR],
									[AUFTRAG_KST] = kst.[KZL_KST_BEZ]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_KZL_KST] kst
	                            ON auf.KZL_KST_ID = kst.KZL_KST_ID
                            WHERE auf.[KZL_KST_NR] IS NULL OR auf.[KZL_KST_NR] != kst.[KZL_KST_NR]
									OR auf.[AUFTRAG_KST] IS NULL OR auf.[AUFTRAG_KST] != kst.[KZL_KST_BEZ];
                            ";

            // Same scope, handler and error pattern as the single-company form, but it covers
            // every order in the table.
            using (DmsRecorder.RecordScope(Reasons.DebugSWCallTree, OrderDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures))
            {
                try
                {
                    using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        using (SqlCommand cmd = new SqlCommand(command, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // No parameters are added, because this batch has no placeholders.
                            cmd.CommandTimeout = 600;
                            // The total of rows affected across all four statements, counting an
                            // order once for each statement that changed it.
                            var count = cmd.ExecuteNonQuery();

                            DmsRecorder.RecordInformation(Reasons.MethodResult, OrderDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures, "RefreshRedundantRelationCompanyAndStructures Count: {0}", count);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Recorded and wrapped like the single-company form, but with no id in the
                    // message.
                    DmsRecorder.RecordError(OrderDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures, ex);
                    throw new DmsDataAccessException("Error while refreshing redundant order data - company and structures", ex);
                }
            }
        }

        /// <summary>
        /// Refreshs redundant data in N_ORDER for Client
        /// </summary>
        /// <param name="clientId">ClientId</param>
        /// <exception cref="DmsDataAccessException">Error while refreshing redundant order data - Client.</exception>
        public void RefreshRedundantRelationClient(string clientId)
        {
            // Copies MANDANT_NR from N_MANDANT onto every order with the given MANDANT_ID whose
            // number is NULL or differs. The INNER JOIN leaves orders with no matching N_MANDANT
            // row unchanged.
            string command = @"
                            -- Alle Aufträge mit abweichender Mandantennummer zu einer MandantId korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
                            SET [MANDANT_NR] = mdt.[MANDANT_NR]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_MANDANT] mdt
	                            ON auf.[MANDANT_ID] = mdt.[MANDANT_ID]
                            WHERE (auf.[MANDANT_ID] = @MANDANT_ID) AND (auf.[MANDANT_NR] IS NULL OR auf.[MANDANT_NR] != mdt.[MANDANT_NR]);
                            ";

            using (DmsRecorder.RecordScope(Reasons.DebugSWCallTree, OrderDataConsistencyManagerModule.RefreshRedundantRelationClient))
            {
                try
                {
                    using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        using (SqlCommand cmd = new SqlCommand(command, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // clientId is a string, so AddWithValue sends it as nvarchar. A null
                            // clientId is not turned into DBNull, so ADO.NET treats the parameter
                            // as not supplied, execution fails, and the failure reaches the caller
                            // as DmsDataAccessException.
                            cmd.Parameters.AddWithValue("@MANDANT_ID", clientId);
                            cmd.CommandTimeout = 600;
                            // The count is the number of orders whose MANDANT_NR was rewritten. 0
                            // means every copy already matched.
                            var count = cmd.ExecuteNonQuery();

                            DmsRecorder.RecordInformation(Reasons.MethodResult, OrderDataConsistencyManagerModule.RefreshRedundantRelationClient, "RefreshRedundantRelationClients - clientId: {0} Count: {1}",clientId, count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OrderDataConsistencyManagerModule.RefreshRedundantRelationClient, ex);
                    // The client id goes into the message so the failing key can be read from the
                    // log.
                    throw new DmsDataAccessException("Error while refreshing redundant order  data -  - clientId: " + clientId, ex);
                }
            }
        }

        /// <summary>
        /// Refreshs redundant data in N_ORDER for Clients
        /// </summary>
        /// <exception cref="DmsDataAccessException">Error while refreshing redundant order data - clients.</exception>
        public void RefreshRedundantRelationClients()
        {
            // The same statement as the single-client form, without the MANDANT_ID filter. One
            // pass aligns every order that has a matching N_MANDANT row.
            string command = @"
                            -- Alle Aufträge mit abweichender Mandantennummer korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
                            SET [MANDANT_NR] = mdt.[MANDANT_NR]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_MANDANT] mdt
	                            ON auf.[MANDANT_ID] = mdt.[MANDANT_ID]
                            WHERE  (auf.[MANDANT_NR] IS NULL OR auf.[MANDANT_NR] != mdt.[MANDANT_NR]);
                            ";

            using (DmsRecorder.RecordScope(Reasons.DebugSWCallTree, OrderDataConsistencyManagerModule.RefreshRedundantRelationClients))
            {
                try
                {
                    using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        using (SqlCommand cmd = new SqlCommand(command, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            cmd.CommandTimeout = 600;
                            // The number of orders whose MANDANT_NR changed in this pass.
                            var count = cmd.ExecuteNonQuery();

                            DmsRecorder.RecordInformation(Reasons.MethodResult, OrderDataConsistencyManagerModule.RefreshRedundantRelationClients, "RefreshRedundantRelationClients Count: {0}", count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OrderDataConsistencyManagerModule.RefreshRedundantRelationClients, ex);
                    // Recorded and wrapped like the single-client form, without an id.
                    throw new DmsDataAccessException("Error while refreshing redundant order  data - clients.", ex);
                }
            }
        }

        /// <summary>
        /// Refreshs redundant data in N_ORDER for CaseFile
        /// </summary>
        /// <param name="number">Number</param>
        /// <exception cref="DmsDataAccessException">Error while refreshing redundant order data for single case file.</exception>
        public void RefreshRelationToCaseFile(string number)
        {
            // Two steps for one case-file number. Step one finds the N_AKTE row with that
            // RA_AKTEN_NR and writes the number onto the order that row points to through
            // AUFTRAG_AJ_NR. It skips orders that already hold the number and orders whose trimmed
            // order number is one of the two excluded literals. Step two clears the number on
            // other orders that still carry it. Example: case file A1 now names order X-5 instead
            // of X-3. Step one sets A1 on X-5, and step two sets X-3 to NULL.
            string command = @"
                         -- Alle Aufträge  mit abweichender AktenNr zu einer Akte korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
	                            SET [RA_AKTEN_NR] = akte.[RA_AKTEN_NR]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_AKTE] akte
	                            ON auf.[AUFTRAG_AJ_NR] = akte.[AUFTRAG_AJ_NR]
                            WHERE 
                            (akte.[RA_AKTEN_NR] = @RA_AKTEN_NR)
                            AND
                            ((auf.[RA_AKTEN_NR] IS NULL 
                            OR auf.[RA_AKTEN_NR] != akte.[RA_AKTEN_NR])
                            AND LTRIM(auf.[AUFTRAG_AJ_NR]) !='333333' 
                            AND LTRIM(auf.[AUFTRAG_AJ_NR]) !='999999');

                            -- Alle Aufträge zu einer Akte aktualisieren: AktenNr auf Null setzen, zu denen die AktenNr nicht mehr passt.
                            UPDATE [dbo].[N_AUFTRAG] 
                            set [RA_AKTEN_NR] = null 
                            FROM [dbo].[N_AUFTRAG] auf
                            left outer JOIN [dbo].[N_AKTE] akte
                            ON auf.[RA_AKTEN_NR] = akte.[RA_AKTEN_NR]
                            WHERE 
                            (akte.[RA_AKTEN_NR] = @RA_AKTEN_NR)
                            AND
                            (LTRIM(auf.[AUFTRAG_AJ_NR]) != '' -- Auftragsnummer im Auftrag gesetzt und nicht Systemaufträge
                            and LTRIM(auf.[AUFTRAG_AJ_NR]) != '333333'  
                            and LTRIM(auf.[AUFTRAG_AJ_NR]) != '999999'
                            and auf.[RA_AKTEN_NR] is not null -- es gibt eine Aktennummer im Auftrag
                            and 
                            (akte.[AUFTRAG_AJ_NR] IS NULL 
	                            OR LTRIM(akte.[AUFTRAG_AJ_NR]) = ''-- die Aktennummer gibt es nicht mehr in der N_Akte
	                            OR auf.[AUFTRAG_AJ_NR] != akte.[AUFTRAG_AJ_NR] -- die Aktennummer ist einen anderen Auftrag zugeorden
                            ));
                        ";

            // Same scope, handler and error pattern as the refresh methods above.
            using (DmsRecorder.RecordScope(Reasons.DebugSWCallTree, OrderDataConsistencyManagerModule.RefreshRelationToCaseFile))
            {
                try
                {
                    using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        using (SqlCommand cmd = new SqlCommand(command, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // @RA_AKTEN_NR filters on the N_AKTE side in both statements. Because
                            // the second statement requires akte.RA_AKTEN_NR to equal it, its LEFT
                            // OUTER JOIN acts like an inner join. A number that no longer exists
                            // in N_AKTE therefore clears nothing here; RefreshRelationToCaseFiles
                            // covers that case.
                            cmd.Parameters.AddWithValue("@RA_AKTEN_NR", number);
                            cmd.CommandTimeout = 600;
                            // The sum over both statements. For example, one order assigned plus
                            // one stale order cleared gives 2.
                            var count = cmd.ExecuteNonQuery();

                            DmsRecorder.RecordInformation(Reasons.MethodResult, OrderDataConsistencyManagerModule.RefreshRelationToCaseFile, "RefreshRelationToCaseFile - number: {0} Count: {1}", number, count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OrderDataConsistencyManagerModule.RefreshRelationToCaseFile, ex);
                    // The case-file number goes into the message of the wrapped exception.
                    throw new DmsDataAccessException("Error while refreshing redundant order data - number: " + number, ex);
                }
            }
        }

        /// <summary>
        /// Refreshs redundant data in N_ORDER for CaseFiles
        /// </summary>
        /// <exception cref="DmsDataAccessException">Error while refreshing redundant order data - caseFiles.</exception>
        public void RefreshRelationToCaseFiles()
        {
            // The all-rows form of the two case-file steps. Step one gives each order the
            // RA_AKTEN_NR of the N_AKTE row that points at its order number, skipping the two
            // excluded literals. Step two clears RA_AKTEN_NR when no N_AKTE row has that number,
            // or when the row's order number is NULL, blank or different. Here the LEFT OUTER JOIN
            // takes effect: an order holding B7 with no B7 row in N_AKTE gets NULL. LTRIM of a
            // NULL order number is NULL and fails the != '' test, so such orders are never
            // cleared.
            string command = @"
                           --- Alle Aufträge  mit abweichender AktenNr korrigieren
                        UPDATE [dbo].[N_AUFTRAG] 
	                        SET [RA_AKTEN_NR] = akte.[RA_AKTEN_NR]
                        FROM [dbo].[N_AUFTRAG] auf
	                        INNER JOIN [dbo].[N_AKTE] akte
	                        ON auf.[AUFTRAG_AJ_NR] = akte.[AUFTRAG_AJ_NR]
                        WHERE 
	                    (auf.[RA_AKTEN_NR] IS NULL 
	                    OR auf.[RA_AKTEN_NR] != akte.[RA_AKTEN_NR])
	                    AND LTRIM(auf.[AUFTRAG_AJ_NR]) !='333333' 
	                    AND LTRIM(auf.[AUFTRAG_AJ_NR]) !='999999';

                        -- Alle Aufträge aktualisieren AktenNr auf Null setzen, zu denen die AktenNr nicht mehr passt.
                        UPDATE [dbo].[N_AUFTRAG] set [RA_AKTEN_NR] = null from [dbo].[N_AUFTRAG] auf
                        left outer JOIN [dbo].[N_AKTE] akte
                        ON auf.[RA_AKTEN_NR] = akte.[RA_AKTEN_NR]
                        WHERE 
                        LTRIM(auf.[AUFTRAG_AJ_NR]) != '' -- Auftragsnummer im Auftrag gesetzt und nicht Systemaufträge
                        and LTRIM(auf.[AUFTRAG_AJ_NR]) != '333333'  
                        and LTRIM(auf.[AUFTRAG_AJ_NR]) != '999999'
                        and auf.[RA_AKTEN_NR] is not null -- es gibt eine Aktennummer im Auftrag
                        and 
                        (akte.[AUFTRAG_AJ_NR] IS NULL 
		                    OR LTRIM(akte.[AUFTRAG_AJ_NR]) = ''-- die Aktennummer gibt es nicht mehr in der N_Akte
		                    OR auf.[AUFTRAG_AJ_NR] != akte.[AUFTRAG_AJ_NR] -- die Aktennummer ist einen anderen Auftrag zugeorden			
		                    ); 		
                        ";

            // Same scope, handler and error pattern as the refresh methods above.
            using (DmsRecorder.RecordScope(Reasons.DebugSWCallTree, OrderDataConsistencyManagerModule.RefreshRelationToCaseFiles))
            {
                try
                {
                    using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        using (SqlCommand cmd = new SqlCommand(command, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            cmd.CommandTimeout = 600;
                            // The sum of rows assigned in step one and rows cleared in step two.
                            var count = cmd.ExecuteNonQuery();

                            DmsRecorder.RecordInformation(Reasons.MethodResult, OrderDataConsistencyManagerModule.RefreshRelationToCaseFiles, "RefreshRelationToCaseFiles Count: {0}", count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OrderDataConsistencyManagerModule.RefreshRelationToCaseFiles, ex);
                    // Recorded and wrapped without an id, like the other all-rows refreshes.
                    throw new DmsDataAccessException("Error while refreshing redundant order data - caseFiles", ex);
                }
            }
        }

        /// <summary>
        /// Saves simplified orders in database
        /// </summary>
        /// <param name="xml">The xml with the order data</param>
        /// <param name="sysModifyUserName">The username which will be save as the description for the modification</param>
        /// <exception cref="DmsDataAccessException">Error while saving simplified orders.</exception>
        public void SaveOrders(string xml, String sysModifyUserName)
        {
            // The scope also covers the early return and the argument check, so both are recorded
            // under SaveOrders.
            using (DmsRecorder.RecordScope(Reasons.DebugSWCallTree, OrderDataConsistencyManagerModule.SaveOrders))
            {
                // An XML string that is null, empty or only whitespace counts as nothing to save.
                // No connection is opened, and the method returns after logging a count of 0.
                if (String.IsNullOrWhiteSpace(xml))
                {
                    DmsRecorder.RecordInformation(Reasons.MethodResult, OrderDataConsistencyManagerModule.SaveOrders, "SaveOrders XML is null or empty: Count: {0}", 0);
                    return;

                }

                // A missing user name is rejected before any connection or transaction exists,
                // because it is written into SYSMODIFYUSER on every row that is updated or
                // inserted.
                if (String.IsNullOrWhiteSpace(sysModifyUserName))
                {
                    string description = @"Error while saving orders with xml: SysModifyUserName is null or empty!";
                    DmsRecorder.RecordError(OrderDataConsistencyManagerModule.SaveOrders, description);
                    // Thrown outside the try block, so it is not wrapped a second time and has no
                    // inner exception.
                    throw new DmsDataAccessException(description);
                }

                try
                {
                    using (IConnectionHandler connection = DataModelConnectionManager.GetConnectionHandler())
                    {
                        // The UPDATE and the INSERT run under this one transaction and are
                        // committed together at CommitTransaction. The command below must receive
                        // connection.SqlTransaction for this to hold.
                        connection.BeginTransaction();

                        // One timestamp per call, taken before the batch and passed through
                        // DmsDateTimeExtender.TrimMilliseconds. Every row this call touches gets
                        // the same SYSTIMESTAMP value.
                        DateTime sysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                        int count;
                        // The batch parses @doc into a handle, updates existing orders where
                        // AUFTRAG_AJ_NR = YearNumber, inserts the rest, then frees the handle.
                        // OPENXML flag 2 maps element-centrically: each field is a child element
                        // of OrderXml under ArrayOfOrderXml, named as in the WITH list. The UPDATE
                        // runs first so that the INSERT's anti-join sees only rows that existed
                        // before. Run the other way round, new rows would be updated again and
                        // counted twice. Two new entries with the same YearNumber are both
                        // inserted, because the anti-join checks only the table.
                        string command = @"DECLARE @hdoc int
                        
	                    --Create an internal representation of the XML document.
	                    EXEC sp_xml_preparedocument @hdoc OUTPUT, @doc;

	                    -- Alle bestehenden Aufträge über die AUFTRAG_AJ_NR anpassen.
	                    UPDATE [dbo].[N_AUFTRAG]
		                    SET 
		                    [AUFTRAG_ABRECHNUNG] = mapping.StateOfSettlement,
		                    [AUFTRAG_ABWICKLUNG] = mapping.StateOfOrder,
		                    [AUFTRAG_ANLAGEDATUM] = mapping.CreationDate,
		                    [AUFTRAG_ARTENGRUPPE] = mapping.TypeGroup,
		                    [AUFTRAG_BEZ] = mapping.Name,
		                    [AUFTRAG_VERANTW] = mapping.ResponsibleEmployee,
		                    [AUFTRAG_VJ] = mapping.AssessmentYear,
		                    [AUFTRAG_WJ] =  mapping.FiscalYear,
		                    [AUFTRAG_ARTENGR_BEZ] = mapping.TypeGroupName,
		                    [AUFTRAG_ART] = mapping.Type,
		                    [AUFTRAG_ART_BEZ] = mapping.TypeName,
		                    [AUFTRAG_PARTNER_NAME] = mapping.PartnerName,
		                    [AUFTRAG_PARTNER_NR] = mapping.PartnerNumber,
		                    [MANDANT_ID] = mapping.ClientIdentifier,
		                    [MANDANT_NR] = mapping.ClientNumber,
		                    [KZL_NL_ID] = mapping.BranchIdentifier,
		                    [KZL_NL_NR] = mapping.BranchNumber,
		                    [AUFTRAG_NL] = mapping.BranchName,
		                    [KZL_SG_ID] = mapping.SubjectIdentiefer,
		                    [KZL_SG_NR] = mapping.SubjectGroupNumber,
		                    [AUFTRAG_SACHGEBIET] = mapping.SubjectGroupName,
		                    [KZL_KST_ID] = mapping.CostCentreIdentifier,
		                    [KZL_KST_NR] = mapping.CostCentreNumber,
		                    [AUFTRAG_KST] = mapping.CostCentreName,
		                    [KZL_UNT_ID] = mapping.CompanyIdentifier,
		                    [KZL_UNT_NR] = mapping.CompanyNumber,
		                    [AUFTRAG_UNTERNEHMEN] = mapping.CompanyName,
		                    [AUFTRAG_GUID] = mapping.Guid,
		                    [SYSMODIFYUSER] = @SYSMODIFYUSER, 
		                    [SYSTIMESTAMP] = @SYSTIMESTAMP
	                    FROM [dbo].[N_AUFTRAG] auftrag
                        INNER JOIN OPENXML (@hdoc, 'ArrayOfOrderXml/OrderXml', 2)
                            WITH 
	                    (
		                    YearNumber nvarchar(15), 
		                    StateOfSettlement nvarchar(40),
		                    StateOfOrder nvarchar(40),
		                    CreationDate datetime,
		                    TypeGroup nvarchar(10),
		                    Name nvarchar(80),
		                    ResponsibleEmployee nvarchar(75),
		                    AssessmentYear nvarchar(4),
		                    FiscalYear nvarchar(4),
		                    TypeGroupName nvarchar(30),
		                    Type  nvarchar(10),
		                    TypeName nvarchar(60),
		                    PartnerName nvarchar(65),
		                    PartnerNumber int,
		                    ClientIdentifier nvarchar(10),
		                    ClientNumber nvarchar(10),
		                    BranchIdentifier nvarchar(20),
		                    BranchNumber nvarchar(10),
		                    BranchName nvarchar(60),
		                    SubjectIdentiefer nvarchar(20),
		                    SubjectGroupNumber nvarchar(10),
		                    SubjectGroupName nvarchar(30),
		                    CostCentreIdentifier nvarchar(20),
		                    CostCentreNumber nvarchar(10),
		                    CostCentreName nvarchar(30),
		                    CompanyGuid nvarchar(128),
		                    CompanyIdentifier int,
		                    CompanyNumber nvarchar(10),
		                    CompanyName nvarchar(60),
		                    Guid nvarchar(128)
	                    ) as mapping
                        ON auftrag.AUFTRAG_AJ_NR = mapping.YearNumber;

	                    -- Neue Akten - Prüfung über AUFTRAG_AJ_NR einfügen.
	                    Insert INTO [dbo].[N_AUFTRAG]
	                    ( 
		                    [AUFTRAG_AJ_NR], 
		                    [AUFTRAG_ABRECHNUNG],
		                    [AUFTRAG_ABWICKLUNG],
		                    [AUFTRAG_ANLAGEDATUM],
		                    [AUFTRAG_ARTENGRUPPE],
		                    [AUFTRAG_BEZ],
		                    [AUFTRAG_VERANTW],
		                    [AUFTRAG_VJ],
		                    [AUFTRAG_WJ],
		                    [AUFTRAG_ARTENGR_BEZ],
		                    [AUFTRAG_ART],
		                    [AUFTRAG_ART_BEZ],
		                    [AUFTRAG_PARTNER_NAME],
		                    [AUFTRAG_PARTNER_NR],
		                    [MANDANT_ID],
		                    [MANDANT_NR],
		                    [KZL_NL_ID],
		                    [KZL_NL_NR],
		                    [AUFTRAG_NL],
		                    [KZL_SG_ID],
		                    [KZL_SG_NR],
		                    [AUFTRAG_SACHGEBIET],
		                    [KZL_KST_ID],
		                    [KZL_KST_NR],
		                    [AUFTRAG_KST],
		                    [KZL_UNT_ID],
		                    [KZL_UNT_NR],
		                    [AUFTRAG_UNTERNEHMEN],
		                    [AUFTRAG_GUID],
		                    [SYSMODIFYUSER], 
		                    [SYSTIMESTAMP],
		                    [SYSROWID],
		                    [SYSINDEXSTATE]
	                    )
	                    SELECT								
		                    mapping.YearNumber,
		                    mapping.StateOfSettlement,
		                    mapping.StateOfOrder,
		                    mapping.CreationDate,
		                    mapping.TypeGroup,
		                    mapping.Name,
		                    mapping.ResponsibleEmployee,
		                    mapping.AssessmentYear,
		                    mapping.FiscalYear,
		                    mapping.TypeGroupName,
		                    mapping.Type,
		                    mapping.TypeName,
		                    mapping.PartnerName,
		                    mapping.PartnerNumber,
		                    mapping.ClientIdentifier,
		                    mapping.ClientNumber,
		                    mapping.BranchIdentifier,
		                    mapping.BranchNumber,
		                    mapping.BranchName,
		                    mapping.SubjectIdentiefer,
		                    mapping.SubjectGroupNumber,
		                    mapping.SubjectGroupName,
		                    mapping.CostCentreIdentifier,
		                    mapping.CostCentreNumber,
		                    mapping.CostCentreName,
		                    mapping.CompanyIdentifier,
		                    mapping.CompanyNumber,
		                    mapping.CompanyName,
		                    mapping.Guid,
		                    @SYSMODIFYUSER, 
		                    @SYSTIMESTAMP,
		                    (REPLACE(NEWID() , '-', '') + '000000000000'),
		                    0 
	                    FROM OPENXML (@hdoc, 'ArrayOfOrderXml/OrderXml', 2)
		                    WITH 
		                    (
			                    YearNumber nvarchar(15), 
			                    StateOfSettlement nvarchar(40),
			                    StateOfOrder nvarchar(40),
			                    CreationDate datetime,
			                    TypeGroup nvarchar(10),
			                    Name nvarchar(80),
			                    ResponsibleEmployee nvarchar(75),
			                    AssessmentYear nvarchar(4),
			                    FiscalYear nvarchar(4),
			                    TypeGroupName nvarchar(30),
			                    Type  nvarchar(10),
			                    TypeName nvarchar(60),
			                    PartnerName nvarchar(65),
			                    PartnerNumber int,
			                    ClientIdentifier nvarchar(10),
			                    ClientNumber nvarchar(10),
			                    BranchIdentifier nvarchar(20),
			                    BranchNumber nvarchar(10),
			                    BranchName nvarchar(60),
			                    SubjectIdentiefer nvarchar(20),
			                    SubjectGroupNumber nvarchar(10),
			                    SubjectGroupName nvarchar(30),
			                    CostCentreIdentifier nvarchar(20),
			                    CostCentreNumber nvarchar(10),
			                    CostCentreName nvarchar(30),
			                    CompanyIdentifier int,
			                    CompanyNumber nvarchar(10),
			                    CompanyName nvarchar(60),
			                    Guid nvarchar(128)
		                    ) as mapping
		                    LEFT OUTER JOIN N_AUFTRAG as auftrag
				                    ON auftrag.AUFTRAG_AJ_NR = mapping.YearNumber
		                    where auftrag.AUFTRAG_AJ_NR is null

	                    -- Remove the internal representation.
                        EXEC sp_xml_removedocument @hdoc";

                        // Inserted rows get SYSINDEXSTATE 0 and a SYSROWID built from NEWID()
                        // without its four dashes (32 characters) followed by twelve zeros, 44
                        // characters in all. The UPDATE leaves both columns unchanged on existing
                        // rows.
                        using (SqlCommand editCommand = new SqlCommand(command, connection.SqlConnection, connection.SqlTransaction))
                        {
                            // 0 removes the client-side timeout, so a large document is not cut
                            // off by the client however long the batch runs.
                            editCommand.CommandTimeout = 0;
                            editCommand.Parameters.AddWithValue("@SYSMODIFYUSER", sysModifyUserName);
                            editCommand.Parameters.AddWithValue("@SYSTIMESTAMP", sysTimeStamp);
                            // The whole document is sent as one nvarchar parameter and read by
                            // sp_xml_preparedocument as @doc.
                            editCommand.Parameters.AddWithValue("@doc", xml);

                            // Returns the rows affected by the UPDATE and the INSERT together. For
                            // example, three OrderXml entries of which two already exist give 2
                            // updated plus 1 inserted, 3 in all.
                            count = editCommand.ExecuteNonQuery();

                        }
                        // Reached only if ExecuteNonQuery returned. Any exception jumps to the
                        // catch block without committing.
                        connection.CommitTransaction();


                        // Logged after the commit, so a count in the log belongs to a committed
                        // batch.
                        DmsRecorder.RecordInformation(Reasons.MethodResult, OrderDataConsistencyManagerModule.SaveOrders, "SaveOrders xml: Count: {0}", count);
                    }
                }
                catch (Exception ex)
                {
                    // Every database or XML parsing error is recorded and rethrown as
                    // DmsDataAccessException with the original as the inner exception. The XML
                    // itself is not put in the message.
                    DmsRecorder.RecordError(OrderDataConsistencyManagerModule.SaveOrders, ex);
                    throw new DmsDataAccessException("Error while saving orders with xml.", ex);

                }
            }
        }

        #endregion
    }
}
