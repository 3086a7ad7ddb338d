/*
 * Brings the copied columns of the N_MANDANT client table back in line with their source tables,
 * and rewrites client GUIDs and client rows from data the caller supplies. Every public method
 * opens its own handler from the lazily resolved connection manager, runs one or more SQL
 * statements on it, records the affected row count and disposes the handler before returning.
 * Failures inside the database work are recorded and rethrown wrapped in DmsDataAccessException,
 * while argument checks that run before the try block throw that exception directly. Only
 * SaveClients begins and commits its own transaction; the other methods bind their commands to
 * whatever SqlTransaction the handler exposes. Both UpdateAllClientGuids overloads first blank the
 * GUID of every client whose id has at most nine characters, then assign GUIDs from the mappings,
 * so short-id clients absent from the mappings end up with no GUID.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;


namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    /// <summary>
    /// Offered under the IClientDataConsistencyManager service type; the WorkItem it needs arrives
    /// as a service dependency when it is built.
    /// </summary>
    [Service(typeof(IClientDataConsistencyManager))]
    public class ClientDataConsistencyManager : IClientDataConsistencyManager
    {
        #region members

        /// <summary>
        /// Service scope that the connection manager is looked up from; it is set once in the
        /// constructor and only read afterwards.
        /// </summary>
        private readonly WorkItem _workItem;
        /// <summary>
        /// Backing field for DataModelConnectionManager; it stays null until the first database
        /// call resolves it.
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;

        #endregion members

        #region constructor

        public ClientDataConsistencyManager([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        #endregion constructor

        #region properties

        /// <summary>
        /// Resolves the connection manager from the work item's services on first use and reuses it
        /// afterwards, so constructing this class never touches the service container.
        /// </summary>
        private IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                // The null check sits outside the scope, so the performance scope is recorded only
                // while the manager is still unresolved; later calls return the cached instance
                // without recording anything.
                if (_dataModelConnectionManager == null)
                {
                    using (DmsRecorder.RecordScope(Reasons.Performance, ClientDataConsistencyManagerModule.DataModelConnectionManager))
                    {
                        // EnsureInitialized assigns only while the field is still null. If two
                        // threads pass the outer check at once, both may run the factory, but a
                        // single instance is published and returned to both.
                        LazyInitializer.EnsureInitialized(ref _dataModelConnectionManager, () => _workItem.Services.Get<IDmsDataModelConnectionManager>());
                    }
                }

                return _dataModelConnectionManager;
            }
        }

        #endregion properties

        #region public methods

        /// <inheritdoc />
        public void RefreshRedundantRelationCompanyAndStructures(int companyId)
        {
            // Corrects the copied company, branch and subject-area number and name on the clients
            // of one company by running three UPDATE statements as one batch. Each statement
            // touches only rows whose copy differs from its source, so a second run on unchanged
            // data changes nothing and reports 0.
            using (DmsRecorder.RecordScope(Reasons.Performance, ClientDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures))
            {
                try
                {
                    // The three statements filter differently. The company step skips clients with
                    // KZL_UNT_ID 0. The branch and subject steps also require the branch or
                    // subject row's KZL_UNT_LINK to equal the company, so a client pointing at a
                    // branch of another company keeps its old copy. The explicit IS NULL tests are
                    // needed because a comparison with NULL is never true; without them, clients
                    // with an empty copied value would never be filled. With companyId 0 the
                    // company step does nothing, but the other two still run for clients whose
                    // company id is 0.
                    using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    using (SqlCommand command = new SqlCommand(@"
                              -- Alle Mandanten mit abweichender Unternehmensnummer oder Unternehmensbezeichnung zu einer UnternehmenId korrigieren
                            UPDATE [dbo].[N_MANDANT]
	                            SET [KZL_UNT_NR] = unt.[KZL_UNT_NR], [MANDANT_UNTERNEHMEN] = unt.[KZL_UNT_BEZ]
                            FROM [dbo].[N_MANDANT] mdt
	                            INNER JOIN [dbo].[N_KZL_UNTERNEHMEN] unt
	                            ON mdt.KZL_UNT_ID = unt.KZL_UNT_ID
                            WHERE (mdt.[KZL_UNT_ID] = @UNT_ID) 
								AND (mdt.[KZL_UNT_ID] != 0)
								AND (mdt.[KZL_UNT_NR] IS NULL OR mdt.[KZL_UNT_NR] != unt.[KZL_UNT_NR] or mdt.[MANDANT_UNTERNEHMEN] IS NULL OR mdt.[MANDANT_UNTERNEHMEN] != unt.[KZL_UNT_BEZ]);

                            -- Alle Mandanten mit abweichender Niederlassungsnummer oder Niederlassungsbezeichnung zu einer UnternehmenId korrigieren
                            UPDATE [dbo].[N_MANDANT]
	                            SET [KZL_NL_NR] = nl.[KZL_NL_NR], [MANDANT_NL] = nl.[KZL_NL_BEZ]
                            FROM [dbo].[N_MANDANT] mdt
	                            INNER JOIN [dbo].[N_KZL_NL] nl
	                            ON mdt.KZL_NL_ID = nl.KZL_NL_ID 
                            WHERE ((mdt.[KZL_UNT_ID] = @UNT_ID) AND (nl.[KZL_UNT_LINK] = @UNT_ID)) 
								AND	(mdt.[KZL_NL_NR] IS NULL OR mdt.[KZL_NL_NR] != nl.[KZL_NL_NR] OR mdt.[MANDANT_NL] IS NULL OR mdt.[MANDANT_NL] != nl.[KZL_NL_BEZ]);

                            -- Alle Mandanten mit abweichender Sachgebietsnummer oder -bezeichnung zu einer UnternehmenId korrigieren
                            UPDATE [dbo].[N_MANDANT]
	                            SET [KZL_SG_NR] = sg.[KZL_SG_NR],
		                            [KZL_SG_BEZ] = sg.[KZL_SG_BEZ]
                            FROM [dbo].[N_MANDANT] mdt
	                            INNER JOIN [dbo].[N_KZL_SACHGEBIET] sg
	                            ON mdt.KZL_SG_ID = sg.KZL_SG_ID
                            WHERE ((mdt.[KZL_UNT_ID] = @UNT_ID) AND (sg.[KZL_UNT_LINK] = @UNT_ID))
								AND (mdt.[KZL_SG_NR] IS NULL OR mdt.[KZL_SG_NR] != sg.[KZL_SG_NR]
		                           OR mdt.[KZL_SG_BEZ] IS NULL OR mdt.[KZL_SG_BEZ] != sg.[KZL_SG_BEZ]);
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        // This one parameter feeds all three statements of the batch.
                        command.Parameters.AddWithValue("@UNT_ID", companyId);
                        // Allows the whole batch up to 600 seconds, that is ten minutes, instead
                        // of the provider's default limit.
                        command.CommandTimeout = 600;
                        // For a multi-statement batch this is the sum of rows changed by all three
                        // updates. For example, 4 company fixes, 0 branch fixes and 2 subject
                        // fixes give 6, so the log cannot tell which step changed what.
                        var affectedRows = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures, "RefreshRedundantRelationCompanyAndStructures - companyId: {0} Count: {1}", companyId, affectedRows);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ClientDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures, ex);
                    // Any failure, including a timeout, reaches the caller as
                    // DmsDataAccessException with the original as inner exception, after it has
                    // been recorded.
                    throw new DmsDataAccessException($"Error while refreshing redundant client data for companyId: {companyId}", ex);
                }
            }
        }

        /// <inheritdoc />
        public void RefreshRedundantRelationCompaniesAndStructures()
        {
            // Runs the same three corrections as the single-company variant, but with no company
            // filter, across every client in the table.
            using (DmsRecorder.RecordScope(Reasons.Performance, ClientDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures))
            {
                try
                {
                    // Only the company step excludes KZL_UNT_ID 0. The branch and subject steps
                    // match every client whose branch or subject id joins a source row, without
                    // checking which company that row belongs to. Because the joins are inner
                    // joins, clients whose ids find no source row are left as they are.
                    using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    using (SqlCommand command = new SqlCommand(@"
                           -- Alle Mandanten mit abweichender Unternehmensnummer oder Unternehmensbezeichnung korrigieren
                            UPDATE [dbo].[N_MANDANT]
	                            SET [KZL_UNT_NR] = unt.[KZL_UNT_NR], [MANDANT_UNTERNEHMEN] = unt.[KZL_UNT_BEZ]
                            FROM [dbo].[N_MANDANT] mdt
	                            INNER JOIN [dbo].[N_KZL_UNTERNEHMEN] unt
	                            ON mdt.KZL_UNT_ID = unt.KZL_UNT_ID
                            WHERE mdt.[KZL_UNT_ID] != 0 
								AND (mdt.[KZL_UNT_NR] IS NULL OR mdt.[KZL_UNT_NR] != unt.[KZL_UNT_NR] or mdt.[MANDANT_UNTERNEHMEN] IS NULL OR mdt.[MANDANT_UNTERNEHMEN] != unt.[KZL_UNT_BEZ]);

                            -- Alle Mandanten mit abweichender Niederlassungsnummer oder Niederlassungsbezeichnung korrigieren
                            UPDATE [dbo].[N_MANDANT]
	                            SET [KZL_NL_NR] = nl.[KZL_NL_NR], [MANDANT_NL] = nl.[KZL_NL_BEZ]
                            FROM [dbo].[N_MANDANT] mdt
	                            INNER JOIN [dbo].[N_KZL_NL] nl
	                            ON mdt.KZL_NL_ID = nl.KZL_NL_ID
                            WHERE mdt.[KZL_NL_NR] IS NULL OR mdt.[KZL_NL_NR] != nl.[KZL_NL_NR] OR mdt.[MANDANT_NL] IS NULL OR mdt.[MANDANT_NL] != nl.[KZL_NL_BEZ];

                            -- Alle Mandanten mit abweichender Sachgebietsnummer oder -bezeichnung korrigieren
                            UPDATE [dbo].[N_MANDANT]
	                            SET [KZL_SG_NR] = sg.[KZL_SG_NR],
		                            [KZL_SG_BEZ] = sg.[KZL_SG_BEZ]
                            FROM [dbo].[N_MANDANT] mdt
	                            INNER JOIN [dbo].[N_KZL_SACHGEBIET] sg
	                            ON mdt.KZL_SG_ID = sg.KZL_SG_ID
                            WHERE (mdt.[KZL_SG_NR] IS NULL OR mdt.[KZL_SG_NR] != sg.[KZL_SG_NR]
		                           OR mdt.[KZL_SG_BEZ] IS NULL OR mdt.[KZL_SG_BEZ] != sg.[KZL_SG_BEZ]);
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        // Same ten-minute limit as the single-company variant, although here every
                        // client is scanned.
                        command.CommandTimeout = 600;
                        // The logged count is again the sum of rows changed by all three
                        // statements.
                        var affectedRows = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures, "RefreshRedundantRelationCompanyAndStructures Count: {0}", affectedRows);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ClientDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures, ex);
                    // Wraps the error after recording it, so callers only ever see
                    // DmsDataAccessException from the database part.
                    throw new DmsDataAccessException("Error while refreshing redundant client data.", ex);
                }
            }
        }

        /// <inheritdoc />
        public void UpdateAllClientGuids(string xml, string sysModifyUserName)
        {
            // Replaces client GUIDs from an XML list of id/GUID pairs in two steps: first clear
            // the GUIDs of short-id clients, then set the GUID for every id named in the XML.
            using (DmsRecorder.RecordScope(Reasons.Performance, ClientDataConsistencyManagerModule.UpdateAllClientGuids))
            {
                // A blank document returns before any database work, so existing GUIDs are left
                // untouched; the logged count is fixed at 0.
                if (string.IsNullOrWhiteSpace(xml))
                {
                    DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.UpdateAllClientGuids, "UpdateClientGuids XML is null or empty: Count: {0}", 0);
                    return;
                }

                // Checked before the try block, so this exception is thrown directly and is not
                // wrapped a second time; no connection has been opened yet.
                if (string.IsNullOrWhiteSpace(sysModifyUserName))
                {
                    var errorMessageUpdateClientGuids = "Error while updating  all client-guids with xml: SysModifyUserName is null or empty!";
                    DmsRecorder.RecordError(ClientDataConsistencyManagerModule.UpdateAllClientGuids, errorMessageUpdateClientGuids);
                    throw new DmsDataAccessException(errorMessageUpdateClientGuids);
                }

                try
                {
                    using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        // Taken once and shared by both statements, so every row this call touches
                        // carries the same SYSTIMESTAMP.
                        var sysTimestamp = DateTime.Now.TrimMilliseconds();

                        // First holds the row count of the clearing step, then is overwritten by
                        // the count of the mapping step; only the second value reaches the final
                        // log entry.
                        var affectedRows = 0;

                        // Guids in der Datenbank behalten, wenn die Mandanten von Mandanten-AddOn angelegt wurden (NISI). Diese werden durch Kunden angelegt und nicht durch die Zuordnung von Unternehmen.
                        using (var command = new SqlCommand("UPDATE [dbo].[N_MANDANT] SET [MANDANT_GUID] = null, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSTIMESTAMP] = @SYSTIMESTAMP WHERE (Len(MANDANT_ID) <= 9);", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // Clears the GUID of every client whose MANDANT_ID has nine characters
                            // or fewer, whether or not the XML names it. For example, ids "123456"
                            // and "123456789" are cleared, while a ten-character id keeps its
                            // GUID. Because this runs before the mapping step, a short-id client
                            // missing from the XML ends up with a NULL GUID.
                            command.Parameters.AddWithValue("@SYSMODIFYUSER", sysModifyUserName);
                            command.Parameters.AddWithValue("@SYSTIMESTAMP", sysTimestamp);
                            // Zero removes the command timeout, so the clear waits as long as the
                            // server needs.
                            command.CommandTimeout = 0;
                            affectedRows = command.ExecuteNonQuery();
                            DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.UpdateAllClientGuids, "UpdateClientGuids: Delete Guid (MandantId <= Lenght:9) Count: {0}", affectedRows);
                        }

                        // Parses the XML on the server and joins it to N_MANDANT by id. Flag 2
                        // selects element-centric mapping, so the document needs an
                        // ArrayOfGuidIdMapping root whose GuidIdMapping children hold Id and Guid
                        // as child elements. A mapping without a Guid element yields NULL and
                        // leaves that client without a GUID. If an id appears twice, SQL Server's
                        // joined UPDATE picks one match, so which GUID wins is not fixed. Ids that
                        // match no client are ignored.
                        using (var command = new SqlCommand(@"DECLARE @hdoc int
                            --Create an internal representation of the XML document.
                            EXEC sp_xml_preparedocument @hdoc OUTPUT, @doc;

                            UPDATE [dbo].[N_MANDANT]
                                SET [MANDANT_GUID] = mapping.Guid, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSTIMESTAMP] = @SYSTIMESTAMP
                            FROM [dbo].[N_MANDANT] mdt
	                            INNER JOIN OPENXML (@hdoc, 'ArrayOfGuidIdMapping/GuidIdMapping', 2)
		                            WITH (Id nvarchar(10), Guid nvarchar(128)) as mapping
	                            ON mdt.MANDANT_ID = mapping.Id;
	
                            -- Remove the internal representation.
                            EXEC sp_xml_removedocument @hdoc"
                            , connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // No timeout, the same as the clearing step.
                            command.CommandTimeout = 0;
                            command.Parameters.AddWithValue("@SYSMODIFYUSER", sysModifyUserName);
                            command.Parameters.AddWithValue("@SYSTIMESTAMP", sysTimestamp);

                            // The whole document is passed as one parameter instead of being built
                            // into the SQL text; sp_xml_preparedocument reads it from there.
                            command.Parameters.AddWithValue("@doc", xml);
                            // Counts the clients matched by id in the XML, including ten-character
                            // ids that the clear step left alone.
                            affectedRows = command.ExecuteNonQuery();
                        }

                        // Only the mapping count is logged here; the clear count was logged
                        // separately above.
                        DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.UpdateAllClientGuids, "UpdateClientGuids XML: Count: {0}", affectedRows);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ClientDataConsistencyManagerModule.UpdateAllClientGuids, ex);
                    throw new DmsDataAccessException("Error while updating  all client-guids with xml.", ex);
                }
            }
        }

        /// <inheritdoc />
        public void UpdateAllClientGuids(System.Collections.Generic.IEnumerable<IGuidIdMapping> enumerable, string sysModifyUserName)
        {
            // Performs the same two steps as the XML overload, but sends one UPDATE per mapping,
            // which lets blank GUIDs be skipped in code.
            using (DmsRecorder.RecordScope(Reasons.Performance, ClientDataConsistencyManagerModule.UpdateAllClientGuids))
            {
                // A null sequence returns without clearing or logging anything. An empty sequence
                // still runs the clear below and leaves every short-id client without a GUID.
                if (enumerable == null)
                    return;

                // Checked before the try block, so this exception is not wrapped again and no
                // database work has happened yet.
                if (string.IsNullOrWhiteSpace(sysModifyUserName))
                {
                    var errorMessageUpdateClientGuids = "Error while updating  all client-guids with xml: SysModifyUserName is null or Empty!";
                    DmsRecorder.RecordError(ClientDataConsistencyManagerModule.UpdateAllClientGuids, errorMessageUpdateClientGuids);
                    throw new DmsDataAccessException(errorMessageUpdateClientGuids);
                }

                try
                {
                    using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        // One timestamp is shared by the clear and by every per-mapping update.
                        var sysTimestamp = DateTime.Now.TrimMilliseconds();

                        var affectedRows = 0;


                        // Guids in der Datenbank behalten, wenn die Mandanten von Mandanten-AddOn angelegt wurden (NISI). Diese werden durch Kunden angelegt und nicht durch die Zuordnung von Unternehmen.
                        using (var command = new SqlCommand("UPDATE [dbo].[N_MANDANT] SET [MANDANT_GUID] = null, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSTIMESTAMP] = @SYSTIMESTAMP WHERE (Len(MANDANT_ID) <= 9);", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // Same clearing rule as the XML overload: ids of nine characters or
                            // fewer lose their GUID before the mappings are applied.
                            command.Parameters.AddWithValue("@SYSMODIFYUSER", sysModifyUserName);
                            command.Parameters.AddWithValue("@SYSTIMESTAMP", sysTimestamp);
                            command.CommandTimeout = 0;
                            affectedRows = command.ExecuteNonQuery();
                            DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.UpdateAllClientGuids, "UpdateClientGuids: Delete Guid (MandantId <= Lenght:9) Count: {0}", affectedRows);
                        }

                        // Sum of rows changed by the per-mapping updates; an id that matches no
                        // client adds 0.
                        var countOfTotalRows = 0;

                        // Materializes the sequence once unless it already is an array, so a
                        // lazily computed sequence is enumerated a single time.
                        var mappings = enumerable as IGuidIdMapping[] ?? enumerable.ToArray();
                        foreach (var mapping in mappings)
                        {
                            // Entries with a null, empty or whitespace GUID are skipped, so their
                            // client keeps whatever the clear step left, which is NULL for short
                            // ids. For example, three mappings where one has the GUID " " issue
                            // two updates.
                            if (!string.IsNullOrWhiteSpace(mapping.Guid))
                            {
                                // Each mapping gets its own command on the same handler
                                // connection. With duplicate ids, the later entry in the sequence
                                // overwrites the earlier one, and both add to the count.
                                using (var command = new SqlCommand("UPDATE [dbo].[N_MANDANT] SET MANDANT_GUID = @MANDANT_GUID, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSTIMESTAMP] = @SYSTIMESTAMP WHERE MANDANT_ID = @MANDANT_ID;"
                                    , connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                                {
                                    command.Parameters.AddWithValue("@MANDANT_GUID", mapping.Guid);
                                    command.Parameters.AddWithValue("@MANDANT_ID", mapping.Id);
                                    command.Parameters.AddWithValue("@SYSMODIFYUSER", sysModifyUserName);
                                    command.Parameters.AddWithValue("@SYSTIMESTAMP", sysTimestamp);
                                    // For example, mappings whose ids match 1, 1 and 0 rows give a
                                    // logged count of 2.
                                    countOfTotalRows = countOfTotalRows + command.ExecuteNonQuery();
                                }
                            }
                        }

                        // The logged count covers only the per-mapping updates, not the clear
                        // step.
                        DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.UpdateAllClientGuids, "UpdateClientGuids: Count: {0}", countOfTotalRows);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ClientDataConsistencyManagerModule.UpdateAllClientGuids, ex);
                    throw new DmsDataAccessException("Error while updating  all client-guids.", ex);
                }
            }
        }

        /// <inheritdoc />
        public void SaveClients(string xml, string sysModifyUserName)
        {
            // Updates existing clients and inserts new ones from an XML batch, sending both
            // statements as one SQL batch inside a transaction that this method begins and
            // commits.
            using (DmsRecorder.RecordScope(Reasons.Performance, ClientDataConsistencyManagerModule.SaveClients))
            {
                // A blank document returns before a connection is opened and logs a count of 0.
                if (string.IsNullOrWhiteSpace(xml))
                {
                    DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.SaveClients, "SaveClients XML is null or empty: Count: {0}", 0);
                    return;
                }

                // Validated before the try block, so the exception is thrown as is and no
                // transaction has been started.
                if (string.IsNullOrWhiteSpace(sysModifyUserName))
                {
                    var errorMessageSaveClient = "Error while saving clients with xml: SysModifyUserName is null or empty!";
                    DmsRecorder.RecordError(ClientDataConsistencyManagerModule.SaveClients, errorMessageSaveClient);
                    throw new DmsDataAccessException(errorMessageSaveClient);
                }

                try
                {
                    using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        // Unlike the GUID methods, this one starts its own transaction, so the
                        // update and the insert are committed together.
                        connectionHandler.BeginTransaction();
                        // Shared by every updated and inserted row, so one call leaves a single
                        // SYSTIMESTAMP on all of them.
                        var sysTimestamp = DateTime.Now.TrimMilliseconds();

                        int affectedRows;

                        // The update matches clients by MANDANT_GUID and changes only rows with
                        // SYSINDEXSTATE below 65000. It overwrites every listed column, including
                        // the company, branch and subject ids and their copied numbers and names;
                        // an element missing from a ClientXml entry writes NULL. The update runs
                        // before the insert, so rows inserted by this batch are not matched by it
                        // again.
                        using (var command = new SqlCommand(@"DECLARE @hdoc int

                        --Create an internal representation of the XML document.
                        EXEC sp_xml_preparedocument @hdoc OUTPUT, @doc;

                        -- Alle bestehenden nicht gelöschten Mandanten über die MANDANT_GUID anpassen.
                        UPDATE[dbo].[N_MANDANT]
						SET
                            [MANDANT_NR] = mapping.Number,
                            [MANDANT_BEZ] = mapping.Name,
                            [MANDANT_GRUPPE] = mapping.ClientGroup,
                            [MANDANT_STR] = mapping.Street,
                            [MANDANT_PLZ] = mapping.Zip,
                            [MANDANT_ORT] = mapping.Location,
                            [MANDANT_EMAIL] = mapping.Email,
                            [MANDANT_FAX] = mapping.Fax,
                            [MANDANT_STATUS] = mapping.Status,

                            [MANDANT_STEUER] = mapping.TaxNo,
                            [MANDANT_VERANTW]= mapping.CompetenceMandateResponsibility,

                            [MANDANT_V_ABSCHLUSS] = mapping.CompetenceAnnualAccounts,
                            [MANDANT_V_FIBU] = mapping.CompetenceAccounting,
                            [MANDANT_V_LOHN] = mapping.CompetenceWageAccounting,
                            [MANDANT_V_STEUERN] = mapping.CompetenceTaxDeclaration,
                            [MANDANT_V_STE_BER]= mapping.CompetenceTaxConsulting,
                            [MANDANT_V_BESCHEID]= mapping.CompetenceNoticeAudit,
                            [MANDANT_V_ANLAGEN] = mapping.CompetenceAssetAccounting,
                            [MANDANT_V_BW_BER] = mapping.CompetenceBusinessCounselling,
                            [MANDANT_V_RECHT_BER] = mapping.CompetenceLegalCounselling,
                            [MANDANT_V_NOTARIAT] = mapping.CompetenceNotarialTasks,
                            [MANDANT_V_WP] = mapping.CompetenceFinancialAudit,

                            [MANDANT_PARTNER_NR] = mapping.PartnerNo,
                            [MANDANT_PARTNER_NAME] = mapping.PartnerName,

                            [KZL_UNT_ID] = mapping.CompanyIdentifier,
                            [KZL_UNT_NR] = mapping.CompanyNumber,
                            [MANDANT_UNTERNEHMEN] = mapping.CompanyName,
                            [KZL_NL_ID] = mapping.BranchIdentifier,
                            [KZL_NL_NR] = mapping.BranchNumber,
                            [MANDANT_NL] = mapping.BranchName,
                            [KZL_SG_ID] = mapping.SubjectIdentiefer,
                            [KZL_SG_NR] = mapping.SubjectGroupNumber,
                            [KZL_SG_BEZ] = mapping.SubjectGroupName,

                            [SYSMODIFYUSER] = @SYSMODIFYUSER, 
                            [SYSTIMESTAMP] = @SYSTIMESTAMP
						FROM[dbo].[N_MANDANT] mandant
						INNER JOIN OPENXML(@hdoc, 'ArrayOfClientXml/ClientXml', 2)
                            WITH
                                (Guid nvarchar(128),
                                Number nvarchar(10),
                                Name nvarchar(50),
                                ClientGroup nvarchar(50),
                                Street nvarchar(41),
                                Zip nvarchar(10),
                                Location nvarchar(62),
                                Email nvarchar(60),
                                Fax nvarchar(60),
                                Status nvarchar(10),
                                TaxNo nvarchar(20),
                                CompetenceMandateResponsibility nvarchar(65),
                                CompetenceAnnualAccounts nvarchar(65),
                                CompetenceAccounting nvarchar(65),
                                CompetenceWageAccounting nvarchar(65),
                                CompetenceTaxDeclaration nvarchar(65),
                                CompetenceTaxConsulting nvarchar(65),
                                CompetenceNoticeAudit nvarchar(65),
                                CompetenceAssetAccounting nvarchar(65),
                                CompetenceBusinessCounselling nvarchar(65),
                                CompetenceLegalCounselling nvarchar(65),
                                CompetenceNotarialTasks nvarchar(65),
                                CompetenceFinancialAudit nvarchar(65),
                                PartnerNo int,
                                PartnerName nvarchar(65),
                                CompanyIdentifier int,
                                CompanyNumber nvarchar(9),
                                CompanyName nvarchar(60),
                                BranchIdentifier nvarchar(20),
                                BranchNumber nvarchar(10),
                                BranchName nvarchar(60),
                                SubjectIdentiefer nvarchar(20),
                                SubjectGroupNumber nvarchar(10),
                                SubjectGroupName nvarchar(30)
                                ) as mapping
                        ON mandant.MANDANT_GUID = mapping.Guid 
						WHERE mandant.SYSINDEXSTATE < 65000; -- nur aktive Mandanten ändern

                        -- Neue Mandanten - Prüfung über MANDANT_GUID und nicht aktive Mandanten einfügen.
                        Insert INTO[dbo].[N_MANDANT]
                        ( 
                            [MANDANT_GUID],
                            [MANDANT_NR],
                            [MANDANT_BEZ],
                            [MANDANT_GRUPPE],
                            [MANDANT_STR],
                            [MANDANT_PLZ],
                            [MANDANT_ORT],
                            [MANDANT_EMAIL],
                            [MANDANT_FAX],
                            [MANDANT_STATUS],

                            [MANDANT_STEUER],
                            [MANDANT_VERANTW],

                            [MANDANT_V_ABSCHLUSS],
                            [MANDANT_V_FIBU],
                            [MANDANT_V_LOHN],
                            [MANDANT_V_STEUERN],
                            [MANDANT_V_STE_BER],
                            [MANDANT_V_BESCHEID],
                            [MANDANT_V_ANLAGEN],
                            [MANDANT_V_BW_BER],
                            [MANDANT_V_RECHT_BER],
                            [MANDANT_V_NOTARIAT],
                            [MANDANT_V_WP],

                            [MANDANT_PARTNER_NR],
                            [MANDANT_PARTNER_NAME],

                            [KZL_UNT_ID],
                            [KZL_UNT_NR],
                            [MANDANT_UNTERNEHMEN],
                            [KZL_NL_ID],
                            [KZL_NL_NR],
                            [MANDANT_NL],
                            [KZL_SG_ID],
                            [KZL_SG_NR],
                            [KZL_SG_BEZ],

                            [SYSMODIFYUSER],
                            [SYSTIMESTAMP],
                            [SYSROWID],
                            [SYSINDEXSTATE],
                            [MANDANT_ID]
                        ) 
                        SELECT
							mapping.Guid,
                            mapping.Number,
                            mapping.Name,
                            mapping.ClientGroup,
                            mapping.Street,
                            mapping.Zip,
                            mapping.Location,
                            mapping.Email,
                            mapping.Fax,
                            mapping.Status,

                            mapping.TaxNo,
                            mapping.CompetenceMandateResponsibility,

                            mapping.CompetenceAnnualAccounts,
                            mapping.CompetenceAccounting,
                            mapping.CompetenceWageAccounting,
                            mapping.CompetenceTaxDeclaration,
                            mapping.CompetenceTaxConsulting,
                            mapping.CompetenceNoticeAudit,
                            mapping.CompetenceAssetAccounting,
                            mapping.CompetenceBusinessCounselling,
                            mapping.CompetenceLegalCounselling,
                            mapping.CompetenceNotarialTasks,
                            mapping.CompetenceFinancialAudit,

                            mapping.PartnerNo,
                            mapping.PartnerName,

                            mapping.CompanyIdentifier,
                            mapping.CompanyNumber,
                            mapping.CompanyName,
                            BranchIdentifier,
                            BranchNumber,
                            BranchName,
                            SubjectIdentiefer,
                            SubjectGroupNumber,
                            SubjectGroupName,

                            @SYSMODIFYUSER,
                            @SYSTIMESTAMP,
                            (REPLACE(NEWID() , '-', '') + '000000000000'),
                            0, 
                            [TORDEREL].[fn_dms_GenerateId_MandantID]() --[TORDEREL].fn_dms_GenerateId(newid())
							

                        FROM OPENXML(@hdoc, 'ArrayOfClientXml/ClientXml', 2)
                            WITH 
                                (Guid nvarchar(128),
                                Number nvarchar(10),
                                Name nvarchar(50),
                                ClientGroup nvarchar(50),
                                Street nvarchar(41),
                                Zip nvarchar(10),
                                Location nvarchar(62),
                                Email nvarchar(60),
                                Fax nvarchar(60),
                                Status nvarchar(10),
                                TaxNo nvarchar(20),
                                CompetenceMandateResponsibility nvarchar(65),
                                CompetenceAnnualAccounts nvarchar(65),
                                CompetenceAccounting nvarchar(65),
                                CompetenceWageAccounting nvarchar(65),
                                CompetenceTaxDeclaration nvarchar(65),
                                CompetenceTaxConsulting nvarchar(65),
                                CompetenceNoticeAudit nvarchar(65),
                                CompetenceAssetAccounting nvarchar(65),
                                CompetenceBusinessCounselling nvarchar(65),
                                CompetenceLegalCounselling nvarchar(65),
                                CompetenceNotarialTasks nvarchar(65),
                                CompetenceFinancialAudit nvarchar(65),
                                PartnerNo int,
                                PartnerName nvarchar(65),
                                CompanyIdentifier int,
                                CompanyNumber nvarchar(9),
                                CompanyName nvarchar(60),
                                BranchIdentifier nvarchar(20),
                                BranchNumber nvarchar(10),
                                BranchName nvarchar(60),
                                SubjectIdentiefer nvarchar(20),
                                SubjectGroupNumber nvarchar(10),
                                SubjectGroupName nvarchar(30)
                                ) as mapping 
								WHERE 
									mapping.guid IS NOT NULL
								AND
									NOT EXISTS 
									(
										--Kein aktiver Mandant zur Guid vorhanden 
										SELECT MANDANT_GUID FROM [N_Mandant] AS mdt 
											WHERE mdt.[MANDANT_GUID] = mapping.Guid AND mdt.[SYSINDEXSTATE] = 0
									)

                        -- Remove the internal representation.
                        EXEC sp_xml_removedocument @hdoc
"
                            , connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // No timeout for the combined update and insert.
                            command.CommandTimeout = 0;
                            command.Parameters.AddWithValue("@SYSMODIFYUSER", sysModifyUserName);
                            command.Parameters.AddWithValue("@SYSTIMESTAMP", sysTimestamp);

                            // Flag 2 in both OPENXML calls means each ClientXml element must carry
                            // its fields as child elements named as in the WITH clauses, such as
                            // Guid, Number or CompanyIdentifier.
                            command.Parameters.AddWithValue("@doc", xml);
                            // Runs the update and then the insert. The insert adds a row for each
                            // XML client with a non-null Guid for which no row with that GUID and
                            // SYSINDEXSTATE 0 exists. Each new row gets SYSINDEXSTATE 0, a
                            // MANDANT_ID from the database id function and a SYSROWID of 44
                            // characters: NEWID without hyphens (32 hex digits) plus 12 zeros. For
                            // example, a GUID held only by a row in state 65000 is not updated,
                            // and a new row is inserted for it. The result sums updated and
                            // inserted rows.
                            affectedRows = command.ExecuteNonQuery();
                        }

                        // Commits only after both statements have succeeded; the count is logged
                        // after the commit returns, so a logged count always belongs to committed
                        // data.
                        connectionHandler.CommitTransaction();
                        DmsRecorder.RecordInformation(Reasons.Information, ClientDataConsistencyManagerModule.SaveClients, "SaveClients XML: Count: {0}", affectedRows);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ClientDataConsistencyManagerModule.SaveClients, ex);
                    // The wrapped exception carries the original as inner exception, after the
                    // error has been recorded.
                    throw new DmsDataAccessException("Error while saving clients with xml.", ex);
                }
            }
        }

        #endregion public methods
    }
}
