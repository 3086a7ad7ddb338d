/*
 * Stores and loads IUnit objects in N_RA_REFERAT. Each of its four methods opens a recording scope
 * for its opcode and hands SQL to a BaseDataModelManager helper. Insert fills in SysRowId and the
 * timestamp on the caller's dto before writing, and Update finds its row only by that SysRowId.
 * Read and Delete name only the table and leave row choice to the LINQ filters.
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
    /// DataManager for data table 'N_RA_REFERAT'.
    /// </summary>
    [DmsService(typeof(IUnit), Argument = "IUnit_DataManager")]
    public sealed class UnitDataModelManager : BaseDataModelManager<IUnit>
    {
        /// <summary>
        /// Select data from table 'N_RA_REFERAT'.
        /// </summary>
        /// <param name="filterExpressions">Filter expressions for selection.</param>
        /// <returns>List with data set.</returns>
        public override IEnumerable<IUnit> Read(params Expression<Func<IUnit, bool>>[] filterExpressions)
        {
            // The using block ensures the Unit Read scope is disposed even if the query fails.
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.UnitDataModelManagerModule.Read))
            {
                // Three unit columns plus the four SYS columns are selected with no WHERE. An
                // explicitly null params array is passed on as null, avoiding the throw ToArray
                // raises on a null source.
                var result = Read(
                    @"
                    SELECT [RA_REFERAT], [RA_REFERAT_NR], [RA_REFERAT_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_RA_REFERAT]", filterExpressions == null ? null : filterExpressions.ToArray());
                
                // The traced result is the number of units returned, e.g. 5 for five matching
                // rows.
                scope.SetScopeReturnValue(result.Count);

                return result;
            }
        }
        
        /// <summary>
        /// Create data in table 'N_RA_REFERAT'.
        /// </summary>
        /// <param name="dto">Object to insert.</param>
        public override void Insert(IUnit dto)
        {
            using (DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.UnitDataModelManagerModule.Insert))
            {
                // The new id must be on the dto before the INSERT because the statement takes it
                // from @SYSROWID, and later updates locate the row by it.
                dto.SysRowId = GetNewSysRowId();
                // SYSMODIFYUSER and SYSINDEXSTATE are not filled in here; their dto values go in
                // as they are.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                Insert(
                    @"
                    INSERT INTO [dbo].[N_RA_REFERAT]
                            ([RA_REFERAT], [RA_REFERAT_NR], [RA_REFERAT_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@RA_REFERAT, @RA_REFERAT_NR, @RA_REFERAT_GUID,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);"
                    , dto);
            }
        }

        /// <summary>
        /// Update data in table 'N_RA_REFERAT'.
        /// </summary>
        /// <param name="dto">New object with values to apply.</param>
        public override void Update(IUnit dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.UnitDataModelManagerModule.Update))
            {
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // The match is on SYSROWID only, and the SET writes the same id back, so a unit
                // keeps its row id across updates.
                var rowsAffected = Update(
                    @"
                    UPDATE [dbo].[N_RA_REFERAT]
                       SET [RA_REFERAT] = @RA_REFERAT, [RA_REFERAT_NR] = @RA_REFERAT_NR, [RA_REFERAT_GUID] = @RA_REFERAT_GUID,
	                      [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;"
                    , dto);

                // The number of matched rows is traced, not returned; 0 means the dto's id was not
                // found.
                scope.SetScopeReturnValue(rowsAffected);
            }
        }
        
        /// <summary>
        /// Delete data in table 'N_RA_REFERAT'.
        /// </summary>
        /// <param name="filterExpression">Filter expressions for deletion.</param>
        /// <returns>The number of affected rows.</returns>
        public override int Delete(Expression<Func<IUnit, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.UnitDataModelManagerModule.Delete))
            {
                // Without a WHERE of its own, the DELETE relies on the filter expression to choose
                // rows; the count is traced and returned.
                var rowsAffected = Delete(
                    @"DELETE FROM [dbo].[N_RA_REFERAT]",
                    filterExpression);

                scope.SetScopeReturnValue(rowsAffected);

                return rowsAffected;
            }
        }
    }
}
