/*
 * SQL texts of the program, copied unchanged from the files named above each group, as the data
 * managers, consistency managers and data-quality plug-ins send them. The tests run them through
 * SqlClient against the DMS database with the parameters the code adds.
 */
namespace DmsDatabase.Tests
{
    internal static class GivenSql
    {
        // ClientDataModelManager
        internal const string ClientRead =
            "SELECT [MANDANT_ACL], [MANDANT_BEZ], [MANDANT_GRUPPE], [MANDANT_ID], \r\n" +
                        "                        --[MANDANT_KATEGORIE],\r\n" +
                        "                        [MANDANT_NR], [MANDANT_ORT], [MANDANT_PLZ], [MANDANT_STEUER], [MANDANT_STR], [MANDANT_VERANTW], \r\n" +
                        "                        [MANDANT_V_ABSCHLUSS], [MANDANT_V_ANLAGEN], [MANDANT_V_BESCHEID], [MANDANT_V_BW_BER],\r\n" +
                        "                        [MANDANT_V_FIBU], [MANDANT_V_LOHN], [MANDANT_V_NOTARIAT], [MANDANT_V_RECHT_BER], [MANDANT_V_STEUERN],\r\n" +
                        "                        [MANDANT_V_STE_BER], [MANDANT_V_WP], [MANDANT_STATUS], \r\n" +
                        "                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE],[SYSROWID],\r\n" +
                        "                        [MANDANT_UNTERNEHMEN], [MANDANT_NL], [KZL_UNT_ID], [KZL_UNT_NR], [KZL_NL_ID], [KZL_NL_NR], [KZL_SG_ID], [KZL_SG_NR],\r\n" +
                        "                        [KZL_SG_BEZ], [MANDANT_PARTNER_NR], [MANDANT_PARTNER_NAME], [MANDANT_EMAIL], [MANDANT_FAX],\r\n" +
                        "                        [MANDANT_GUID]\r\n" +
                        "                    FROM [dbo].[N_MANDANT]";

        internal const string ClientInsert =
            "\r\n" +
                    "                    DECLARE @NEW_ID varchar(10);\r\n" +
                    "                    SET @NEW_ID = @MANDANT_ID;\r\n" +
                    "                    IF @NEW_ID is NULL\r\n" +
                    "                    BEGIN\r\n" +
                    "                        SET @NEW_ID = [TORDEREL].fn_dms_GenerateId(newid());\r\n" +
                    "                        WHILE(EXISTS(SELECT 1 FROM [dbo].[N_MANDANT] WHERE [MANDANT_ID] = @NEW_ID))\r\n" +
                    "                        BEGIN\r\n" +
                    "                            SET @NEW_ID = [TORDEREL].fn_dms_GenerateId(newid());\r\n" +
                    "                        END;\r\n" +
                    "                    END;\r\n\r\n" +
                    "                    INSERT INTO [dbo].[N_MANDANT]\r\n" +
                    "                        ([MANDANT_ID], \r\n" +
                    "                        [MANDANT_ACL], [MANDANT_BEZ], [MANDANT_GRUPPE], \r\n" +
                    "                        --[MANDANT_KATEGORIE],\r\n" +
                    "                        [MANDANT_NR], [MANDANT_ORT], [MANDANT_PLZ], [MANDANT_STEUER], [MANDANT_STR], [MANDANT_VERANTW],\r\n" +
                    "                        [MANDANT_V_ABSCHLUSS], [MANDANT_V_ANLAGEN], [MANDANT_V_BESCHEID], [MANDANT_V_BW_BER],\r\n" +
                    "                        [MANDANT_V_FIBU], [MANDANT_V_LOHN], [MANDANT_V_NOTARIAT], [MANDANT_V_RECHT_BER], [MANDANT_V_STEUERN],\r\n" +
                    "                        [MANDANT_V_STE_BER], [MANDANT_V_WP],\r\n" +
                    "                        [MANDANT_STATUS],\r\n" +
                    "                        [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSTIMESTAMP],\r\n" +
                    "                        [MANDANT_UNTERNEHMEN], [MANDANT_NL], [KZL_UNT_ID], [KZL_UNT_NR], [KZL_NL_ID], [KZL_NL_NR], [KZL_SG_ID], [KZL_SG_NR], [KZL_SG_BEZ],\r\n" +
                    "                        [MANDANT_PARTNER_ID], [MANDANT_PARTNER_NR], [MANDANT_PARTNER_NAME], [MANDANT_EMAIL], [MANDANT_FAX],\r\n" +
                    "                        [SYSROWID], [MANDANT_GUID])\r\n" +
                    "                    VALUES\r\n" +
                    "                        (@NEW_ID, \r\n" +
                    "                        @MANDANT_ACL, @MANDANT_BEZ, @MANDANT_GRUPPE,\r\n" +
                    "                        --@MANDANT_KATEGORIE,\r\n" +
                    "                        @MANDANT_NR, \r\n" +
                    "                        @MANDANT_ORT, @MANDANT_PLZ, @MANDANT_STEUER, @MANDANT_STR, @MANDANT_VERANTW,\r\n" +
                    "                        @MANDANT_V_ABSCHLUSS, @MANDANT_V_ANLAGEN, @MANDANT_V_BESCHEID, @MANDANT_V_BW_BER,\r\n" +
                    "                        @MANDANT_V_FIBU, @MANDANT_V_LOHN, @MANDANT_V_NOTARIAT, @MANDANT_V_RECHT_BER, @MANDANT_V_STEUERN,\r\n" +
                    "                        @MANDANT_V_STE_BER, @MANDANT_V_WP,\r\n" +
                    "                        @MANDANT_STATUS, \r\n" +
                    "                        @SYSMODIFYUSER, @SYSINDEXSTATE,  @SYSTIMESTAMP, \r\n" +
                    "                        @MANDANT_UNTERNEHMEN, @MANDANT_NL, @KZL_UNT_ID, @KZL_UNT_NR, @KZL_NL_ID, @KZL_NL_NR, @KZL_SG_ID, @KZL_SG_NR, @KZL_SG_BEZ, \r\n" +
                    "                        0, @MANDANT_PARTNER_NR, @MANDANT_PARTNER_NAME, @MANDANT_EMAIL, @MANDANT_FAX, \r\n" +
                    "                        @SYSROWID, @MANDANT_GUID);\r\n\r\n" +
                    "                    SELECT @NEW_ID;";

