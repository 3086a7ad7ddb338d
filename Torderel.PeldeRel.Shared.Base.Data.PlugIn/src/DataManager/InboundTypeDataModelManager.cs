/*
 * Manages inbound post types in N_PE_ART, which has the same column layout as the outbound post
 * types: PE_ART_BEZ, PE_ART_AKTIV and PE_ART_GUID plus the SYS* columns. Each operation sends its
 * fixed SQL, with the object or the filters, to the base manager inside a DmsRecorder performance
 * scope. Insert assigns SysRowId and the timestamp, and Update relies on that SysRowId to find the
 * row.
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
    /// Data manager of <see cref="IInboundType"/> objects.
    /// </summary>
    [DmsService(typeof(IInboundType),
        Argument = "IInboundType_DataManager")]
    public sealed class InboundTypeDataModelManager
        : BaseDataModelManager<IInboundType>
    {
        /// <summary>
        /// Retrieves a collection of <see cref="IInboundType"/>s objects.
        /// </summary>
        /// <param name="filterExpressions">
        /// An expression composition to filter the objects.
        /// </param>
        /// <returns>Requested objects.</returns>
        public override IEnumerable<IInboundType> Read(
            params Expression<Func<IInboundType, bool>>[] filterExpressions)
        {
            // The scope variable is needed to attach the row count before the using block disposes
            // the scope and ends the timing.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                InboundTypeDataModelManagerModule.Read))
            {
                // The filters reach the base Read with this SELECT. A null array stays null; any
                // other array is copied by ToArray.
                var ret = this.Read(@"
                    SELECT  [PE_ART_BEZ], [PE_ART_AKTIV], [PE_ART_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_PE_ART]", filterExpressions == null ? null : filterExpressions.ToArray());

                // The recorded result is the number of inbound types read, 0 when the filters
                // match none.
                scope.SetScopeReturnValue(ret.Count);

                return ret;
            }
        }

        /// <summary>
        /// Inserts a <see cref="IInboundType"/> object.
        /// </summary>
        /// <param name="dto">
        /// Target <see cref="IInboundType"/> object to be inserted.
        /// </param>
        public override void Insert(
            IInboundType dto)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                InboundTypeDataModelManagerModule.Insert))
            {
                // The new SysRowId goes onto the object before the INSERT, because @SYSROWID is
                // read from it and later updates locate the row by it.
                dto.SysRowId = GetNewSysRowId();
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // PE_ART_GUID is stored as the object holds it. This scope has no variable, so no
                // count is recorded for inserts.
                this.Insert(@"
                    INSERT INTO [dbo].[N_PE_ART]
                            ([PE_ART_BEZ], [PE_ART_AKTIV], [PE_ART_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@PE_ART_BEZ, @PE_ART_AKTIV, @PE_ART_GUID,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);", dto);
            }
        }

        /// <summary>
        /// Updates the specified <see cref="IInboundType"/> object.
        /// </summary>
        /// <param name="dto">Target <see cref="IInboundType"/> object to be updated.</param>
        public override void Update(
            IInboundType dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                InboundTypeDataModelManagerModule.Update))
            {
                // The timestamp is replaced before the statement so the stored SYSTIMESTAMP
                // reflects this update.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // Every data column is overwritten from the object, and the row is matched only by
                // SYSROWID. An unknown SysRowId changes nothing and yields 0.
                var result = this.Update(@"
                    UPDATE [dbo].[N_PE_ART]
                    SET [PE_ART_BEZ] = @PE_ART_BEZ, [PE_ART_AKTIV] = @PE_ART_AKTIV, [PE_ART_GUID] = @PE_ART_GUID,
                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // The count goes only to the scope; the method itself returns nothing.
                scope.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Deletes the targets <see cref="T:IInboundType"/> objects with the specified filter expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Number of rows affected in the DB by this transaction</returns>
        public override int Delete(Expression<Func<IInboundType, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                InboundTypeDataModelManagerModule.Delete))
            {
                // The base Delete applies the filter to this statement and returns the number of
                // rows removed, which is recorded and passed back.
                var result = Delete(@"DELETE FROM [dbo].[N_PE_ART]", filterExpression);

                scope.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
