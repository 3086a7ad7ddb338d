/*
 * Maps client master records in N_MANDANT to IClient objects. Each public method opens a recorder
 * scope and hands a fixed SQL text, plus the DTO or filter, to the matching inherited helper of
 * BaseDataModelManager. It then records the row count or result in the scope. Insert and Update
 * stamp the DTO with the current time first. Insert also assigns a fresh SysRowId and writes the
 * server-chosen client ID back. Update finds rows by SYSROWID, and MANDANT_ID is an ordinary
 * updatable column there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    [DmsService(typeof(IClient), Argument = "IClient_DataManager")]
    public sealed class ClientDataModelManager : BaseDataModelManager<IClient>
    {
       

        #region Public Overrides

        public override IEnumerable<IClient> Read(params Expression<Func<IClient, bool>>[] filterExpressions)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Information, ClientDataModelManagerModule.Read))
            {
                // The SELECT has no WHERE clause of its own; the filters go to the inherited Read
                // with it. A null filter array stays null; any other array is passed on as a copy.
                // MANDANT_PARTNER_ID is not in the column list, so it is never read back.
                IList<IClient> clients = Read(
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
                        "                    FROM [dbo].[N_MANDANT]",
                        filterExpressions == null ? null : filterExpressions.ToArray());



                // The number of returned clients becomes the scope's return value, so an empty
                // result is logged as 0.
                scope.SetScopeReturnValue(clients.Count);

                return clients;
            }
        }

        public override void Insert(IClient client)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Information, ClientDataModelManagerModule.Insert))
            {
                // Every insert gets a new SysRowId, replacing any value the client carried. This
                // value is written to SYSROWID, and Update later uses it to find the row.
                client.SysRowId = GetNewSysRowId();
                client.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);
                // The batch keeps a supplied MANDANT_ID. When that ID is NULL, it draws IDs from
                // fn_dms_GenerateId with a new GUID until it finds one not yet used in N_MANDANT.
                // For example, if the first generated ID already exists, the WHILE loop draws
                // again and inserts with the second. The ID sits in a varchar(10) variable, so it
                // is at most ten characters long. MANDANT_PARTNER_ID is always written as 0. The
                // closing SELECT returns the ID actually used, which comes back as the result of
                // the inherited Insert.
                var id = Insert(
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
                    "                    SELECT @NEW_ID;",
                    client);
                // The returned scalar is converted with ToString and stored as the client's
                // Identifier, so a generated ID becomes visible to the caller.
                client.Identifier = id.ToString();
            }
        }

        public override void Update(IClient client)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Information, ClientDataModelManagerModule.Update))
            {
                // The new timestamp is set on the client before the statement runs, so the stored
                // value and the in-memory value are the same.
                client.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // The row is found by SYSROWID alone, so a client without the SysRowId that Insert
                // assigned or Read loaded matches no row. MANDANT_ID is among the updated columns
                // and can therefore change. MANDANT_PARTNER_ID is reset to 0 on every update.
                var updateResult = Update(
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
                    "                    WHERE [SYSROWID] = @SYSROWID;",
                    client);

                // The affected row count is only logged. The method returns nothing and does not
                // change the client's state flags.
                scope.SetScopeReturnValue(updateResult);
            }
        }

        public override int Delete(Expression<Func<IClient, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Information, ClientDataModelManagerModule.Delete))
            {
                // The bare DELETE statement goes to the inherited Delete together with the filter
                // expression. The count that call returns is both logged and returned.
                var deleteResult =
                    Delete(
                        "DELETE FROM [dbo].[N_MANDANT]",
                        filterExpression);
                scope.SetScopeReturnValue(deleteResult);
                return deleteResult;
            }
        }

        #endregion

      

    }
}