        internal const string ClientUpdate =
            "UPDATE [dbo].[N_MANDANT]\r\n" +
                    "                    SET [MANDANT_ACL] = @MANDANT_ACL, [MANDANT_BEZ] = @MANDANT_BEZ, [MANDANT_GRUPPE] = @MANDANT_GRUPPE, \r\n" +
                    "                        [MANDANT_ID] = @MANDANT_ID, \r\n" +
                    "                        --[MANDANT_KATEGORIE] = @MANDANT_KATEGORIE,\r\n" +
                    "                        [MANDANT_NR] = @MANDANT_NR, [MANDANT_ORT] = @MANDANT_ORT, [MANDANT_PLZ] = @MANDANT_PLZ, [MANDANT_STEUER] = @MANDANT_STEUER,\r\n" +
                    "                        [MANDANT_STR] = @MANDANT_STR, [MANDANT_VERANTW] = @MANDANT_VERANTW,\r\n" +
                    "                        [MANDANT_V_ABSCHLUSS] = @MANDANT_V_ABSCHLUSS, [MANDANT_V_ANLAGEN] = @MANDANT_V_ANLAGEN, [MANDANT_V_BESCHEID] = @MANDANT_V_BESCHEID, [MANDANT_V_BW_BER] = @MANDANT_V_BW_BER,\r\n" +
                    "                        [MANDANT_V_FIBU] = @MANDANT_V_FIBU, [MANDANT_V_LOHN] = @MANDANT_V_LOHN, [MANDANT_V_NOTARIAT] = @MANDANT_V_NOTARIAT, [MANDANT_V_RECHT_BER] = @MANDANT_V_RECHT_BER, [MANDANT_V_STEUERN] = @MANDANT_V_STEUERN,\r\n" +
                    "                        [MANDANT_V_STE_BER] = @MANDANT_V_STE_BER, [MANDANT_V_WP] = @MANDANT_V_WP,\r\n" +
                    "                        [MANDANT_STATUS] = @MANDANT_STATUS, \r\n" +
                    "                        [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSTIMESTAMP] = @SYSTIMESTAMP, \r\n" +
                    "                        [MANDANT_UNTERNEHMEN] = @MANDANT_UNTERNEHMEN, [MANDANT_NL] = @MANDANT_NL,\r\n" +
                    "                        [KZL_UNT_ID] = @KZL_UNT_ID, [KZL_UNT_NR] = @KZL_UNT_NR, [KZL_NL_ID] = @KZL_NL_ID, [KZL_NL_NR] = @KZL_NL_NR,\r\n" +
                    "                        [KZL_SG_ID] = @KZL_SG_ID, [KZL_SG_NR] = @KZL_SG_NR, [KZL_SG_BEZ] = @KZL_SG_BEZ,\r\n" +
                    "                        [MANDANT_PARTNER_ID] = 0, [MANDANT_PARTNER_NR] = @MANDANT_PARTNER_NR, [MANDANT_PARTNER_NAME] = @MANDANT_PARTNER_NAME,\r\n" +
                    "                        [MANDANT_EMAIL] = @MANDANT_EMAIL, [MANDANT_FAX] = @MANDANT_FAX,\r\n" +
                    "                        [MANDANT_GUID] = @MANDANT_GUID\r\n" +
                    "                    WHERE [SYSROWID] = @SYSROWID;";

