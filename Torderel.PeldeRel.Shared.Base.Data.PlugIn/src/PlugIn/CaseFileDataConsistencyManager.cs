/*
 * Repairs the copied master data on N_AKTE rows and imports case files in bulk from XML, all
 * through raw SQL batches run on a connection handler from a lazily resolved connection manager.
 * The Refresh methods come in pairs: a filtered form that returns quietly on a non-positive or
 * blank key, and an unfiltered form that sweeps the whole table. Each one joins N_AKTE to a master
 * table and overwrites the copied number and name columns only where the copy is NULL or differs.
 * SaveCaseFiles opens its own transaction, updates matching rows and inserts missing ones in two
 * tables from one parsed XML document, then commits. Every public method runs inside a performance
 * recorder scope and logs the affected row count. On any failure it records the error and rethrows
 * it wrapped in DmsDataAccessException, so callers only ever see that one exception type.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    using System;
    using System.Data.SqlClient;
    using System.Threading;
    using Torderel.PeldeRel.Shared.Base.Data.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.PeldeRel.Shared.Saperion.Interfaces.Services;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using CaseFileDataConsistencyManagerModule = Torderel.PeldeRel.Shared.Base.Data.OpCodes.CaseFileDataConsistencyManagerModule;

    [Service(typeof(ICaseFileDataConsistencyManager))]
    public class CaseFileDataConsistencyManager : ICaseFileDataConsistencyManager
    {
        #region Variables

        /// <summary>
        /// Work item supplied by the service container and set only in the constructor; it is the
        /// sole source of the connection manager and is first read when DataModelConnectionManager
        /// is accessed.
        /// </summary>
        private readonly WorkItem _workItem;

        /// <summary>
        /// Cached connection manager; stays null until DataModelConnectionManager is first read,
        /// then holds the resolved service for the life of this instance.
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;

        #endregion

        #region Properties

        /// <summary>
        /// Resolves the connection manager from the work item's services once and reuses it, so
        /// every database method in this class shares one manager and the service lookup happens
        /// only on first use.
        /// </summary>
        private IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                // Cheap check so that the recorder scope and the initializer are entered only
                // while the field is still empty; later reads skip straight to the return.
                if (this._dataModelConnectionManager == null)
                {
                    using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.DataModelConnectionManager))
                    {
                        // EnsureInitialized stores a value only if the field is still null, so two
                        // threads that pass the null check together end up sharing one stored
                        // manager even if the factory runs twice; the factory must not return
                        // null, because this overload throws InvalidOperationException on a null
                        // result.
                        this._dataModelConnectionManager = LazyInitializer.EnsureInitialized(ref _dataModelConnectionManager, () => this._workItem.Services.Get<IDmsDataModelConnectionManager>());
                    }
                }

                return this._dataModelConnectionManager;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CaseFileDataConsistencyManager"/> class.
        /// </summary>
        /// <param name="workItem">
        ///     The work item.
        /// </param>
        public CaseFileDataConsistencyManager([ServiceDependency] WorkItem workItem)
        {
            // Only stores the work item; no service is resolved and no connection is opened, so
            // constructing the manager never touches the database.
            this._workItem = workItem;
        }

        #endregion

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.RefreshRedundantRelationCompanyAndStructures"/>
        public void RefreshRedundantRelationCompanyAndStructures(int companyId)
        {
            // The scope wraps the whole method body, including the early return and the catch
            // block, so skipped and failed calls fall inside it as well.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures))
            {
                // Ids of zero or below mean no company: the method returns without a database
                // call, without logging a count and without raising an error.
                if (companyId <= 0)
                {
                    return;
                }

                try
                {
                    // The command gets the handler's connection and its SqlTransaction, so when
                    // the handler carries a transaction both UPDATE statements run inside it
                    // rather than on their own.
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    using (var command = new SqlCommand(@"
                            -- Alle Akten mit abweichender Unternehmensnummer oder -bezeichnung zu einer UnternehmensId korrigieren
                            UPDATE [dbo].[N_AKTE] 
	                            SET [KZL_UNT_NR] = unt.[KZL_UNT_NR],
	                            [KZL_UNT_BEZ] = unt.[KZL_UNT_BEZ]
	                            FROM [dbo].[N_AKTE] akte
	                            INNER JOIN [dbo].[N_KZL_UNTERNEHMEN] unt
	                            ON akte.[KZL_UNT_GUID] = unt.[KZL_UNT_GUID]
                            WHERE ((akte.[KZL_UNT_ID] = @UNT_ID) AND (unt.[KZL_UNT_ID] = @UNT_ID))
								AND	(akte.[KZL_UNT_NR] IS NULL OR akte.[KZL_UNT_NR] != unt.[KZL_UNT_NR]
		                            OR akte.[KZL_UNT_BEZ] IS NULL OR akte.[KZL_UNT_BEZ] != unt.[KZL_UNT_BEZ]);

                            -- Alle Akten mit abweichender Niederlassungsnummer oder -bezeichnung zu einer UnternehmensId korrigieren
                            UPDATE [dbo].[N_AKTE] 
	                            SET [KZL_NL_NR] = nl.[KZL_NL_NR],
	                            [KZL_NL_BEZ] = nl.[KZL_NL_BEZ]
                            FROM [dbo].[N_AKTE] akte
	                            INNER JOIN [dbo].[N_KZL_NL] nl
	                            ON akte.[KZL_NL_GUID] = nl.[KZL_NL_GUID]
                            WHERE ((akte.[KZL_UNT_ID] = @UNT_ID) AND (nl.[KZL_UNT_LINK] = @UNT_ID))
								AND (akte.[KZL_NL_NR] IS NULL OR akte.[KZL_NL_NR] != nl.[KZL_NL_NR]
		                            OR akte.[KZL_NL_BEZ] IS NULL OR akte.[KZL_NL_BEZ] != nl.[KZL_NL_BEZ]);
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        // Both statements use @UNT_ID: the first requires the case file and the
                        // joined company row to have this id, the second requires the case file's
                        // KZL_UNT_ID and the branch's KZL_UNT_LINK to match it. Example: with
                        // companyId 7, a case file with KZL_UNT_ID 7 whose KZL_UNT_GUID points to
                        // company 7, holding KZL_UNT_NR 100 while the master row holds 101, is set
                        // to 101 and takes the master's name.
                        command.Parameters.AddWithValue("@UNT_ID", companyId);
                        // The timeout is in seconds, so the batch may run up to ten minutes before
                        // SqlClient gives up; all Refresh methods use this limit.
                        command.CommandTimeout = 600;
                        // The logged count is what ExecuteNonQuery reports for the whole batch,
                        // which covers the rows touched by both UPDATE statements.
                        var executeResult = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures, "RefreshRedundantRelationCompanyAndStructures - companyId: {0} Count: {1}", companyId, executeResult);
                    }
                }
                catch (Exception exception)
                {
                    // Errors from opening the connection or running the batch are recorded first,
                    // then rethrown with the company id in the message and the original kept as
                    // inner exception.
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.RefreshRedundantRelationCompanyAndStructures, exception);
                    throw new DmsDataAccessException("Error while refreshing redundant case file data - company and structures for companyId: " + companyId, exception);
                }
            }
        }

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.RefreshRedundantRelationCompaniesAndStructures"/>
        public void RefreshRedundantRelationCompaniesAndStructures()
        {
            // Unfiltered counterpart of the per-company refresh: the same two UPDATE statements
            // without the id conditions, so every case file whose company or branch GUID matches a
            // master row is checked; there is no argument and no early return.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures))
            {
                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    using (var command = new SqlCommand(@"
                            -- Alle Akten mit abweichender Unternehmensnummer oder -bezeichnung korrigieren
                            UPDATE [dbo].[N_AKTE] 
	                            SET [KZL_UNT_NR] = unt.[KZL_UNT_NR],
	                            [KZL_UNT_BEZ] = unt.[KZL_UNT_BEZ]
	                            FROM [dbo].[N_AKTE] akte
	                            INNER JOIN [dbo].[N_KZL_UNTERNEHMEN] unt
	                            ON akte.[KZL_UNT_GUID] = unt.[KZL_UNT_GUID]
                            WHERE (akte.[KZL_UNT_NR] IS NULL OR akte.[KZL_UNT_NR] != unt.[KZL_UNT_NR]
		                            OR akte.[KZL_UNT_BEZ] IS NULL OR akte.[KZL_UNT_BEZ] != unt.[KZL_UNT_BEZ]);

                            -- Alle Akten mit abweichender Niederlassungsnummer oder -bezeichnung korrigieren
                            UPDATE [dbo].[N_AKTE] 
	                            SET [KZL_NL_NR] = nl.[KZL_NL_NR],
	                            [KZL_NL_BEZ] = nl.[KZL_NL_BEZ]
                            FROM [dbo].[N_AKTE] akte
	                            INNER JOIN [dbo].[N_KZL_NL] nl
	                            ON akte.[KZL_NL_GUID] = nl.[KZL_NL_GUID]
                            WHERE (akte.[KZL_NL_NR] IS NULL OR akte.[KZL_NL_NR] != nl.[KZL_NL_NR]
		                            OR akte.[KZL_NL_BEZ] IS NULL OR akte.[KZL_NL_BEZ] != nl.[KZL_NL_BEZ]);
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        // Ten minutes in seconds; with no row filter, the whole of N_AKTE is
                        // joined against both master tables within this one limit.
                        command.CommandTimeout = 600;
                        var executeResult = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures, "RefreshRedundantRelationCompaniesAndStructures Count: {0}", executeResult);
                    }
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.RefreshRedundantRelationCompaniesAndStructures, exception);
                    throw new DmsDataAccessException("Error while refreshing redundant case file data - company and structures.", exception);
                }
            }
        }

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.RefreshRedundantRelationClient"/>
        public void RefreshRedundantRelationClient(string clientId)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationClient))
            {
                // Null, empty or whitespace ids return without a database call; any other string
                // is passed on unchanged, so ' 12' with a leading space is compared as written.
                if (string.IsNullOrWhiteSpace(clientId))
                {
                    return;
                }

                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    using (var command = new SqlCommand(@"
                         -- Alle Akten mit abweichender Mandantennummer/ -bezeichnung zu einer MandantId korrigieren
                        UPDATE [dbo].[N_AKTE] 
	                        SET [MANDANT_NR] = mdt.[MANDANT_NR],
	                        [MANDANT_BEZ] = mdt.[MANDANT_BEZ]
	                        FROM [dbo].[N_AKTE] akte
	                        INNER JOIN [dbo].[N_MANDANT] mdt
	                        ON akte.[MANDANT_ID] = mdt.[MANDANT_ID]
                        WHERE  (akte.[MANDANT_ID] = @MANDANT_ID) AND (akte.[MANDANT_NR] IS NULL OR akte.[MANDANT_NR] != mdt.[MANDANT_NR]
		                        OR akte.[MANDANT_BEZ] IS NULL OR akte.[MANDANT_BEZ] != mdt.[MANDANT_BEZ]);
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        // Unlike the company refresh, only the case file's MANDANT_ID is filtered,
                        // because the join on MANDANT_ID already restricts the N_MANDANT side to
                        // the same id. Example: clientId "12" updates rows with MANDANT_ID 12
                        // whose MANDANT_NR or MANDANT_BEZ is NULL or differs from the N_MANDANT
                        // row for 12.
                        command.Parameters.AddWithValue("@MANDANT_ID", clientId);
                        command.CommandTimeout = 600;
                        var executeResult = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationClient, "RefreshRedundantRelationClient - clientId: {0} Count: {1}", clientId, executeResult);
                    }
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.RefreshRedundantRelationClient, exception);
                    throw new DmsDataAccessException("Error while refreshing redundant case file data - clientId: " + clientId, exception);
                }
            }
        }

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.RefreshRedundantRelationClients"/>
        public void RefreshRedundantRelationClients()
        {
            // Sweeps all case files against N_MANDANT with the same NULL-or-different test as the
            // per-client form, without any parameter.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationClients))
            {
                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    using (var command = new SqlCommand(@"
                            -- Alle Akten mit abweichender Mandantennummer/ -bezeichnung korrigieren
                            UPDATE [dbo].[N_AKTE] 
	                            SET [MANDANT_NR] = mdt.[MANDANT_NR],
	                            [MANDANT_BEZ] = mdt.[MANDANT_BEZ]
	                            FROM [dbo].[N_AKTE] akte
	                            INNER JOIN [dbo].[N_MANDANT] mdt
	                            ON akte.[MANDANT_ID] = mdt.[MANDANT_ID]
                            WHERE (akte.[MANDANT_NR] IS NULL OR akte.[MANDANT_NR] != mdt.[MANDANT_NR]
		                            OR akte.[MANDANT_BEZ] IS NULL OR akte.[MANDANT_BEZ] != mdt.[MANDANT_BEZ]);
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        command.CommandTimeout = 600;
                        var executeResult = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationClients, "RefreshRedundantRelationClients Count: {0}", executeResult);
                    }
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.RefreshRedundantRelationClients, exception);
                    throw new DmsDataAccessException("Error while refreshing redundant case file data - clients.", exception);
                }
            }
        }

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.RefreshRedundantRelationOrderForNumber"/>
        public void RefreshRedundantRelationOrderForNumber(string number)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrderForNumber))
            {
                // Blank numbers return without a database call; any other string is sent as the
                // parameter value.
                if (string.IsNullOrWhiteSpace(number))
                {
                    return;
                }

                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    using (var command = new SqlCommand(@"
                            -- Akte mit abweichender Auftragsbezeichnung zu einer number korrigieren
                            UPDATE [dbo].[N_AKTE] 
                                SET [AUFTRAG_BEZ] = auf.[AUFTRAG_BEZ]
                            FROM [dbo].[N_AKTE] akte
                                INNER JOIN [dbo].[N_AUFTRAG] auf
                                ON auf.[AUFTRAG_AJ_NR] = akte.[AUFTRAG_AJ_NR]
                            WHERE
                            (auf.[RA_AKTEN_NR] = @RA_AKTEN_NR)
                            AND
                            (akte.[AUFTRAG_BEZ] IS NULL OR auf.[AUFTRAG_BEZ] != akte.[AUFTRAG_BEZ]);
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        // The filter is on the order row's RA_AKTEN_NR, not on the case file: the
                        // matching N_AUFTRAG rows supply their AUFTRAG_AJ_NR, and every case file
                        // that shares it gets the order name. Example: if the order with
                        // RA_AKTEN_NR 'A-1' has AUFTRAG_AJ_NR 'X7', all case files with
                        // AUFTRAG_AJ_NR 'X7' are corrected, including those with other RA_AKTEN_NR
                        // values.
                        command.Parameters.AddWithValue("@RA_AKTEN_NR", number);
                        command.CommandTimeout = 600;
                        var executeResult = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrderForNumber, "RefreshRedundantRelationOrder number: {0} Count: {1}", number, executeResult);
                    }
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrderForNumber, exception);
                    throw new DmsDataAccessException("Error while refreshing redundant case file data - order: " + number, exception);
                }
            }
        }

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.RefreshRedundantRelationOrderForYearNumber"/>
        public void RefreshRedundantRelationOrderForYearNumber(string yearNumber)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrderForYearNumber))
            {
                // Blank values return without a database call, as in the other filtered Refresh
                // methods.
                if (string.IsNullOrWhiteSpace(yearNumber))
                {
                    return;
                }

                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    using (var command = new SqlCommand(@"
                            -- Alle Akten mit abweichender Auftragsbezeichnung zu einer AuftragAjNr korrigieren
                            UPDATE [dbo].[N_AKTE] 
                                SET [AUFTRAG_BEZ] = auf.[AUFTRAG_BEZ]
                            FROM [dbo].[N_AKTE] akte
                                INNER JOIN [dbo].[N_AUFTRAG] auf
                                ON auf.[AUFTRAG_AJ_NR] = akte.[AUFTRAG_AJ_NR]
                            WHERE (auf.[AUFTRAG_AJ_NR] = @AUFTRAG_AJ_NR)
                            AND
                            (akte.[AUFTRAG_BEZ] IS NULL OR auf.[AUFTRAG_BEZ] != akte.[AUFTRAG_BEZ]);
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        // Here the order is chosen directly by AUFTRAG_AJ_NR, which is also the
                        // join key, so exactly the case files carrying this value are updated when
                        // their AUFTRAG_BEZ is NULL or differs from the order's.
                        command.Parameters.AddWithValue("@AUFTRAG_AJ_NR", yearNumber);
                        command.CommandTimeout = 600;
                        var executeResult = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrderForYearNumber, "RefreshRedundantRelationOrder yearNumber: {0} Count: {1}", yearNumber, executeResult);
                    }
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrderForYearNumber, exception);
                    throw new DmsDataAccessException("Error while refreshing redundant case file data - orders: " + yearNumber, exception);
                }
            }
        }

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.RefreshRedundantRelationOrders"/>
        public void RefreshRedundantRelationOrders()
        {
            // Full sweep of AUFTRAG_BEZ across N_AKTE; because of the inner join, case files with
            // no N_AUFTRAG row for their AUFTRAG_AJ_NR are left as they are.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrders))
            {
                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    using (var command = new SqlCommand(@"
                            -- Alle Akten mit abweichender Auftragsbezeichnung korrigieren
                            UPDATE [dbo].[N_AKTE] 
                                SET [AUFTRAG_BEZ] = auf.[AUFTRAG_BEZ]
                            FROM [dbo].[N_AKTE] akte
                                INNER JOIN [dbo].[N_AUFTRAG] auf
                                ON auf.[AUFTRAG_AJ_NR] = akte.[AUFTRAG_AJ_NR]
                            WHERE akte.[AUFTRAG_BEZ] IS NULL OR auf.[AUFTRAG_BEZ] != akte.[AUFTRAG_BEZ];
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        command.CommandTimeout = 600;
                        var executeResult = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrders, "RefreshRedundantRelationOrders Count: {0}", executeResult);
                    }
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.RefreshRedundantRelationOrders, exception);
                    throw new DmsDataAccessException("Error while refreshing redundant case file data - orders.", exception);
                }
            }
        }

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.SaveCaseFiles"/>
        public void SaveCaseFiles(string xml, string sysModifyUserName)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.SaveCaseFiles))
            {
                // A blank XML payload means nothing to import: the method logs a count of 0 and
                // returns before the user check, so a blank user name goes unreported in that
                // case.
                if (string.IsNullOrWhiteSpace(xml))
                {
                    DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.SaveCaseFiles, "SaveCaseFiles XML is null or empty: Count: {0}", 0);
                    return;
                }

                // This check sits outside the try block so its DmsDataAccessException is thrown as
                // it is, instead of being caught below and wrapped a second time; no connection is
                // opened when it fails.
                if (string.IsNullOrWhiteSpace(sysModifyUserName))
                {
                    var errorMessage = "Error while saving casefiles with xml: SysModifyUserName is null or empty!";
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.SaveCaseFiles, errorMessage);
                    throw new DmsDataAccessException(errorMessage);
                }

                try
                {
                    // Unlike the Refresh methods, this method begins its own transaction on the
                    // handler before building the command, so the command picks up that new
                    // transaction and all four statements are committed together only after the
                    // whole batch has run.
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    {
                        // start transaction
                        connectionHandler.BeginTransaction();

                        // round timestamp to milliseconds for later update case
                        var timestamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                        // Holds the row count of the batch; it is declared outside the command's
                        // using block so it can still be logged after the command is disposed and
                        // the commit has run. Inserted rows in both tables get SYSINDEXSTATE 0 and
                        // a SYSROWID made from NEWID() with its hyphens removed, which is a
                        // 32-character hex string, followed by twelve zeros.
                        int executeResult;

                        // create sql command
                        using (var command = new SqlCommand(@"DECLARE @hdoc int                        
	                    --Create an internal representation of the XML document.
	                    EXEC sp_xml_preparedocument @hdoc OUTPUT, @doc;

	                    -- Alle bestehenden Akten über die RA_AKTEN_NR anpassen.
	                    UPDATE [dbo].[N_AKTE]
		                    SET 
		                    [RA_AZ] = mapping.FileReference, 
		                    [RA_RUBRUM] = mapping.Rubrum,
		                    [RA_REGISTER_NR] = mapping.RegisterNumber,
		                    [RA_AKTEN_LFD_NR] = mapping.CurrentNumber,
		                    [RA_AKTEN_JAHR] = mapping.Year,
		                    [RA_AKTEN_STANDORT] = mapping.Location,
		                    [RA_AKTEN_U_STANDORT] = mapping.CompanyLocation,
		                    [RA_PROJEKT_NR] = mapping.ProjectNumber,
		                    [RA_SB] =  mapping.AccountingClerkName,
		                    [RA_SB_NR] = mapping.AccountingClerkNumber,
		                    [RA_PARTNER] = mapping.Partner,
		                    [RA_PARTNER_NR] = mapping.PartnerNumber,
		                    [RA_AKTE_ABGELEGT] = mapping.CastOff,
		                    [RA_AKTEN_GUID] = mapping.Guid,
		                    [RA_REFERAT] = mapping.UnitName,
		                    [AUFTRAG_AJ_NR] = mapping.OrderYearNumber,
		                    [AUFTRAG_BEZ] = mapping.OrderName,
		                    [MANDANT_ID] = mapping.ClientIdentifier,
		                    [MANDANT_NR] = mapping.ClientNumber,
		                    [MANDANT_BEZ] = mapping.ClientName,
		                    [KZL_NL_GUID] = mapping.BranchGuid,
		                    [KZL_NL_ID] = mapping.BranchIdentifier,
		                    [KZL_NL_NR] = mapping.BranchNumber,
		                    [KZL_NL_BEZ] = mapping.BranchName,
		                    [KZL_UNT_GUID] = mapping.CompanyGuid,
		                    [KZL_UNT_ID] = mapping.CompanyIdentifier,
		                    [KZL_UNT_NR] = mapping.CompanyNumber,
		                    [KZL_UNT_BEZ] = mapping.CompanyName,
		                    [SYSMODIFYUSER] = @SYSMODIFYUSER, 
		                    [SYSTIMESTAMP] = @SYSTIMESTAMP
	                    FROM [dbo].[N_AKTE] akte
                        INNER JOIN OPENXML (@hdoc, 'ArrayOfCaseFileXml/CaseFileXml', 2)
                            WITH 
			                    (Number nvarchar(20), 
			                    FileReference nvarchar(80),
			                    Rubrum nvarchar(80),
			                    RegisterNumber nvarchar(16),
			                    CurrentNumber int,
			                    Year int,
			                    Location int,
			                    CompanyLocation int,
			                    ProjectNumber nvarchar(40),
			                    AccountingClerkName nvarchar(100),
			                    AccountingClerkNumber int,
			                    Partner nvarchar(100),
			                    PartnerNumber int,
			                    CastOff nvarchar(2),
			                    Guid nvarchar(128),
			                    UnitName nvarchar(40),
			                    OrderYearNumber nvarchar(15),
			                    OrderName nvarchar(80),
			                    ClientIdentifier nvarchar(10),
			                    ClientNumber nvarchar(10),
			                    ClientName nvarchar(50),
			                    BranchGuid nvarchar(128),
			                    BranchIdentifier nvarchar(20),
			                    BranchNumber nvarchar(10),
			                    BranchName nvarchar(60),
			                    CompanyGuid nvarchar(128),
			                    CompanyIdentifier int,
			                    CompanyNumber nvarchar(10),
			                    CompanyName nvarchar(60)
			                    ) as mapping
                        ON akte.RA_AKTEN_NR = mapping.Number;

	                    -- Neue Akten - Prüfung über RA_AKTEN_NR einfügen.
	                    Insert INTO [dbo].[N_AKTE]
	                    ( 
		                    [RA_AKTEN_NR], 
		                    [RA_AZ], 
		                    [RA_RUBRUM],
		                    [RA_REGISTER_NR],
		                    [RA_AKTEN_LFD_NR],
		                    [RA_AKTEN_JAHR],
		                    [RA_AKTEN_STANDORT],
		                    [RA_AKTEN_U_STANDORT],
		                    [RA_PROJEKT_NR],
		                    [RA_SB],
		                    [RA_SB_NR],
		                    [RA_PARTNER],
		                    [RA_PARTNER_NR],
		                    [RA_AKTE_ABGELEGT],
		                    [RA_AKTEN_GUID],
		                    [RA_REFERAT],
		                    [AUFTRAG_AJ_NR],
		                    [AUFTRAG_BEZ],
		                    [MANDANT_ID],
		                    [MANDANT_NR],
		                    [MANDANT_BEZ],
		                    [KZL_NL_GUID],
		                    [KZL_NL_ID],
		                    [KZL_NL_NR],
		                    [KZL_NL_BEZ],
		                    [KZL_UNT_GUID],
		                    [KZL_UNT_ID],
		                    [KZL_UNT_NR],
		                    [KZL_UNT_BEZ],
		                    [SYSMODIFYUSER], 
		                    [SYSTIMESTAMP],
		                    [SYSROWID],
		                    [SYSINDEXSTATE]
	                    )
	                    SELECT							
		                    mapping.Number,
		                    mapping.FileReference, 
		                    mapping.Rubrum,
		                    mapping.RegisterNumber,
		                    mapping.CurrentNumber,
		                    mapping.Year,
		                    mapping.Location,
		                    mapping.CompanyLocation,
		                    mapping.ProjectNumber,
		                    mapping.AccountingClerkName,
		                    mapping.AccountingClerkNumber,
		                    mapping.Partner,
		                    mapping.PartnerNumber,
		                    mapping.CastOff,
		                    mapping.Guid,
		                    mapping.UnitName,
		                    mapping.OrderYearNumber,
		                    mapping.OrderName,
		                    mapping.ClientIdentifier,
		                    mapping.ClientNumber,
		                    mapping.ClientName,
		                    mapping.BranchGuid,
		                    mapping.BranchIdentifier,
		                    mapping.BranchNumber,
		                    mapping.BranchName,
		                    mapping.CompanyGuid,
		                    mapping.CompanyIdentifier,
		                    mapping.CompanyNumber,
		                    mapping.CompanyName,
		                    @SYSMODIFYUSER, 
		                    @SYSTIMESTAMP,
		                    (REPLACE(NEWID() , '-', '') + '000000000000'),
		                    0 
	                    FROM OPENXML (@hdoc, 'ArrayOfCaseFileXml/CaseFileXml', 2)
		                    WITH 
			                    (Number nvarchar(20), 
			                    FileReference nvarchar(80),
			                    Rubrum nvarchar(80),
			                    RegisterNumber nvarchar(16),
			                    CurrentNumber int,
			                    Year int,
			                    Location int,
			                    CompanyLocation int,
			                    ProjectNumber nvarchar(40),
			                    AccountingClerkName nvarchar(100),
			                    AccountingClerkNumber int,
			                    Partner nvarchar(100),
			                    PartnerNumber int,
			                    CastOff nvarchar(2),
			                    Guid nvarchar(128),
			                    UnitName nvarchar(40),
			                    OrderYearNumber nvarchar(15),
			                    OrderName nvarchar(80),
			                    ClientIdentifier nvarchar(10),
			                    ClientNumber nvarchar(10),
			                    ClientName nvarchar(50),
			                    BranchGuid nvarchar(128),
			                    BranchIdentifier nvarchar(20),
			                    BranchNumber nvarchar(10),
			                    BranchName nvarchar(60),
			                    CompanyGuid nvarchar(128),
			                    CompanyIdentifier int,
			                    CompanyNumber nvarchar(10),
			                    CompanyName nvarchar(60)
			                    ) as mapping
			                    LEFT OUTER JOIN N_AKTE as akte
				                    ON akte.RA_AKTEN_NR = mapping.Number
			                    where akte.RA_AKTEN_NR is null

	                    -- Bestehenden GrAktenzeichen über die RA_AKTEN_NR_GER_AZ anpassen.
	                    UPDATE [dbo].[N_RA_GER_AZ]
		                    SET 
		                    [RA_AKTEN_NR] = mapping.Number,
		                    [RA_GER_AZ] = mapping.FileReference, 
		                    [RA_AKTEN_LFD_NR] = mapping.CurrentNumber,
		                    [RA_AKTEN_JAHR] = mapping.Year,
		                    [RA_AKTEN_STANDORT] = mapping.Location,
		                    [RA_AKTEN_U_STANDORT] = mapping.CompanyLocation,
		                    [RA_RUBRUM] = mapping.Rubrum,
		                    [RA_REGISTER_NR] = mapping.RegisterNumber,
		                    [SYSMODIFYUSER] = @SYSMODIFYUSER, 
		                    [SYSTIMESTAMP] = @SYSTIMESTAMP
	                    FROM [dbo].[N_RA_GER_AZ] AS gerAz
                        INNER JOIN OPENXML (@hdoc, 'ArrayOfCaseFileXml/CaseFileXml', 2)
                            WITH 
			                    (Number nvarchar(20), 
			                    FileReference nvarchar(80),
			                    CurrentNumber int,
			                    Year int,
			                    Location int,
			                    CompanyLocation int,
			                    Rubrum nvarchar(80),
			                    RegisterNumber nvarchar(16),
			                    GerAzNumberReference  nvarchar(64)
			                    ) as mapping
                        ON gerAz.RA_AKTEN_NR_GER_AZ = mapping.GerAzNumberReference and mapping.GerAzNumberReference is not null;

	                    -- Neue GrAktenzeichen - Prüfung über RA_AKTEN_NR_GER_AZ einfügen.
	                    Insert INTO [dbo].[N_RA_GER_AZ]
	                    ( 
		                    [RA_AKTEN_NR], 
		                    [RA_GER_AZ], 
		                    [RA_AKTEN_LFD_NR],
		                    [RA_AKTEN_JAHR],
		                    [RA_AKTEN_STANDORT],
		                    [RA_AKTEN_U_STANDORT],
		                    [RA_RUBRUM],
		                    [RA_REGISTER_NR],
		                    [RA_AKTEN_NR_GER_AZ],
		                    [SYSMODIFYUSER], 
		                    [SYSTIMESTAMP],
		                    [SYSROWID],
		                    [SYSINDEXSTATE]
	                    )
	                    SELECT							
		                    mapping.Number,
		                    mapping.FileReference, 
		                    mapping.CurrentNumber,
		                    mapping.Year,
		                    mapping.Location,
		                    mapping.CompanyLocation,
		                    mapping.Rubrum,
		                    mapping.RegisterNumber,
		                    mapping.GerAzNumberReference,
		                    @SYSMODIFYUSER, 
		                    @SYSTIMESTAMP,
		                    (REPLACE(NEWID() , '-', '') + '000000000000'),
		                    0 
	                    FROM OPENXML (@hdoc, 'ArrayOfCaseFileXml/CaseFileXml', 2)
		                    WITH 
			                    (Number nvarchar(20), 
			                    FileReference nvarchar(80),
			                    CurrentNumber int,
			                    Year int,
			                    Location int,
			                    CompanyLocation int,
			                    Rubrum nvarchar(80),
			                    RegisterNumber nvarchar(16),
			                    GerAzNumberReference  nvarchar(64)
			                    ) as mapping
			                    LEFT OUTER JOIN N_RA_GER_AZ AS gerAz
				                    ON gerAz.RA_AKTEN_NR_GER_AZ = mapping.GerAzNumberReference
			                    where mapping.GerAzNumberReference is not null and gerAz.RA_AKTEN_NR_GER_AZ is null;

                        -- Remove the internal representation.
                        EXEC sp_xml_removedocument @hdoc", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            // set timeout to unlimited
                            command.CommandTimeout = 0;

                            // add parameter
                            command.Parameters.AddWithValue("@SYSMODIFYUSER", sysModifyUserName);
                            // Every row updated or inserted in both tables gets the same trimmed
                            // timestamp and user name. Items without GerAzNumberReference are
                            // skipped for N_RA_GER_AZ, in both its update and its insert, while
                            // every item still reaches N_AKTE by Number.
                            command.Parameters.AddWithValue("@SYSTIMESTAMP", timestamp);

                            // add data
                            command.Parameters.AddWithValue("@doc", xml);
                            // The batch parses @doc once with sp_xml_preparedocument and reads it
                            // four times through OPENXML with flag 2, so values come from child
                            // elements of each ArrayOfCaseFileXml/CaseFileXml node whose names
                            // match the WITH columns. Order matters: N_AKTE rows whose RA_AKTEN_NR
                            // equals an item's Number are updated first, then items with no such
                            // row are inserted, so new rows are not rewritten by the update;
                            // N_RA_GER_AZ follows the same update-then-insert pattern, keyed on
                            // RA_AKTEN_NR_GER_AZ.
                            executeResult = command.ExecuteNonQuery();
                        }

                        // commit changes
                        connectionHandler.CommitTransaction();

                        // record entry
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.SaveCaseFiles, "SaveCaseFiles XML: Count: {0}", executeResult);
                    }
                }
                catch (Exception exception)
                {
                    // Any failure, including one while parsing the XML, arrives here after the
                    // handler's using block has been left, so the commit has not completed; the
                    // error is recorded and rethrown wrapped, without the XML content in the
                    // message.
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.SaveCaseFiles, exception);
                    throw new DmsDataAccessException("Error while saving casefiles with xml.", exception);
                }
            }
        }

        /// <inheritdoc cref="ICaseFileDataConsistencyManager.DeleteDuplicateUnitsByNumber"/>
        public void DeleteDuplicateUnitsByNumber()
        {
            // The work is done by the stored procedure p_dms_DeleteDuplicates, which receives the
            // table N_RA_REFERAT and the column RA_REFERAT_NR as literal arguments; which rows it
            // keeps is decided inside that procedure.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Performance, CaseFileDataConsistencyManagerModule.DeleteDuplicateUnitsByNumber))
            {
                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    using (var command = new SqlCommand(@"
                            -- Duplikate löschen: Referate mit doppelter Nummber
                            BEGIN
                            EXECUTE TORDEREL.p_dms_DeleteDuplicates 'N_RA_REFERAT', 'RA_REFERAT_NR';
                            END;
                            ", connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                    {
                        // No CommandTimeout is set here, so the SqlCommand default of 30 seconds
                        // applies instead of the ten-minute limit of the Refresh methods; the
                        // logged count is whatever affected-row total the procedure call reports.
                        var executeResult = command.ExecuteNonQuery();
                        DmsRecorder.RecordInformation(Reasons.Diagnostics, CaseFileDataConsistencyManagerModule.DeleteDuplicateUnitsByNumber, "DeleteDuplicateUnitsByNumber Count: {0}", executeResult);
                    }
                }
                catch (Exception exception)
                {
                    // Failures are recorded and rethrown wrapped, as in the other methods; this
                    // message carries no parameters because the call takes none.
                    DmsRecorder.RecordError(CaseFileDataConsistencyManagerModule.DeleteDuplicateUnitsByNumber, exception);
                    throw new DmsDataAccessException("Error while deleting duplicate units by number.", exception);
                }
            }
        }
    }
}
