/*
 * Maps subject areas to the N_KZL_SACHGEBIET table through the generic base manager. Every public
 * method wraps a single SQL statement in a recorder scope, hands it with the DTO or filter to the
 * base helper of the same name, and records the resulting count. Insert must stamp the DTO with a
 * fresh row id and time before its batch runs, because the batch reads those values as parameters.
 * Afterwards it copies the identifier the database used back into the DTO. Update stamps only the
 * time and locates the row by SYSROWID.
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
    /// Implements the <see cref="ISubjectGroupDataModelManager"/>.
    /// </summary>
    /// <seealso cref="Torderel.PeldeRel.Shared.Base.Data.DataManager.BaseDataModelManager{Torderel.PeldeRel.Shared.Interfaces.DomainModel.ISubjectGroup}" />
    [DmsService(typeof(ISubjectGroup), Argument = "ISubjectGroup_DataManager")]
    public sealed class SubjectGroupDataModelManager : BaseDataModelManager<ISubjectGroup>
    {
        /// <summary>
        /// Reads data based on the specified filter expression (a <c>null</c> value makes this call equivalent to requesting all items).
        /// </summary>
        /// <param name="filterExpressions">The filter expressions (a <c>null</c> value makes this call equivalent to requesting all items).</param>
        /// <returns>
        /// All objects that match the filter expression.
        /// </returns>
        public override IEnumerable<ISubjectGroup> Read(params Expression<Func<ISubjectGroup, bool>>[] filterExpressions)
        {
            // The recorder scope is closed on every exit from this block; only a successful read
            // reaches the call that records the row count.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, SubjectGroupDataModelManagerModule.Read))
            {
                // The bare SELECT and the filter expressions go to the base Read together; it
                // returns an IList, so the rows are already in memory when the count is taken.
                IList<ISubjectGroup> returnValue = Read(
                    @"
                    SELECT [KZL_SG_BEZ], [KZL_SG_ID], [KZL_SG_NR], 
                            [KZL_SG_ACL], [KZL_SG_GUID],
                            [KZL_UNT_LINK],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_KZL_SACHGEBIET]", filterExpressions);

                recorderScope.SetScopeReturnValue(returnValue.Count);

                return returnValue;
            }
        }

        /// <summary>
        /// Inserts the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Insert(ISubjectGroup dto)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, SubjectGroupDataModelManagerModule.Insert))
            {
                // Update the time stamp.
                dto.SysRowId = GetNewSysRowId();
                // These assignments come before the SQL call so that the @SYSROWID and
                // @SYSTIMESTAMP parameters pick them up; DateTime.Now gives local time.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // A NULL KZL_SG_ID makes the batch generate ids with fn_dms_GenerateId(newid()),
                // repeating while the candidate already exists in N_KZL_SACHGEBIET. Any other
                // value is inserted unchanged. The closing SELECT returns whichever id was used as
                // the scalar result, e.g. the generated one when the DTO came in with NULL.
                object returnValue = Insert(@"
                    DECLARE @NEW_ID varchar(10);
                    SET @NEW_ID = @KZL_SG_ID;
                    IF @NEW_ID is NULL
                    BEGIN
                        SET @NEW_ID = [TORDEREL].fn_dms_GenerateId(newid());
                        WHILE(EXISTS(SELECT 1 FROM [dbo].[N_KZL_SACHGEBIET] WHERE [KZL_SG_ID] = @NEW_ID))
                        BEGIN
                            SET @NEW_ID = [TORDEREL].fn_dms_GenerateId(newid());
                        END;
                    END;

                    INSERT INTO [dbo].[N_KZL_SACHGEBIET]
                            ([KZL_SG_ID], 
                            [KZL_SG_BEZ], [KZL_SG_NR], 
                            [KZL_SG_ACL], [KZL_SG_GUID],
                            [KZL_UNT_LINK],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@NEW_ID, 
                            @KZL_SG_BEZ, @KZL_SG_NR, 
                            @KZL_SG_ACL, @KZL_SG_GUID, 
                            @KZL_UNT_LINK, 
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);

                    SELECT @NEW_ID;", dto);

                // Copying the returned scalar into Identifier as a string lets the caller use the
                // DTO to refer to the new row.
                dto.Identifier = returnValue.ToString();
            }
        }

        /// <summary>
        /// Updates the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Update(ISubjectGroup dto)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, SubjectGroupDataModelManagerModule.Update))
            {
                // Update the time stamp.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // SYSROWID is both the WHERE key and a column set to its own value, so the
                // identifier and the other fields can be rewritten in place; if no row has the
                // DTO's SysRowId, the statement affects 0 rows.
                int returnValue = Update(@"
                    UPDATE [dbo].[N_KZL_SACHGEBIET]
                       SET [KZL_SG_BEZ] = @KZL_SG_BEZ, [KZL_SG_ID] = @KZL_SG_ID, [KZL_SG_NR] = @KZL_SG_NR, 
                            [KZL_SG_ACL] = @KZL_SG_ACL, [KZL_SG_GUID] = @KZL_SG_GUID,
                            [KZL_UNT_LINK] = @KZL_UNT_LINK, 
	                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // The number of updated rows is recorded only in the scope and is not passed back
                // to the caller.
                recorderScope.SetScopeReturnValue(returnValue);
            }
        }

        /// <summary>
        /// Deletes all objects that match the specified expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>The number of deleted items.</returns>
        public override int Delete(Expression<Func<ISubjectGroup, bool>> filterExpression)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, SubjectGroupDataModelManagerModule.Delete))
            {
                // No WHERE clause is written here; the filter expression travels with the DELETE
                // to the base Delete, and whatever count it returns is both recorded and returned.
                int returnValue = Delete(@"DELETE FROM [dbo].[N_KZL_SACHGEBIET]", filterExpression);

                recorderScope.SetScopeReturnValue(returnValue);

                return returnValue;
            }
        }
    }
}