        internal const string ClientDelete =
            "DELETE FROM [dbo].[N_MANDANT]";

        // OrderDataModelManager
        internal const string OrderRead =
            @"
                        SELECT [AUFTRAG_ABRECHNUNG], [AUFTRAG_ABWICKLUNG], [AUFTRAG_AJ_NR],
                            [AUFTRAG_ANLAGEDATUM], [AUFTRAG_ARTENGRUPPE], [AUFTRAG_BEZ], [AUFTRAG_KST], [AUFTRAG_NL],
                            [AUFTRAG_SACHGEBIET], [AUFTRAG_UNTERNEHMEN], [AUFTRAG_VERANTW], [AUFTRAG_VJ], [MANDANT_ID],
                            [MANDANT_NR], [SYSTIMESTAMP], [AUFTRAG_WJ], [AUFTRAG_ARTENGR_BEZ], [AUFTRAG_ART], [AUFTRAG_ART_BEZ], 
                            [SYSMODIFYUSER], [SYSINDEXSTATE], [AUFTRAG_PARTNER_NAME], [AUFTRAG_PARTNER_NR],
                            [KZL_KST_ID], [KZL_KST_NR], [KZL_NL_ID], [KZL_NL_NR], [KZL_SG_ID], [KZL_SG_NR], [KZL_UNT_ID],
                            [KZL_UNT_NR], [RA_AKTEN_NR], [SYSROWID], [AUFTRAG_GUID], [AUFTRAG_ACL]
                        FROM [dbo].[N_AUFTRAG]
                        ";

        internal const string OrderInsert =
            @"
                        INSERT INTO [dbo].[N_AUFTRAG]
                            ([AUFTRAG_ABRECHNUNG], [AUFTRAG_ABWICKLUNG], [AUFTRAG_AJ_NR], [AUFTRAG_ANLAGEDATUM],
                            [AUFTRAG_ARTENGRUPPE], [AUFTRAG_BEZ], 
                            [AUFTRAG_KST], [AUFTRAG_NL], [AUFTRAG_SACHGEBIET],
                            [AUFTRAG_UNTERNEHMEN], 
                            [AUFTRAG_VERANTW], [AUFTRAG_VJ], 
                            [MANDANT_ID], [MANDANT_NR],
                            [SYSTIMESTAMP], [AUFTRAG_WJ], [AUFTRAG_ARTENGR_BEZ], [AUFTRAG_ART], [AUFTRAG_ART_BEZ],
                            [SYSMODIFYUSER], [SYSINDEXSTATE], [AUFTRAG_PARTNER_ID], [AUFTRAG_PARTNER_NAME],
                            [AUFTRAG_PARTNER_NR], 
                            [KZL_KST_ID], [KZL_KST_NR], [KZL_NL_ID], [KZL_NL_NR], [KZL_SG_ID],
                            [KZL_SG_NR], [KZL_UNT_ID], [KZL_UNT_NR], 
                            [RA_AKTEN_NR], [SYSROWID], [AUFTRAG_GUID], [AUFTRAG_ACL])
                        VALUES
                            (@AUFTRAG_ABRECHNUNG, @AUFTRAG_ABWICKLUNG, @AUFTRAG_AJ_NR, @AUFTRAG_ANLAGEDATUM, 
                            @AUFTRAG_ARTENGRUPPE, @AUFTRAG_BEZ, 
                            @AUFTRAG_KST, @AUFTRAG_NL, @AUFTRAG_SACHGEBIET, 
                            @AUFTRAG_UNTERNEHMEN, 
                            @AUFTRAG_VERANTW, @AUFTRAG_VJ, 
                            @MANDANT_ID, @MANDANT_NR, 
                            @SYSTIMESTAMP, @AUFTRAG_WJ, @AUFTRAG_ARTENGR_BEZ, @AUFTRAG_ART, @AUFTRAG_ART_BEZ, 
                            @SYSMODIFYUSER, @SYSINDEXSTATE, 0, @AUFTRAG_PARTNER_NAME, 
                            @AUFTRAG_PARTNER_NR, 
                            @KZL_KST_ID, @KZL_KST_NR, @KZL_NL_ID, @KZL_NL_NR, @KZL_SG_ID, 
                            @KZL_SG_NR, @KZL_UNT_ID, @KZL_UNT_NR, 
                            @RA_AKTEN_NR, @SYSROWID, @AUFTRAG_GUID, @AUFTRAG_ACL);
                        ";

