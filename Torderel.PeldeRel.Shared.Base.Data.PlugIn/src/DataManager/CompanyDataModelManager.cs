/*
 * Maps companies to the N_KZL_UNTERNEHMEN table through the generic base manager. Each public
 * method runs one SQL statement via the base helper of the same name inside a recorder scope and
 * records the result count. Unlike the other master-data tables, the company id is an integer.
 * Insert lets a server function supply the next free id when none is given, then writes the id
 * back into the DTO as an int. Insert sets the row id and time before the SQL, and Update finds
 * its row by SYSROWID.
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
    /// Implements the <see cref="ICompanyDataModelManager"/>.
    /// </summary>
    /// <seealso cref="Torderel.PeldeRel.Shared.Base.Data.DataManager.BaseDataModelManager{Torderel.PeldeRel.Shared.Interfaces.DomainModel.ICompany}" />
    [DmsService(typeof(ICompany), Argument = "ICompany_DataManager")]
    public sealed class CompanyDataModelManager : BaseDataModelManager<ICompany>
    {
        /// <summary>
        /// Reads data based on the specified filter expressions (a <c>null</c> value makes this call equivalent to requesting all items).
        /// </summary>
        /// <param name="filterExpressions">The filter expressions (a <c>null</c> value makes this call equivalent to requesting all items).</param>
        /// <returns>
        /// All objects that match the filter expression.
        /// </returns>
        public override IEnumerable<ICompany> Read(params Expression<Func<ICompany, bool>>[] filterExpressions)
        {
            // The scope is disposed on leaving the block; the row count is recorded only after the
            // read completes.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, CompanyDataModelManagerModule.Read))
            {
                // The fixed SELECT and the filter expressions are passed to the base Read; the
                // IList it returns provides the count directly.
                IList<ICompany> returnValue = Read(
                    @"
                    SELECT [KZL_UNT_ID], [KZL_UNT_BEZ], [KZL_UNT_HKZ], [KZL_UNT_NR], [KZL_UNT_GUID], [KZL_UNT_ACL],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_KZL_UNTERNEHMEN]", filterExpressions);

                recorderScope.SetScopeReturnValue(returnValue.Count);

                return returnValue;
            }
        }

        /// <summary>
        /// Inserts the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Insert(ICompany dto)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, CompanyDataModelManagerModule.Insert))
            {
                // Update the time stamp.
                dto.SysRowId = GetNewSysRowId();
                // The row id and time are placed on the DTO first so the @SYSROWID and
                // @SYSTIMESTAMP parameters see them; DateTime.Now is local time.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // Both NULL and 0 mean "assign an id": for example, KZL_UNT_ID = 0 calls
                // fn_dms_GetNextFree_KZL_UNT_ID(), while KZL_UNT_ID = 7 inserts 7 as given. There
                // is no existence loop here, unlike the string-id tables. The final SELECT returns
                // the id that was stored.
                object returnValue = Insert(@"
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

                    SELECT @NEW_ID;", dto);

                // Convert.ToInt32 turns the scalar into the integer identifier; in the example, 0
                // becomes the function's value and 7 stays 7.
                dto.Identifier = Convert.ToInt32(returnValue);
            }
        }

        /// <summary>
        /// Updates the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Update(ICompany dto)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, CompanyDataModelManagerModule.Update))
            {
                // Update the time stamp.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // The row is found by SYSROWID, so KZL_UNT_ID itself can be changed by this
                // update; an unknown SysRowId updates no row and gives 0.
                int returnValue = Update(@"
                    UPDATE [dbo].[N_KZL_UNTERNEHMEN]
                       SET [KZL_UNT_ID] = @KZL_UNT_ID, [KZL_UNT_BEZ] = @KZL_UNT_BEZ, [KZL_UNT_HKZ] = @KZL_UNT_HKZ, 
                            [KZL_UNT_NR] = @KZL_UNT_NR, [KZL_UNT_GUID] = @KZL_UNT_GUID, [KZL_UNT_ACL] = @KZL_UNT_ACL,
	                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // The affected count is recorded on the scope only; callers receive nothing back.
                recorderScope.SetScopeReturnValue(returnValue);
            }
        }

        /// <summary>
        /// Deletes all objects that match the specified expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>The number of deleted items.</returns>
        public override int Delete(Expression<Func<ICompany, bool>> filterExpression)
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, CompanyDataModelManagerModule.Delete))
            {
                // The DELETE text has no WHERE clause; the filter expression is handed to the base
                // Delete with it, and its count is recorded and returned.
                int returnValue = Delete(@"DELETE FROM [dbo].[N_KZL_UNTERNEHMEN]", filterExpression);

                recorderScope.SetScopeReturnValue(returnValue);

                return returnValue;
            }
        }
    }
}
