/*
 * Reads and maintains court file reference rows in N_RA_GER_AZ by passing fixed SQL, with the DTO
 * or the filter expressions, to the inherited Read, Insert, Update and Delete overloads. The same
 * fourteen columns appear in the select, insert and update statements: ten reference fields and
 * four system fields. Insert fills SysRowId and the timestamp on the DTO before writing. Update
 * refreshes only the timestamp and finds the row by SYSROWID. Each call runs in a recorder scope,
 * and read, update and delete store their count in it.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataManager {
    using System;
    using System.Diagnostics.CodeAnalysis;

    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    /// <summary>
    /// Provides DMS case file reference handling.
    /// </summary>
    [DmsService(typeof(ICaseFileReference), Argument = "ICaseFileReference_DataManager"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class CaseFileReferenceDataModelManager : BaseDataModelManager<ICaseFileReference> {
        /// <summary>
        /// Returns an enumeration of <see cref="ICaseFileReference"/>.
        /// </summary>
        /// <param name="filterExpressions"><see cref="IFilterExpressionable.FilterExpression"/> for selecting specific <see cref="ICaseFileReference"/>.</param>
        /// <returns>An enumeration of <see cref="ICaseFileReference"/>.</returns>
        public override System.Collections.Generic.IEnumerable<ICaseFileReference> Read(params System.Linq.Expressions.Expression<System.Func<ICaseFileReference, bool>>[] filterExpressions) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, CaseFileReferenceDataModelManagerModule.Read)) {
                // A null params array stays null; otherwise the filters are copied into an array
                // for the base Read, which returns the mapped rows as a list.
                System.Collections.Generic.IList<ICaseFileReference> result = this.Read(@"
                    SELECT [RA_AKTEN_NR], [RA_GER_AZ], [RA_GER_AZ_GUID], [RA_RUBRUM], [RA_REGISTER_NR],
                        [RA_AKTEN_LFD_NR],[RA_AKTEN_JAHR], [RA_AKTEN_STANDORT], [RA_AKTEN_U_STANDORT], [RA_AKTEN_NR_GER_AZ],
                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                    FROM [dbo].[N_RA_GER_AZ]", filterExpressions == null ? null : System.Linq.Enumerable.ToArray(filterExpressions));
                scope.SetScopeReturnValue(result.Count);
                return result;
            }
        }

        /// <summary>
        /// Inserts the <see cref="ICaseFileReference" /> as new dataset into the database.
        /// </summary>
        /// <param name="dto">The CaseFileReference.</param>
        public override void Insert(ICaseFileReference dto) {
            // Inserts record no count, so the scope is not kept in a variable.
            using (DmsRecorder.RecordScope(Reasons.DataModel, CaseFileReferenceDataModelManagerModule.Insert)) {
                // SysRowId is set before the statement runs, because @SYSROWID is bound from the
                // DTO and later updates locate the row by it.
                dto.SysRowId = GetNewSysRowId();
                // The current local time, passed through TrimMilliseconds, is bound as
                // @SYSTIMESTAMP.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // Unlike the area insert, no key is generated in SQL and nothing is read back.
                // RA_AKTEN_NR and every other reference value are written exactly as the DTO holds
                // them.
                this.Insert(@"
                    INSERT INTO [dbo].[N_RA_GER_AZ]
                            ([RA_AKTEN_NR], [RA_GER_AZ], [RA_GER_AZ_GUID], [RA_RUBRUM], [RA_REGISTER_NR],
                            [RA_AKTEN_LFD_NR], [RA_AKTEN_JAHR], [RA_AKTEN_STANDORT], [RA_AKTEN_U_STANDORT], [RA_AKTEN_NR_GER_AZ],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@RA_AKTEN_NR, @RA_GER_AZ, @RA_GER_AZ_GUID, @RA_RUBRUM, @RA_REGISTER_NR,
                            @RA_AKTEN_LFD_NR,@RA_AKTEN_JAHR, @RA_AKTEN_STANDORT, @RA_AKTEN_U_STANDORT, @RA_AKTEN_NR_GER_AZ,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);", dto);
            }
        }

        /// <summary>
        /// Updates an existing <see cref="ICaseFileReference" />. The corresponding row is identified by the primary key (first BK).
        /// </summary>
        /// <param name="dto">The CaseFileReference.</param>
        public override void Update(ICaseFileReference dto) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, CaseFileReferenceDataModelManagerModule.Update)) {
                // Only the timestamp is refreshed. SysRowId keeps the value it was read with,
                // because it is the match key.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // All fourteen columns are rewritten from the DTO, so the DTO must hold every
                // current value, not only the changed ones. SYSROWID is set to the value it is
                // matched on and so does not change.
                int result = this.Update(@"
                    UPDATE [dbo].[N_RA_GER_AZ]
                        SET [RA_AKTEN_NR] = @RA_AKTEN_NR, [RA_GER_AZ] = @RA_GER_AZ, [RA_GER_AZ_GUID] = @RA_GER_AZ_GUID, [RA_RUBRUM] = @RA_RUBRUM, 
                            [RA_REGISTER_NR] = @RA_REGISTER_NR, [RA_AKTEN_LFD_NR] = @RA_AKTEN_LFD_NR, [RA_AKTEN_JAHR] = @RA_AKTEN_JAHR, 
                            [RA_AKTEN_STANDORT] = @RA_AKTEN_STANDORT, [RA_AKTEN_U_STANDORT] = @RA_AKTEN_U_STANDORT, [RA_AKTEN_NR_GER_AZ] = @RA_AKTEN_NR_GER_AZ,
	                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);
                // A recorded 0 means no row had this SYSROWID; this method raises nothing in that
                // case.
                scope.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Deletes datasets from the database.
        /// </summary>
        /// <param name="filterExpression"><see cref="IFilterExpressionable.FilterExpression" /> for selecting specific <see cref="ICaseFileReference" /> instances to delete.</param>
        /// <returns>Number of the datasets deleted in the database.</returns>
        public override int Delete(System.Linq.Expressions.Expression<System.Func<ICaseFileReference, bool>> filterExpression) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, CaseFileReferenceDataModelManagerModule.Delete)) {
                // The statement has no WHERE clause of its own, so any limit to specific rows has
                // to come from filterExpression through the base Delete.
                int result = this.Delete(@"DELETE FROM [dbo].[N_RA_GER_AZ]", filterExpression);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