        internal const string OrderUpdate =
            @"
                        UPDATE [dbo].[N_AUFTRAG]
                            SET [AUFTRAG_ABRECHNUNG] = @AUFTRAG_ABRECHNUNG, [AUFTRAG_ABWICKLUNG] = @AUFTRAG_ABWICKLUNG,
                                [AUFTRAG_AJ_NR] = @AUFTRAG_AJ_NR, [AUFTRAG_ANLAGEDATUM] = @AUFTRAG_ANLAGEDATUM, 
                                [AUFTRAG_ARTENGRUPPE] = @AUFTRAG_ARTENGRUPPE, [AUFTRAG_BEZ] = @AUFTRAG_BEZ, 
                                [AUFTRAG_KST] = @AUFTRAG_KST, [AUFTRAG_NL] = @AUFTRAG_NL, 
                                [AUFTRAG_SACHGEBIET] = @AUFTRAG_SACHGEBIET, [AUFTRAG_UNTERNEHMEN] = @AUFTRAG_UNTERNEHMEN, 
                                [AUFTRAG_VERANTW] = @AUFTRAG_VERANTW, [AUFTRAG_VJ] = @AUFTRAG_VJ, 
                                [MANDANT_ID] = @MANDANT_ID, [MANDANT_NR] = @MANDANT_NR, 
                                [SYSTIMESTAMP] = @SYSTIMESTAMP, [AUFTRAG_WJ] = @AUFTRAG_WJ, 
                                [AUFTRAG_ARTENGR_BEZ] = @AUFTRAG_ARTENGR_BEZ, [AUFTRAG_ART] = @AUFTRAG_ART, 
                                [AUFTRAG_ART_BEZ] = @AUFTRAG_ART_BEZ, [SYSMODIFYUSER] = @SYSMODIFYUSER, 
                                [SYSINDEXSTATE] = @SYSINDEXSTATE, [AUFTRAG_PARTNER_ID] = 0, 
                                [AUFTRAG_PARTNER_NAME] = @AUFTRAG_PARTNER_NAME, [AUFTRAG_PARTNER_NR] = @AUFTRAG_PARTNER_NR, 
                                [KZL_KST_ID] = @KZL_KST_ID, [KZL_KST_NR] = @KZL_KST_NR, 
                                [KZL_NL_ID] = @KZL_NL_ID, [KZL_NL_NR] = @KZL_NL_NR, 
                                [KZL_SG_ID] = @KZL_SG_ID, [KZL_SG_NR] = @KZL_SG_NR, 
                                [KZL_UNT_ID] = @KZL_UNT_ID, [KZL_UNT_NR] = @KZL_UNT_NR, 
                                [RA_AKTEN_NR] = @RA_AKTEN_NR, 
                                [AUFTRAG_GUID] = @AUFTRAG_GUID,
                                [AUFTRAG_ACL] = @AUFTRAG_ACL
                         WHERE [SYSROWID] = @SYSROWID;";

        internal const string OrderDelete =
            @"DELETE FROM [dbo].[N_AUFTRAG]";

        // CompanyDataModelManager, BranchDataModelManager, AreaDataModelManager
        internal const string CompanyInsert =
            @"
                    DECLARE @NEW_ID INT;
                    SET @NEW_ID = @KZL_UNT_ID;
                    IF @NEW_ID IS NULL OR @NEW_ID = 0
                    BEGIN
                        SET @NEW_ID = [TORDEREL].fn_dms_GetNextFree_KZL_UNT_ID();
                    END;
                    
                    INSERT INTO [dbo].[N_KZL_UNTERNEHMEN]
                            ([KZL_UNT_ID], 
                            [KZL_UNT_BEZ], [KZL_UNT_HKZ], [KZL_UNT_NR], [KZL_UNT_GUID], [KZL_UNT_ACL],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@NEW_ID, 
                            @KZL_UNT_BEZ, @KZL_UNT_HKZ, @KZL_UNT_NR, @KZL_UNT_GUID, @KZL_UNT_ACL,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);

                    SELECT @NEW_ID;";

