/*
 * Handles outbound document types in N_PA_DOKUART. Fixed SELECT, INSERT, UPDATE and DELETE text
 * goes to the base manager with the object or the filters, and each call is timed in a DmsRecorder
 * performance scope. Unlike folders, PA_DOKUART_NR is never generated: Insert writes whatever
 * number the object holds, and only SysRowId and the timestamp are filled in here. Update picks
 * its row by SysRowId, and Delete picks rows by its filter.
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
    /// Data manager of <see cref="IOutboundDocumentType"/> objects.
    /// </summary>
    [DmsService(typeof(IOutboundDocumentType),
        Argument = "IOutboundDocumentType_DataManager")]
    public sealed class OutboundDocumentTypeDataModelManager
        : BaseDataModelManager<IOutboundDocumentType>
    {
        /// <summary>
        /// Retrieves a collection of <see cref="IOutboundDocumentType"/>s objects.
        /// </summary>
        /// <param name="filterExpressions">
        /// An expression composition to filter the objects.
        /// </param>
        /// <returns>Requested objects.</returns>
        public override IEnumerable<IOutboundDocumentType> Read(
            params Expression<Func<IOutboundDocumentType, bool>>[] filterExpressions)
        {
            // Disposing the scope ends the measurement, so the count has to be set before the
            // block closes.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OutboundDocumentTypeDataModelManagerModule.Read))
            {
                // The filters are handed to the base Read with this column list. A null array
                // stays null; otherwise ToArray passes a copy.
                var ret = this.Read(@"
                    SELECT  [PA_DOKUART_NR], [PA_DOKUART_BEZ], [PA_DOKUART_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_PA_DOKUART]", filterExpressions == null ? null : filterExpressions.ToArray());

                // The recorded result is the number of document types read, 0 when none match.
                scope.SetScopeReturnValue(ret.Count);

                return ret;
            }
        }

        /// <summary>
        /// Inserts a <see cref="IOutboundDocumentType"/> object.
        /// </summary>
        /// <param name="dto">
        /// Target <see cref="IOutboundDocumentType"/> object to be inserted.
        /// </param>
        public override void Insert(
            IOutboundDocumentType dto)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OutboundDocumentTypeDataModelManagerModule.Insert))
            {
                // SysRowId is assigned before the INSERT because the statement's @SYSROWID
                // parameter comes from the object, and the caller needs this value for later
                // updates.
                dto.SysRowId = GetNewSysRowId();
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // PA_DOKUART_NR goes in exactly as the caller set it; nothing in this statement
                // picks a free number.
                this.Insert(@"
                    INSERT INTO [dbo].[N_PA_DOKUART]
                            ([PA_DOKUART_NR], [PA_DOKUART_BEZ], [PA_DOKUART_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@PA_DOKUART_NR, @PA_DOKUART_BEZ, @PA_DOKUART_GUID,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);", dto);
            }
        }

        /// <summary>
        /// Updates the specified <see cref="IOutboundDocumentType"/> object.
        /// </summary>
        /// <param name="dto">
        /// Target <see cref="IOutboundDocumentType"/> object to be updated.
        /// </param>
        public override void Update(
            IOutboundDocumentType dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OutboundDocumentTypeDataModelManagerModule.Update))
            {
                // Setting the timestamp first means @SYSTIMESTAMP holds the moment of this update.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // PA_DOKUART_NR is in the SET list, so an update can change a document type's
                // number. The row is found by SYSROWID alone, and when nothing matches the count
                // is 0.
                var result = this.Update(@"
                    UPDATE [dbo].[N_PA_DOKUART]
                    SET [PA_DOKUART_NR] = @PA_DOKUART_NR, [PA_DOKUART_BEZ] = @PA_DOKUART_BEZ, [PA_DOKUART_GUID] = @PA_DOKUART_GUID,
                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // The affected-row count is only recorded; the method returns nothing to the
                // caller.
                scope.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Deletes the targets <see cref="T:IOutboundDocumentType"/> objects with the specified filter expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Number of rows affected in the DB by this transaction</returns>
        public override int Delete(Expression<Func<IOutboundDocumentType, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OutboundDocumentTypeDataModelManagerModule.Delete))
            {
                // The bare DELETE text and the filter go to the base Delete. The number of rows
                // removed is recorded and returned.
                var result = Delete(@"DELETE FROM [dbo].[N_PA_DOKUART]", filterExpression);

                scope.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
