/*
 * Reads, inserts, updates and deletes N_MANDANT_GRUPPE rows as IClientGroup objects. Every call
 * runs inside a recording scope that carries the ClientGroup opcode for the operation. Insert
 * gives the dto its SysRowId and timestamp, Update targets the row holding that SysRowId, and Read
 * and Delete leave row selection to the LINQ filters passed to the base class.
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
    /// DataManager for data table 'N_MANDANT_GRUPPE'.
    /// </summary>
    [DmsService(typeof(IClientGroup), Argument = "IClientGroup_DataManager")]
    public sealed class ClientGroupDataModelManager : BaseDataModelManager<IClientGroup>
    {
        /// <summary>
        /// Select data from table 'N_MANDANT_GRUPPE'.
        /// </summary>
        /// <param name="filterExpressions">Filter expressions for selection.</param>
        /// <returns>List with data set.</returns>
        public override IEnumerable<IClientGroup> Read(params Expression<Func<IClientGroup, bool>>[] filterExpressions)
        {
            // Disposing the scope at the end of the using block closes the trace entry even if the
            // base Read throws.
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.ClientGroupDataModelManagerModule.Read))
            {
                // Only the two group columns and the four SYS columns are selected. A null params
                // array goes on as null instead of into ToArray, which would throw.
                var result = Read(
                    @"
                    SELECT  [MANDANT_GRUPPE_ACL], [MANDANT_GRUPPE],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_MANDANT_GRUPPE]", filterExpressions == null ? null : filterExpressions.ToArray());
                
                // For example, a filter matching two groups records 2 as the scope's return value.
                scope.SetScopeReturnValue(result.Count);

                return result;
            }
        }

        /// <summary>
        /// Create data in table 'N_MANDANT_GRUPPE'.
        /// </summary>
        /// <param name="dto">Object to insert.</param>
        public override void Insert(IClientGroup dto)
        {
            using (DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.ClientGroupDataModelManagerModule.Insert))
            {
                // A fresh id is drawn before the SQL runs because the INSERT reads it from
                // @SYSROWID; the dto keeps it, and Update depends on it.
                dto.SysRowId = GetNewSysRowId();
                // The same timestamp goes into the row and stays on the dto, so the caller sees
                // the stored value.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                Insert(
                    @"
                    INSERT INTO [dbo].[N_MANDANT_GRUPPE]
                            ([MANDANT_GRUPPE_ACL], [MANDANT_GRUPPE],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@MANDANT_GRUPPE_ACL, @MANDANT_GRUPPE,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);"
                    , dto);
            }
        }

        /// <summary>
        /// Update data in table 'N_MANDANT_GRUPPE'.
        /// </summary>
        /// <param name="dto">New object with values to apply.</param>
        public override void Update(IClientGroup dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.ClientGroupDataModelManagerModule.Update))
            {
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // The WHERE clause uses only SYSROWID, so an update touches at most the rows
                // carrying that id and cannot move a row to a new id.
                var rowsAffected = Update(
                    @"
                    UPDATE [dbo].[N_MANDANT_GRUPPE]
                    SET [MANDANT_GRUPPE_ACL] = @MANDANT_GRUPPE_ACL, [MANDANT_GRUPPE] = @MANDANT_GRUPPE,
                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;"
                    , dto);

                // The affected count is traced but not returned; a 0 here means no row had the
                // dto's id.
                scope.SetScopeReturnValue(rowsAffected);
            }
        }
        
        /// <summary>
        /// Delete data in table 'N_MANDANT_GRUPPE'.
        /// </summary>
        /// <param name="filterExpression">Filter expressions for deletion.</param>
        /// <returns>The number of affected rows.</returns>
        public override int Delete(Expression<Func<IClientGroup, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.ClientGroupDataModelManagerModule.Delete))
            {
                // The DELETE has no WHERE of its own; the filter expression passed with it selects
                // the rows, and the base call's count is traced and returned.
                var rowsAffected = Delete(
                    @"DELETE FROM [dbo].[N_MANDANT_GRUPPE]",
                    filterExpression);

                scope.SetScopeReturnValue(rowsAffected);

                return rowsAffected;
            }
        }
    }
}
