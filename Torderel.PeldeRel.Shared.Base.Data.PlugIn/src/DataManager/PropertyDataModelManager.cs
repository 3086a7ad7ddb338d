/*
 * Reads, inserts, updates and deletes name/value setting rows in u_dms_eigenschaften by passing
 * fixed SQL text, with the DTO or the filter expressions, to the inherited Read, Insert, Update
 * and Delete overloads. Every operation runs inside a recorder scope tagged with the data model
 * reason and an operation code. Read, update and delete also store their row count in that scope.
 * Rows are keyed by the eigenschaft column, and this table has no system columns, so no row id or
 * timestamp is set on the DTO before a write.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataManager {
    using System.Diagnostics.CodeAnalysis;

    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    /// <summary>
    /// Provides DMS properties handling.
    /// </summary>
    [DmsService(typeof(IProperty), Argument = "IProperty_DataManager"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class PropertyDataModelManager : BaseDataModelManager<IProperty> {
        /// <summary>
        /// Returns an enumeration of <see cref="IProperty"/>.
        /// </summary>
        /// <param name="filterExpressions"><see cref="IFilterExpressionable.FilterExpression"/> for selecting specific <see cref="IProperty"/>.</param>
        /// <returns>An enumeration of <see cref="IProperty"/>.</returns>
        public override System.Collections.Generic.IEnumerable<IProperty> Read(params System.Linq.Expressions.Expression<System.Func<IProperty, bool>>[] filterExpressions) {
            // The using block disposes the scope however it exits, so the scope also closes when
            // the base Read throws.
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, PropertyDataModelManagerModule.Read)) {
                // A null params array is passed on as null; otherwise the filters are copied into
                // a new array for the base overload, which returns the mapped rows as a list.
                System.Collections.Generic.IList<IProperty> result = this.Read(@"
                    SELECT [eigenschaft], [wert]
                        FROM [dbo].[u_dms_eigenschaften]", filterExpressions == null ? null : System.Linq.Enumerable.ToArray(filterExpressions));
                scope.SetScopeReturnValue(result.Count);
                return result;
            }
        }

        /// <summary>
        /// Inserts the <see cref="IProperty" /> as new dataset into the database.
        /// </summary>
        /// <param name="dto">The property.</param>
        public override void Insert(IProperty dto) {
            using (DmsRecorder.RecordScope(Reasons.DataModel, PropertyDataModelManagerModule.Insert)) {
                // The parameter names match the column names. Inserts record no count; the scope
                // only marks that the call happened.
                this.Insert(@"
                    INSERT INTO [dbo].[u_dms_eigenschaften]
                            ([eigenschaft], 
                            [wert])
                        VALUES
                            (
                            @eigenschaft, @wert);", dto);
            }
        }

        /// <summary>
        /// Updates an existing <see cref="IProperty" />. The corresponding row is identified by the property name.
        /// </summary>
        /// <param name="dto">The Property.</param>
        public override void Update(IProperty dto) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, PropertyDataModelManagerModule.Update)) {
                // Only wert changes, because eigenschaft is the lookup key in the WHERE clause. A
                // property cannot be renamed through this method: a changed name simply matches a
                // different row, or none.
                int result = this.Update(@"
                    UPDATE [dbo].[u_dms_eigenschaften]
                       SET [wert] = @wert
                    WHERE [eigenschaft] = @eigenschaft;", dto);
                // A recorded 0 means no row had the given name; this method raises nothing in that
                // case.
                scope.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Deletes datasets from the database.
        /// </summary>
        /// <param name="filterExpression"><see cref="IFilterExpressionable.FilterExpression" /> for selecting specific <see cref="IProperty" /> instances to delete.</param>
        /// <returns>Number of the datasets deleted in the database.</returns>
        public override int Delete(System.Linq.Expressions.Expression<System.Func<IProperty, bool>> filterExpression) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, PropertyDataModelManagerModule.Delete)) {
                // The statement has no WHERE clause of its own, so any narrowing to specific rows
                // must come from filterExpression through the base Delete.
                int result = this.Delete("DELETE FROM [dbo].[u_dms_eigenschaften]", filterExpression);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