        internal const string BranchInsert =
            @"
                    DECLARE @NEW_ID varchar(10);
                    SET @NEW_ID = @KZL_NL_ID;
                    IF @NEW_ID is NULL
                    BEGIN
                        SET @NEW_ID = [TORDEREL].fn_dms_GenerateId(newid());
                        WHILE(EXISTS(SELECT 1 FROM [dbo].[N_KZL_NL] WHERE [KZL_NL_ID] = @NEW_ID))
                        BEGIN
                            SET @NEW_ID = [TORDEREL].fn_dms_GenerateId(newid());
                        END;
                    END;

                    INSERT INTO [dbo].[N_KZL_NL]
                            ([KZL_NL_ID], 
                            [KZL_NL_BEZ], [KZL_NL_NR], [KZL_UNT_LINK], [KZL_NL_GUID], [KZL_NL_ACL], 
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@NEW_ID, 
                            @KZL_NL_BEZ, @KZL_NL_NR,  @KZL_UNT_LINK, @KZL_NL_GUID, @KZL_NL_ACL,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);

                    SELECT @NEW_ID;";

        internal const string BranchRead =
            @"
                    SELECT [KZL_NL_BEZ], [KZL_NL_ID], [KZL_NL_NR], [KZL_UNT_LINK], [KZL_NL_GUID], [KZL_NL_ACL],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_KZL_NL]";

        internal const string AreaInsert =
            @"
                    DECLARE @NEW_ID INT;
                    SET @NEW_ID = @ARP_BEREICH_ID;

                    IF @NEW_ID IS NULL OR @NEW_ID = 0
                    BEGIN
                        EXEC @NEW_ID = [TORDEREL].p_dms_GetNextFreeARP_BEREICH_ID; 
                    END;
                    
                    INSERT INTO [dbo].[N_ARP_BEREICH]
                            ([ARP_BEREICH_ID], 
                            [ARP_BEREICH_ACL], [ARP_BEREICH_BEZ], [ARP_BEREICH_BEZ_DMS],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@NEW_ID, 
                            @ARP_BEREICH_ACL, @ARP_BEREICH_BEZ, @ARP_BEREICH_BEZ_DMS,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);

                    SELECT @NEW_ID;";

        // OrderDataConsistencyManager.RefreshRedundantRelationClient, ClientDataConsistencyManager.SaveClients
        internal const string OrderRefreshClient =
            @"
                            -- Alle Aufträge mit abweichender Mandantennummer zu einer MandantId korrigieren
                            UPDATE [dbo].[N_AUFTRAG] 
                            SET [MANDANT_NR] = mdt.[MANDANT_NR]
                            FROM [dbo].[N_AUFTRAG] auf
	                            INNER JOIN [dbo].[N_MANDANT] mdt
	                            ON auf.[MANDANT_ID] = mdt.[MANDANT_ID]
                            WHERE (auf.[MANDANT_ID] = @MANDANT_ID) AND (auf.[MANDANT_NR] IS NULL OR auf.[MANDANT_NR] != mdt.[MANDANT_NR]);
                            ";

        internal const string SaveClients =
            @"DECLARE @hdoc int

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
";

        // DocumentDataModelManager.RetrieveDataColumns
        internal const string DocumentColumns =
            "SELECT name from sys.columns WHERE object_id = OBJECT_ID(@documentTableName)";

        // 034 InvalidCharsDataAccess (I_ARCHIV statement and its WHERE), 018 UIDDataAccess.2 (format check of I_ARCHIV)
        internal static string InvalidCharsArchive(string column)
        {
            return $@"SELECT A.XXSYSID, A.UNIQUE_DOK_ID, A.XHDOC, A.DOKU_NR AS NUMMER, A.{column} AS BEZ 
                                   FROM I_ARCHIV AS A
                                   WHERE ";
        }

        internal static string InvalidCharsWhere(string column)
        {
            return $@"PATINDEX('%' + CHAR(0x01) + '%', [{column}]) + 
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
        }

        internal const string UidFormatArchive =
            @"SELECT A.XXSYSID, A.UNIQUE_DOK_ID, A.DOKU_NR AS NUMMER, A.ARP_BEREICH_BEZ, A.ARP_ORDNER_BEZ,
                                        A.ARP_REGISTER_BEZ, A.MANDANT_NR, A.MANDANT_BEZ, A.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid
                                    FROM I_ARCHIV AS A
                                    WHERE A.UNIQUE_DOK_ID NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]') AND A.SYSINDEXSTATE < 65000";

        // 002 GuidAssignManager
        internal const string ClientCount =
            @"SELECT COUNT(*) FROM N_MANDANT;";
    }
}
