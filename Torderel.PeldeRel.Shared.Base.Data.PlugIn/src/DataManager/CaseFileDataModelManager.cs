/*
 * Reads and writes case-file rows of the N_AKTE table as ICaseFile records. Each method wraps one
 * fixed SQL statement in a recorder scope and hands it to the matching BaseDataModelManager helper
 * of the same name. Insert stamps a fresh SysRowId and a trimmed SysTimeStamp onto the passed
 * object before writing it, so the caller's object holds the stored values afterwards. Update
 * refreshes only the timestamp and finds its row through the SysRowId the object already carries,
 * so the object must come from an earlier Read or Insert. Read, Update and Delete record the
 * helper's result on their scope.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

#endregion

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    [DmsService(typeof(ICaseFile), Argument = "ICaseFile_DataManager")]
    public sealed class CaseFileDataModelManager : BaseDataModelManager<ICaseFile>
    {
        /// <summary>
        /// Returns what the base Read helper yields for the SELECT below and the given filters. A
        /// call with no filters passes an empty array on, while an explicit null is passed on as
        /// null.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Stored procedure mock")]
        public override IEnumerable<ICaseFile> Read(params Expression<Func<ICaseFile, bool>>[] filterExpressions)
        {
            // The using block disposes the scope even when the helper throws; in that case
            // SetScopeReturnValue is never reached and no count is recorded.
            using (var recorder = DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, CaseFileDataModelManagerModule.Read))
            {
                // The statement has no WHERE clause of its own; the filter expressions go to the
                // helper separately, next to this text.
                const string readDataCommand =
@"
                        SELECT [AUFTRAG_AJ_NR], [MANDANT_ID], [MANDANT_NR], 
	                        [RA_AKTEN_NR], [RA_AZ], [RA_REFERAT], [RA_ROLLE], [RA_RUBRUM], [RA_PROJEKT_NR], [RA_SB], [RA_SB_NR], 
	                        [RA_PARTNER], [RA_PARTNER_NR], [RA_AKTEN_LFD_NR], [RA_AKTEN_JAHR], [RA_AKTEN_STANDORT], [RA_AKTEN_U_STANDORT],
	                        [MANDANT_BEZ], [AUFTRAG_BEZ], [RA_REGISTER_NR], [AKTE_ACL], [RA_AKTE_ABGELEGT], [RA_AKTEN_GUID], [KZL_NL_BEZ], 
	                        [KZL_NL_ID], [KZL_NL_NR], [KZL_UNT_BEZ], [KZL_UNT_ID], [KZL_UNT_NR], [KZL_NL_GUID], [KZL_UNT_GUID],
	                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                          FROM [dbo].[N_AKTE]";

                // ToArray hands the helper a new array, so the helper never holds the caller's
                // params array itself.
                var dto = Read(readDataCommand, filterExpressions != null ? filterExpressions.ToArray() : null);
                // The count is taken from the result before it is returned, so three matching case
                // files log 3 on the scope.
                recorder.SetScopeReturnValue(dto.Count);
                return dto;
            }
        }

        /// <summary>
        /// Writes the passed case file as a new N_AKTE row and changes the object itself: after the
        /// call its SysRowId and SysTimeStamp hold the values that were written.
        /// </summary>
        public override void Insert(ICaseFile dto)
        {
            using (DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, CaseFileDataModelManagerModule.Insert))
            {
                const string insertCommand =
@"
                    INSERT INTO [dbo].[N_AKTE]
                            (
                            [AUFTRAG_AJ_NR], [AUFTRAG_BEZ], 
                            [MANDANT_ID], [MANDANT_NR], [MANDANT_BEZ], 
                            [RA_REFERAT], 
                            [RA_ROLLE], 
                            [RA_AZ], [RA_RUBRUM], [RA_REGISTER_NR], [RA_AKTEN_NR], 
                            [RA_AKTEN_LFD_NR], 
                            [RA_PROJEKT_NR], [RA_SB], [RA_SB_NR], 
                            [RA_PARTNER], [RA_PARTNER_NR], 
                            [RA_AKTEN_JAHR], [RA_AKTEN_STANDORT], [RA_AKTEN_U_STANDORT], 
                            [AKTE_ACL], 
                            [RA_AKTE_ABGELEGT], [RA_AKTEN_GUID], 
                            [KZL_NL_BEZ], [KZL_NL_ID], [KZL_NL_NR], [KZL_NL_GUID],
                            [KZL_UNT_BEZ], [KZL_UNT_ID], [KZL_UNT_NR], [KZL_UNT_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (
                            @AUFTRAG_AJ_NR, @AUFTRAG_BEZ, 
                            @MANDANT_ID, @MANDANT_NR, @MANDANT_BEZ, 
                            @RA_REFERAT, 
                            @RA_ROLLE, 
                            @RA_AZ, @RA_RUBRUM, @RA_REGISTER_NR, @RA_AKTEN_NR, 
                            @RA_AKTEN_LFD_NR, 
                            @RA_PROJEKT_NR, @RA_SB, @RA_SB_NR, 
                            @RA_PARTNER, @RA_PARTNER_NR, 
                            @RA_AKTEN_JAHR, @RA_AKTEN_STANDORT, @RA_AKTEN_U_STANDORT, 
                            @AKTE_ACL, 
                            @RA_AKTE_ABGELEGT, @RA_AKTEN_GUID, 
                            @KZL_NL_BEZ, @KZL_NL_ID, @KZL_NL_NR, @KZL_NL_GUID,
                            @KZL_UNT_BEZ, @KZL_UNT_ID, @KZL_UNT_NR, @KZL_UNT_GUID,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID
	                    );";

                // Both fields are set before the helper binds parameters from the object, so
                // @SYSROWID and @SYSTIMESTAMP carry the new values; any SysRowId the caller set is
                // overwritten.
                dto.SysRowId = GetNewSysRowId();
                // DateTime.Now is local time; a moment such as 10:15:42.718 is stored as 10:15:42.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);
                // Unlike the other methods, no return value is set on this scope.
                Insert(insertCommand, dto);
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose SYSROWID equals the object's SysRowId; SysRowId
        /// itself is not changed here, so the object must already carry the id of an existing row.
        /// </summary>
        public override void Update(ICaseFile dto)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, CaseFileDataModelManagerModule.Update))
            {
                // SYSROWID appears in both SET and WHERE with the same parameter, so the id is
                // rewritten with the value it already has and never changes.
                const string updateCommand =
@"
                    UPDATE [dbo].[N_AKTE]
                       SET [AUFTRAG_AJ_NR] = @AUFTRAG_AJ_NR, [AUFTRAG_BEZ] = @AUFTRAG_BEZ, 
                            [MANDANT_ID] = @MANDANT_ID, [MANDANT_NR] = @MANDANT_NR, [MANDANT_BEZ] = @MANDANT_BEZ, 
                            [RA_REFERAT] = @RA_REFERAT, 
                            [RA_ROLLE] = @RA_ROLLE, 
	                        [RA_AZ] = @RA_AZ, [RA_RUBRUM] = @RA_RUBRUM, [RA_REGISTER_NR] = @RA_REGISTER_NR, [RA_AKTEN_NR] = @RA_AKTEN_NR, 
                            [RA_AKTEN_LFD_NR] = @RA_AKTEN_LFD_NR, 
                            [RA_PROJEKT_NR] = @RA_PROJEKT_NR, [RA_SB] = @RA_SB, [RA_SB_NR] = @RA_SB_NR, 
                            [RA_PARTNER] = @RA_PARTNER, [RA_PARTNER_NR] = @RA_PARTNER_NR, 
	                        [RA_AKTEN_JAHR] = @RA_AKTEN_JAHR, [RA_AKTEN_STANDORT] = @RA_AKTEN_STANDORT, [RA_AKTEN_U_STANDORT] = @RA_AKTEN_U_STANDORT, 
                            [AKTE_ACL] = @AKTE_ACL, 
                            [RA_AKTE_ABGELEGT] = @RA_AKTE_ABGELEGT, [RA_AKTEN_GUID] = @RA_AKTEN_GUID, 
	                        [KZL_NL_BEZ] = @KZL_NL_BEZ, [KZL_NL_ID] = @KZL_NL_ID, [KZL_NL_NR] = @KZL_NL_NR, [KZL_NL_GUID] = @KZL_NL_GUID,
                            [KZL_UNT_BEZ] = @KZL_UNT_BEZ, [KZL_UNT_ID] = @KZL_UNT_ID, [KZL_UNT_NR] = @KZL_UNT_NR, [KZL_UNT_GUID] = @KZL_UNT_GUID,
	                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;";

                // Only the timestamp is refreshed; SysModifyUser and SysIndexState are written
                // exactly as the caller left them.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);
                var result = Update(updateCommand, dto);
                // The helper's result is only recorded on the scope; Update returns void, so
                // callers do not see how many rows matched.
                recorder.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Removes the N_AKTE rows chosen by the filter expression and returns the helper's result,
        /// which is also recorded on the scope.
        /// </summary>
        public override int Delete(Expression<Func<ICaseFile, bool>> filterExpression)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, CaseFileDataModelManagerModule.Delete))
            {
                // The statement names only the table; which rows go depends on the filter
                // expression passed with it to the helper.
                const string deleteCommand =
@"DELETE FROM [dbo].[N_AKTE]";

                var result = Delete(deleteCommand, filterExpression);
                recorder.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
