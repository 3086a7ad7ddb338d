/*
 * Handles IRegister rows in N_ARP_REGISTER. Unlike the other managers, its INSERT is a T-SQL batch
 * that can ask a stored procedure for the register id and returns the id it used. Every operation
 * runs inside a DmsRecorder scope with its opcode. Update keys on SYSROWID but rewrites
 * ARP_REGISTER_ID along with the other columns, so a changed Identifier on the dto reaches the
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    /// <summary>
    /// DataManager for data table 'N_ARP_REGISTER'.
    /// </summary>
    [DmsService(typeof(IRegister), Argument = "IRegister_DataManager")]
    public sealed class RegisterDataModelManager : BaseDataModelManager<IRegister>
    {
        /// <summary>
        /// Select data from table 'N_ARP_REGISTER'.
        /// </summary>
        /// <param name="filterExpressions">Filter expressions for selection.</param>
        /// <returns>List with data set.</returns>
        public override IEnumerable<IRegister> Read(params Expression<Func<IRegister, bool>>[] filterExpressions)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.RegisterDataModelManagerModule.Read))
            {
                // The query has no WHERE clause; rows are narrowed only by the filters passed with
                // it. A null params array is forwarded as null because ToArray would throw.
                var result = Read(
                    @"SELECT [ARP_REGISTER_ID]
                            ,[ARP_REGISTER_ACL]
                            ,[ARP_REGISTER_BEZ]
                            ,[ARP_ORDNER_LINK]
                            ,[SYSTIMESTAMP]
                            ,[SYSMODIFYUSER]
                            ,[SYSINDEXSTATE]
                            ,[SYSROWID]
                      FROM [dbo].[N_ARP_REGISTER]",
                    filterExpressions == null ? null : filterExpressions.ToArray());

                // A null result is traced as -1 instead of a count, so the trace tells "no list"
                // apart from an empty list, which gives 0.
                scope.SetScopeReturnValue(result != null ? result.Count : -1);

                return result;
            }
        }

        /// <summary>
        /// Update data in table 'N_ARP_REGISTER'.
        /// </summary>
        /// <param name="dto">New object with values to apply.</param>
        public override void Update(IRegister dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.RegisterDataModelManagerModule.Update))
            {
                // The fresh timestamp is written into the row and also stays on the dto.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // SYSROWID selects the row; ARP_REGISTER_ID is an ordinary SET column here, so it
                // can change on update.
                var rowsAffected = Update(
                    @"
                    UPDATE [dbo].[N_ARP_REGISTER]
                       SET [ARP_REGISTER_ID] = @ARP_REGISTER_ID, [ARP_REGISTER_ACL] = @ARP_REGISTER_ACL, 
                           [ARP_REGISTER_BEZ] = @ARP_REGISTER_BEZ, [ARP_ORDNER_LINK] = @ARP_ORDNER_LINK, 
	                       [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, 
                           [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                scope.SetScopeReturnValue(rowsAffected);
            }
        }

        /// <summary>
        /// Assigns SysRowId and timestamp, then runs a batch that inserts the register and returns
        /// its id. If the dto's ARP_REGISTER_ID parameter is NULL or 0, the batch takes the return
        /// value of p_dms_GetNextFreeARP_REGISTER_ID; otherwise it keeps the given id. For example,
        /// 0 yields whatever the procedure returns, while 17 inserts 17. The closing SELECT returns
        /// the id used, and Convert.ToInt32 writes it into dto.Identifier, so the caller's object
        /// holds the stored id either way.
        /// </summary>
        public override void Insert(IRegister dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.RegisterDataModelManagerModule.Insert))
            {
                dto.SysRowId = GetNewSysRowId();
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                var id = Insert(
                    @"
                    DECLARE @NEW_ID INT;
                    SET @NEW_ID = @ARP_REGISTER_ID;

                    IF @NEW_ID IS NULL OR @NEW_ID = 0
                    BEGIN
                        EXEC @NEW_ID = [TORDEREL].p_dms_GetNextFreeARP_REGISTER_ID; 
                    END;
                    
                    INSERT INTO [dbo].[N_ARP_REGISTER]
                            ([ARP_REGISTER_ID], 
                             [ARP_REGISTER_ACL], [ARP_REGISTER_BEZ], [ARP_ORDNER_LINK],
                             [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@NEW_ID, 
                             @ARP_REGISTER_ACL, @ARP_REGISTER_BEZ, @ARP_ORDNER_LINK,
		                     @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);

                    SELECT @NEW_ID;", dto);

                dto.Identifier = Convert.ToInt32(id);
            }
        }

        /// <summary>
        /// Delete data in table 'N_ARP_REGISTER'.
        /// </summary>
        /// <param name="filterExpression">Filter expressions for deletion.</param>
        /// <returns>The number of affected rows.</returns>
        public override int Delete(Expression<Func<IRegister, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.RegisterDataModelManagerModule.Delete))
            {
                // The table-wide DELETE removes whatever the filter expression selects; the count
                // is traced and returned.
                var rowsAffected = Delete(@"DELETE FROM [dbo].[N_ARP_REGISTER]", filterExpression);

                scope.SetScopeReturnValue(rowsAffected);

                return rowsAffected;
            }
        }
    }
}
