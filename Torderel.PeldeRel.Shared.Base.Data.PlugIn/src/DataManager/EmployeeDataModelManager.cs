/*
 * Persists IEmployee objects in N_PERSONAL. It pairs each operation with a recording scope, and
 * the base class runs the SQL. Column lists must stay identical across SELECT, INSERT and UPDATE:
 * a column added to one and not the others makes that value missing on read or silently left
 * unchanged on write. Insert assigns the SysRowId that Update later uses as its only row key, and
 * the timestamp is refreshed on the dto at every write.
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
    /// DataManager for data table 'N_PERSONAL'.
    /// </summary>
    [DmsService(typeof(IEmployee), Argument = "IEmployee_DataManager")]
    public sealed class EmployeeDataModelManager : BaseDataModelManager<IEmployee>
    {
        /// <summary>
        /// Select data from table 'N_PERSONAL'.
        /// </summary>
        /// <param name="filterExpressions">Filter expressions for selection.</param>
        /// <returns>List with data set.</returns>
        public override IEnumerable<IEmployee> Read(params Expression<Func<IEmployee, bool>>[] filterExpressions)
        {
            // The scope is tagged with the Employee Read opcode and is disposed on every exit
            // path, thrown exceptions included.
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.EmployeeDataModelManagerModule.Read))
            {
                // The statement names twelve columns and no WHERE clause; any narrowing comes from
                // the filters passed with it. The null test keeps an explicitly null params array
                // from reaching ToArray, which would throw.
                var result = Read(
                    @"
                    SELECT [MANDANT_ID], [MANDANT_NR], [PERSONAL_AUSTRITT], [PERSONAL_EINTRITT], 
                            [PERSONAL_GEBURT], [PERSONAL_NAME], [PERSONAL_NR], [PERSONAL_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_PERSONAL]", filterExpressions == null ? null : filterExpressions.ToArray());
                
                // The number of employees read, e.g. 0 when no filter matches, is traced as the
                // result.
                scope.SetScopeReturnValue(result.Count);

                return result;
            }
        }
        
        /// <summary>
        /// Create data in table 'N_PERSONAL'.
        /// </summary>
        /// <param name="dto">Object to insert.</param>
        public override void Insert(IEmployee dto)
        {
            using (DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.EmployeeDataModelManagerModule.Insert))
            {
                // The caller's dto is changed here: it leaves with the new id, which the INSERT
                // writes via @SYSROWID and which Update later needs.
                dto.SysRowId = GetNewSysRowId();
                // The timestamp is taken just before the INSERT and stored both in the row and on
                // the dto.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                Insert(
                    @"
                    INSERT INTO [dbo].[N_PERSONAL]
                            ([MANDANT_ID], [MANDANT_NR], [PERSONAL_AUSTRITT], [PERSONAL_EINTRITT], 
                            [PERSONAL_GEBURT], [PERSONAL_NAME], [PERSONAL_NR], [PERSONAL_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@MANDANT_ID, @MANDANT_NR, @PERSONAL_AUSTRITT, @PERSONAL_EINTRITT, 
                            @PERSONAL_GEBURT, @PERSONAL_NAME, @PERSONAL_NR, @PERSONAL_GUID,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);"
                    , dto);
            }
        }

        /// <summary>
        /// Update data in table 'N_PERSONAL'.
        /// </summary>
        /// <param name="dto">New object with values to apply.</param>
        public override void Update(IEmployee dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.EmployeeDataModelManagerModule.Update))
            {
                // Each update overwrites the dto's timestamp, so the stored value records the last
                // write, not the first.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // Every listed column is overwritten from the dto, so fields the caller left unset
                // are written as well. Rows are matched only on SYSROWID, which the SET keeps
                // unchanged.
                var rowsAffected = Update(
                    @"
                    UPDATE [dbo].[N_PERSONAL]
                       SET [MANDANT_ID] = @MANDANT_ID, [MANDANT_NR] = @MANDANT_NR, [PERSONAL_AUSTRITT] = @PERSONAL_AUSTRITT, [PERSONAL_EINTRITT] = @PERSONAL_EINTRITT, 
                            [PERSONAL_GEBURT] = @PERSONAL_GEBURT, [PERSONAL_NAME] = @PERSONAL_NAME, [PERSONAL_NR] = @PERSONAL_NR, [PERSONAL_GUID] = @PERSONAL_GUID,
	                      [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;"
                    , dto);

                // The count is only traced; a caller cannot tell from this method whether any row
                // matched.
                scope.SetScopeReturnValue(rowsAffected);
            }
        }
        
        /// <summary>
        /// Delete data in table 'N_PERSONAL'.
        /// </summary>
        /// <param name="filterExpression">Filter expressions for deletion.</param>
        /// <returns>The number of affected rows.</returns>
        public override int Delete(Expression<Func<IEmployee, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.EmployeeDataModelManagerModule.Delete))
            {
                // The filter expression decides which rows the bare DELETE removes; the resulting
                // count is traced and returned.
                var rowsAffected = Delete(
                    @"DELETE FROM [dbo].[N_PERSONAL]",
                    filterExpression);

                scope.SetScopeReturnValue(rowsAffected);

                return rowsAffected;
            }
        }
    }
}
