/*
 * Reads and maintains work area rows in N_ARP_BEREICH by passing fixed SQL to the inherited Read,
 * Insert, Update and Delete overloads. Before a write, the manager fills system fields on the DTO:
 * insert assigns a new SysRowId and a timestamp, while update sets only a timestamp. Insert can
 * take an area id chosen by the caller or let a stored procedure pick the next free one, and it
 * copies the id actually used back into the DTO. Updates find the row by SYSROWID, so an area's id
 * can be changed by an update while its row id stays the key.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataManager {
    using System;
    using System.Diagnostics.CodeAnalysis;

    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    /// <summary>
    /// Provides DMS area handling.
    /// </summary>
    [DmsService(typeof(IArea), Argument = "IArea_DataManager"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class AreaDataModelManager : BaseDataModelManager<IArea> {
        /// <summary>
        /// Returns an enumeration of <see cref="IArea"/>.
        /// </summary>
        /// <param name="filterExpressions"><see cref="IFilterExpressionable.FilterExpression"/> for selecting specific <see cref="IArea"/>.</param>
        /// <returns>An enumeration of <see cref="IArea"/>.</returns>
        public override System.Collections.Generic.IEnumerable<IArea> Read(params System.Linq.Expressions.Expression<System.Func<IArea, bool>>[] filterExpressions) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, AreaDataModelManagerModule.Read)) {
                // A null params array stays null; otherwise the filters are copied into an array
                // for the base Read.
                System.Collections.Generic.IList<IArea> result = this.Read(@"
                    SELECT [ARP_BEREICH_ID], [ARP_BEREICH_ACL], [ARP_BEREICH_BEZ], [ARP_BEREICH_BEZ_DMS]
                           ,[SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                    FROM [dbo].[N_ARP_BEREICH]", filterExpressions == null ? null : System.Linq.Enumerable.ToArray(filterExpressions));
                // A null list is recorded as -1 and an empty one as 0.
                scope.SetScopeReturnValue(result != null ? result.Count : -1);
                return result;
            }
        }

        /// <summary>
        /// Inserts the <see cref="IArea" /> as new dataset into the database.
        /// </summary>
        /// <param name="dto">The Area.</param>
        public override void Insert(IArea dto) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, AreaDataModelManagerModule.Insert)) {
                // SysRowId comes from the base generator and is set before the SQL runs, because
                // the statement writes @SYSROWID and later updates locate the row by it.
                dto.SysRowId = GetNewSysRowId();
                // The current local time, passed through TrimMilliseconds, is bound as
                // @SYSTIMESTAMP.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // The batch uses @ARP_BEREICH_ID when it is non-null and non-zero. For null or 0,
                // it executes p_dms_GetNextFreeARP_BEREICH_ID and uses that procedure's return
                // value. Either way, the final SELECT returns the id actually inserted. Example: a
                // DTO with id 12 is inserted as 12, while a DTO with id 0 gets the id from the
                // procedure.
                var result = this.Insert(@"
                    DECLARE @NEW_ID INT;
                    SET @NEW_ID = @ARP_BEREICH_ID;

                    IF @NEW_ID IS NULL OR @NEW_ID = 0
                    BEGIN
                        EXEC @NEW_ID = [TORDEREL].p_dms_GetNextFreeARP_BEREICH_ID; 
                    END;
                    
                    INSERT INTO [dbo].[N_ARP_BEREICH]
                            ([ARP_BEREICH_ID], 
                            [ARP_BEREICH_ACL], [ARP_BEREICH_BEZ], [ARP_BEREICH_BEZ_DMS],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@NEW_ID, 
                            @ARP_BEREICH_ACL, @ARP_BEREICH_BEZ, @ARP_BEREICH_BEZ_DMS,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);

                    SELECT @NEW_ID;", dto);
                // The returned value is converted to int and stored as the DTO's Identifier, so
                // after Insert the DTO carries the id the batch used, even when the caller passed
                // 0.
                dto.Identifier = Convert.ToInt32(result);
            }
        }

        /// <summary>
        /// Updates an existing <see cref="IArea" />. The corresponding row is identified by the primary key (first BK).
        /// </summary>
        /// <param name="dto">The Area.</param>
        public override void Update(IArea dto) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, AreaDataModelManagerModule.Update)) {
                // Only the timestamp is refreshed. SysRowId is kept as it is, because it is the
                // key in the WHERE clause.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // Every column is rewritten from the DTO, so the DTO must carry all current
                // values, not only the changed ones. SYSROWID is set to the value it is matched on
                // and so stays the same, while ARP_BEREICH_ID may change.
                int result = this.Update(@"
                    UPDATE [dbo].[N_ARP_BEREICH]
                       SET [ARP_BEREICH_ID] = @ARP_BEREICH_ID, [ARP_BEREICH_ACL] = @ARP_BEREICH_ACL, [ARP_BEREICH_BEZ] = @ARP_BEREICH_BEZ, 
                            [ARP_BEREICH_BEZ_DMS] = @ARP_BEREICH_BEZ_DMS,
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
        /// <param name="filterExpression"><see cref="IFilterExpressionable.FilterExpression" /> for selecting specific <see cref="IArea" /> instances to delete.</param>
        /// <returns>Number of the datasets deleted in the database.</returns>
        public override int Delete(System.Linq.Expressions.Expression<System.Func<IArea, bool>> filterExpression) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, AreaDataModelManagerModule.Delete)) {
                // No WHERE clause is written here, so narrowing the delete to specific rows
                // depends on filterExpression in the base Delete.
                int result = this.Delete(@"DELETE FROM [dbo].[N_ARP_BEREICH]", filterExpression);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
