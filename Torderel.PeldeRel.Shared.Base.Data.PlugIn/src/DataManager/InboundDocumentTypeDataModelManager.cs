/*
 * Maps IInboundDocumentType objects to rows of N_PE_DOKUART. Each method opens a DmsRecorder scope
 * tagged with DataMaintenance and its own opcode, then hands SQL to the BaseDataModelManager
 * helpers. Read and Delete pass a table-wide statement plus LINQ filters. Insert and Update pass a
 * parameterised statement plus the dto. Insert writes a new SysRowId onto the caller's object, and
 * Update finds its row only by that id, so a record must come from Insert or Read before it can be
 * updated.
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
    /// DataManager for data table 'N_PE_DOKUART'.
    /// </summary>
    [DmsService(typeof(IInboundDocumentType), Argument = "IInboundDocumentType_DataManager")]
    public sealed class InboundDocumentTypeDataModelManager : BaseDataModelManager<IInboundDocumentType>
    {
        /// <summary>
        /// Select data from table 'N_PE_DOKUART'.
        /// </summary>
        /// <param name="filterExpressions">Filter expressions for selection.</param>
        /// <returns>List with data set.</returns>
        public override IEnumerable<IInboundDocumentType> Read(params Expression<Func<IInboundDocumentType, bool>>[] filterExpressions)
        {
            // The using block disposes the scope on every exit, including when the query throws,
            // so each read is closed in the trace.
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.InboundDocumentTypeDataModelManagerModule.Read))
            {
                // The statement has no WHERE clause; any narrowing comes from the filters passed
                // beside it. A caller may pass null as the params array itself, and the check
                // forwards null because ToArray would throw on a null source.
                var result = Read(
                    @"
                    SELECT  [PE_DOKUART_FRI_CHECK], [PE_DOKUART_NR], [PE_DOKUART_BEZ], [PE_DOKUART_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_PE_DOKUART]", filterExpressions == null ? null : filterExpressions.ToArray());
                
                // The row count becomes the traced result, e.g. 3 when three document types match.
                scope.SetScopeReturnValue(result.Count);

                return result;
            }
        }

        /// <summary>
        /// Create data in table 'N_PE_DOKUART'.
        /// </summary>
        /// <param name="dto">Object to insert.</param>
        public override void Insert(IInboundDocumentType dto)
        {
            using (DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.InboundDocumentTypeDataModelManagerModule.Insert))
            {
                // The id is set before the INSERT so @SYSROWID carries it and the caller's dto
                // keeps it for a later Update, which matches rows only on this value.
                dto.SysRowId = GetNewSysRowId();
                // Only the id and timestamp are filled in here; SYSMODIFYUSER and SYSINDEXSTATE go
                // to the table as the caller left them on the dto.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                Insert(
                    @"
                    INSERT INTO [dbo].[N_PE_DOKUART]
                            ([PE_DOKUART_FRI_CHECK], [PE_DOKUART_NR], [PE_DOKUART_BEZ], [PE_DOKUART_GUID],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@PE_DOKUART_FRI_CHECK, @PE_DOKUART_NR, @PE_DOKUART_BEZ, @PE_DOKUART_GUID,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);"
                    , dto);
            }
        }

        /// <summary>
        /// Update data in table 'N_PE_DOKUART'.
        /// </summary>
        /// <param name="dto">New object with values to apply.</param>
        public override void Update(IInboundDocumentType dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.InboundDocumentTypeDataModelManagerModule.Update))
            {
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // The SET assigns SYSROWID to its own value, so the id never changes. If no row
                // has the dto's id, the count is 0 and nothing here throws.
                var rowsAffected = Update(
                    @"
                    UPDATE [dbo].[N_PE_DOKUART]
                    SET [PE_DOKUART_FRI_CHECK] = @PE_DOKUART_FRI_CHECK, [PE_DOKUART_NR] = @PE_DOKUART_NR, [PE_DOKUART_BEZ] = @PE_DOKUART_BEZ, [PE_DOKUART_GUID] = @PE_DOKUART_GUID,
                        [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;"
                    , dto);

                scope.SetScopeReturnValue(rowsAffected);
            }
        }
        
        /// <summary>
        /// Delete data in table 'N_PE_DOKUART'.
        /// </summary>
        /// <param name="filterExpression">Filter expressions for deletion.</param>
        /// <returns>The number of affected rows.</returns>
        public override int Delete(Expression<Func<IInboundDocumentType, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataMaintenance, OpCodes.InboundDocumentTypeDataModelManagerModule.Delete))
            {
                // Only the table is named; which rows go is decided by the filter expression
                // handed to the base Delete.
                var rowsAffected = Delete(
                    @"DELETE FROM [dbo].[N_PE_DOKUART]",
                    filterExpression);

                scope.SetScopeReturnValue(rowsAffected);

                return rowsAffected;
            }
        }
    }
}
