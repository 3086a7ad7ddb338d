/*
 * Maps cost centres to the N_KZL_KST table through the generic base manager. Each public method
 * opens a recorder scope, passes one SQL statement and its DTO or filter to the matching base
 * helper, and records how many rows came back or were touched. Insert and Update stamp the DTO
 * before any SQL runs. Insert also gives the DTO a new row id and writes the identifier the
 * database chose back into it. Update finds its row by SYSROWID, so the DTO must carry the row id
 * it was read or inserted with.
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
    /// Implements the <see cref="ICostCentreDataModelManager"/>.
    /// </summary>
    /// <seealso cref="Torderel.PeldeRel.Shared.Base.Data.DataManager.BaseDataModelManager{Torderel.PeldeRel.Shared.Interfaces.DomainModel.ICostCentre}" />
    [DmsService(typeof(ICostCentre), Argument = "ICostCentre_DataManager")]
    public sealed class CostCentreDataModelManager : BaseDataModelManager<ICostCentre>
    {
        /// <summary>
        /// Reads data based on the specified filter expression (a <c>null</c> value makes this call equivalent to requesting all items).
        /// </summary>
        /// <param name="filterExpressions">The filter expressions (a <c>null</c> value makes this call equivalent to requesting all items).</param>
        /// <returns>
        /// All objects that match the filter expression.
        /// </returns>
        public override IEnumerable<ICostCentre> Read(params Expression<Func<ICostCentre, bool>>[] filterExpressions)
        {
            // The scope is disposed when the block ends, even if an exception is thrown; the count
            // is set only on the success path, so a failing query leaves the scope without a
            // return value.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, CostCentreDataModelManagerModule.Read))
            {
                // The SELECT has no WHERE clause of its own and goes to the base Read together
                // with the filter expressions; the result is an IList, so the count below is read
                // from the list.
                IList<ICostCentre> returnValue = Read(
                    @"
                    SELECT [KZL_KST_BEZ], [KZL_KST_ID], [KZL_KST_NR], 
                            [KZL_KST_ACL], [KZL_KST_GUID],
                            [KZL_UNT_LINK],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_KZL_KST]", filterExpressions);

                recorderScope.SetScopeReturnValue(returnValue.Count);

                return returnValue;
            }
        }

        /// <summary>
        /// Inserts the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Insert(ICostCentre dto)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, CostCentreDataModelManagerModule.Insert))
            {
                // Update the time stamp.
                dto.SysRowId = GetNewSysRowId();
                // Both stamps are set on the DTO before the SQL runs, so the @SYSROWID and
                // @SYSTIMESTAMP parameters carry them; DateTime.Now is local time, not UTC.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // If the DTO's KZL_KST_ID is NULL, the batch keeps drawing ids from
                // fn_dms_GenerateId(newid()) until it finds one not yet in the table; a non-NULL
                // id is inserted as given. The final SELECT returns the id actually used: a NULL
                // id comes back as the generated value, and a supplied id comes back unchanged.
                object returnValue = Insert(@"
                    DECLARE @NEW_ID varchar(10);
                    SET @NEW_ID = @KZL_KST_ID;
                    IF @NEW_ID is NULL
                    BEGIN
                        SET @NEW_ID = [TORDEREL].fn_dms_GenerateId(newid());
                        WHILE(EXISTS(SELECT 1 FROM [dbo].[N_KZL_KST] WHERE [KZL_KST_ID] = @NEW_ID))
                        BEGIN
                            SET @NEW_ID = [TORDEREL].fn_dms_GenerateId(newid());
                        END;
                    END;

                    INSERT INTO [dbo].[N_KZL_KST]
                            ([KZL_KST_ID], 
                            [KZL_KST_BEZ], [KZL_KST_NR], 
                            [KZL_KST_ACL], [KZL_KST_GUID],
                            [KZL_UNT_LINK],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@NEW_ID, 
                            @KZL_KST_BEZ, @KZL_KST_NR, 
                            @KZL_KST_ACL, @KZL_KST_GUID,
                            @KZL_UNT_LINK, 
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);

                    SELECT @NEW_ID;", dto);

                // The scalar from the batch becomes the DTO's string identifier, so the DTO now
                // refers to the row just written.
                dto.Identifier = returnValue.ToString();
            }
        }

        /// <summary>
        /// Updates the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Update(ICostCentre dto)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, CostCentreDataModelManagerModule.Update))
            {
                // Update the time stamp.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // The row is matched by SYSROWID, which is also assigned to itself, so KZL_KST_ID
                // and the other columns can change while the row id stays the key; a SysRowId that
                // matches no row updates nothing and yields 0.
                int returnValue = Update(@"
                    UPDATE [dbo].[N_KZL_KST]
                       SET [KZL_KST_BEZ] = @KZL_KST_BEZ, [KZL_KST_ID] = @KZL_KST_ID, [KZL_KST_NR] = @KZL_KST_NR, 
                           [KZL_KST_ACL] = @KZL_KST_ACL, [KZL_KST_GUID] = @KZL_KST_GUID,
                           [KZL_UNT_LINK] = @KZL_UNT_LINK, 
	                       [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // The affected row count goes only to the recorder scope; the method itself
                // returns nothing.
                recorderScope.SetScopeReturnValue(returnValue);
            }
        }

        /// <summary>
        /// Deletes all objects that match the specified expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>The number of deleted items.</returns>
        public override int Delete(Expression<Func<ICostCentre, bool>> filterExpression)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, CostCentreDataModelManagerModule.Delete))
            {
                // The DELETE carries no WHERE clause of its own; the filter expression is passed
                // alongside it, and the result is the count the base Delete reports.
                int returnValue = Delete(@"DELETE FROM [dbo].[N_KZL_KST]", filterExpression);

                recorderScope.SetScopeReturnValue(returnValue);

                return returnValue;
            }
        }
    }
}
