/*
 * Manages outbound post types in N_PA_ART. Read, Insert, Update and Delete each pass fixed SQL
 * text, together with the object or the filters, to the base manager and time the call in a
 * DmsRecorder scope under an OutboundTypeDataModelManagerModule code. Rows are identified by
 * SYSROWID, which only Insert assigns. PA_ART_BEZ, PA_ART_AKTIV and PA_ART_GUID are written
 * exactly as the object holds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    /// <summary>
    /// Data manager of <see cref="IOutboundType"/> objects.
    /// </summary>
    [DmsService(typeof(IOutboundType),
        Argument = "IOutboundType_DataManager")]
    public sealed class OutboundTypeDataModelManager
        : BaseDataModelManager<IOutboundType>
    {
        /// <summary>
        /// Retrieves a collection of <see cref="IOutboundType"/>s objects.
        /// </summary>
        /// <param name="filterExpressions">
        /// An expression composition to filter the objects.
        /// </param>
        /// <returns>Requested objects.</returns>
        public override IEnumerable<IOutboundType> Read(
            params Expression<Func<IOutboundType, bool>>[] filterExpressions)
        {
            // The scope is kept in a variable so the row count can be attached to it before the
            // using block disposes it.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OutboundTypeDataModelManagerModule.Read))
            {
                // The filters go to the base Read along with this SELECT. An explicit null stays
                // null; any array is copied with ToArray.
                var ret = this.Read(@"
                    SELECT  [PA_ART_BEZ], [PA_ART_AKTIV], [PA_ART_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_PA_ART]", filterExpressions == null ? null : filterExpressions.ToArray());

                // The recorded result is the number of post types read, 0 when the filters match
                // none.
                scope.SetScopeReturnValue(ret.Count);

                return ret;
            }
        }

        /// <summary>
        /// Inserts a <see cref="IOutboundType"/> object.
        /// </summary>
        /// <param name="dto">
        /// Target <see cref="IOutboundType"/> object to be inserted.
        /// </param>
        public override void Insert(
            IOutboundType dto)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OutboundTypeDataModelManagerModule.Insert))
            {
                // Only Insert creates a SysRowId. PA_ART_GUID is taken from the object as it is
                // and is not generated here.
                dto.SysRowId = GetNewSysRowId();
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // No count is recorded for inserts, because this scope has no variable to attach
                // one to.
                this.Insert(@"
                    INSERT INTO [dbo].[N_PA_ART]
                            ([PA_ART_BEZ], [PA_ART_AKTIV], [PA_ART_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@PA_ART_BEZ, @PA_ART_AKTIV, @PA_ART_GUID,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);", dto);
            }
        }

        /// <summary>
        /// Updates the specified <see cref="IOutboundType"/> object.
        /// </summary>
        /// <param name="dto">Target <see cref="IOutboundType"/> object to be updated.</param>
        public override void Update(
            IOutboundType dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OutboundTypeDataModelManagerModule.Update))
            {
                // Refreshing the timestamp before the statement runs leaves the row's SYSTIMESTAMP
                // at the time of the update.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // All three data columns are overwritten from the object, so any field left unset
                // on it replaces the stored value. The row is matched by SYSROWID alone.
                var result = this.Update(@"
                    UPDATE [dbo].[N_PA_ART]
                    SET [PA_ART_BEZ] = @PA_ART_BEZ, [PA_ART_AKTIV] = @PA_ART_AKTIV, [PA_ART_GUID] = @PA_ART_GUID,
                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // The count reaches only the scope; callers receive nothing back.
                scope.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Deletes the targets <see cref="T:IOutboundType"/> objects with the specified filter expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Number of rows affected in the DB by this transaction</returns>
        public override int Delete(Expression<Func<IOutboundType, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OutboundTypeDataModelManagerModule.Delete))
            {
                // The base Delete combines this statement with the filter and returns the number
                // of rows removed, which is recorded and returned.
                var result = Delete(@"DELETE FROM [dbo].[N_PA_ART]", filterExpression);

                scope.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
