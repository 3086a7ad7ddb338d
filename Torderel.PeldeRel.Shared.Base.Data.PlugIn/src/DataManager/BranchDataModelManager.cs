/*
 * Maps branches to the N_KZL_NL table through the generic base manager. Read, Insert, Update and
 * Delete each run one SQL statement via the matching base helper inside a recorder scope, and
 * store the row count or affected count on that scope. Insert assigns a new row id and trims the
 * current time onto the DTO first. The SQL then picks or keeps a branch id and returns it, and
 * that id is written back into the DTO. Update relies on the DTO's existing SysRowId to find the
 * row.
 */
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    /// <summary>
    /// Implements the <see cref="IBranchDataModelManager"/>.
    /// </summary>
    /// <seealso cref="Torderel.PeldeRel.Shared.Base.Data.DataManager.BaseDataModelManager{Torderel.PeldeRel.Shared.Interfaces.DomainModel.IBranch}" />
    [DmsService(typeof(IBranch), Argument = "IBranch_DataManager")]
    public sealed class BranchDataModelManager : BaseDataModelManager<IBranch>
    {
        /// <summary>
        /// Reads data based on the specified filter expression (a <c>null</c> value makes this call equivalent to requesting all items).
        /// </summary>
        /// <param name="filterExpressions">The filter expressions (a <c>null</c> value makes this call equivalent to requesting all items).</param>
        /// <returns>
        /// All objects that match the filter expression.
        /// </returns>
        public override IEnumerable<IBranch> Read(params Expression<Func<IBranch, bool>>[] filterExpressions)
        {
            // Disposing the scope at the end of the block closes the recorded operation, whether
            // the read succeeds or throws.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, BranchDataModelManagerModule.Read))
            {
                // The column list is fixed here and the filter expressions go to the base Read
                // unchanged; the list it returns is counted directly, without enumerating again.
                IList<IBranch> returnValue = Read(
                    @"
                    SELECT [KZL_NL_BEZ], [KZL_NL_ID], [KZL_NL_NR], [KZL_UNT_LINK], [KZL_NL_GUID], [KZL_NL_ACL],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_KZL_NL]", filterExpressions);

                recorderScope.SetScopeReturnValue(returnValue.Count);

                return returnValue;
            }
        }

        /// <summary>
        /// Inserts the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Insert(IBranch dto)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, BranchDataModelManagerModule.Insert))
            {
                // Update the time stamp.
                dto.SysRowId = GetNewSysRowId();
                // The row id and timestamp must be on the DTO before the SQL call, because the
                // statement's @SYSROWID and @SYSTIMESTAMP parameters come from it.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // With a NULL KZL_NL_ID, the batch loops on fn_dms_GenerateId(newid()) until the
                // candidate is absent from N_KZL_NL; with any other value it inserts that id
                // directly. SELECT @NEW_ID hands back the id that was actually stored.
                object returnValue = Insert(@"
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

                    SELECT @NEW_ID;", dto);

                // The returned scalar, turned into a string, becomes the DTO's Identifier,
                // matching the branch row just created.
                dto.Identifier = returnValue.ToString();
            }
        }

        /// <summary>
        /// Updates the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Update(IBranch dto)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, BranchDataModelManagerModule.Update))
            {
                // Update the time stamp.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // Matching on SYSROWID lets KZL_NL_ID and every other column be overwritten; a DTO
                // whose SysRowId is in no row leaves the table untouched and the count is 0.
                int returnValue = Update(@"
                    UPDATE [dbo].[N_KZL_NL]
                       SET [KZL_NL_BEZ] = @KZL_NL_BEZ, [KZL_NL_ID] = @KZL_NL_ID, [KZL_NL_NR] = @KZL_NL_NR, [KZL_UNT_LINK] = @KZL_UNT_LINK, 
                          [KZL_NL_GUID] = @KZL_NL_GUID, [KZL_NL_ACL] = @KZL_NL_ACL,
	                      [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // This count reaches only the recorder scope, since Update returns void.
                recorderScope.SetScopeReturnValue(returnValue);
            }
        }

        /// <summary>
        /// Deletes all objects that match the specified expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>The number of deleted items.</returns>
        public override int Delete(Expression<Func<IBranch, bool>> filterExpression)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, BranchDataModelManagerModule.Delete))
            {
                // The statement is the plain DELETE with the filter expression passed next to it;
                // the method returns the number the base Delete reports.
                int returnValue = Delete(@"DELETE FROM [dbo].[N_KZL_NL]", filterExpression);

                recorderScope.SetScopeReturnValue(returnValue);

                return returnValue;
            }
        }
    }
}
