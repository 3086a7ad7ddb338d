/*
 * Reads and writes sender/recipient entries in the N_ABS_EMPF table through the base manager's
 * Read, Insert, Update and Delete overloads, and times each call in a DmsRecorder performance
 * scope. Insert assigns a new SysRowId and a timestamp before the INSERT runs. Update finds the
 * row by that SysRowId, so an object must come from Insert or Read before it can be updated.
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
    /// Data manager of <see cref="IAddressorRecipient"/> objects.
    /// </summary>
    [DmsService(typeof(IAddressorRecipient),
        Argument = "IAddressorRecipient_DataManager")]
    public sealed class AddressorRecipientDataModelManager
        : BaseDataModelManager<IAddressorRecipient>
    {
        /// <summary>
        /// Retrieves a collection of <see cref="IAddressorRecipient"/>s objects. 
        /// </summary>
        /// <param name="filterExpressions">An expression composition to filter the objects.</param>
        public override IEnumerable<IAddressorRecipient> Read(
            params Expression<Func<IAddressorRecipient, bool>>[] filterExpressions)
        {
            // Disposing the scope at the end of the using block closes the timing even when the
            // query throws, so the return value has to be set inside the block.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                AddressorRecipientDataModelManagerModule.Read))
            {
                // The filter expressions go to the base Read together with this SELECT text. A
                // null params array stays null; any other array is passed on as a fresh copy made
                // by ToArray.
                var ret = this.Read(@"
                    SELECT [ABS_EMPF_BEZ], [ABS_EMPF_NR],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                        FROM [dbo].[N_ABS_EMPF]", filterExpressions == null ? null : filterExpressions.ToArray());

                // The recorded result is the number of entries read, for example 0 when no row
                // passes the filters.
                scope.SetScopeReturnValue(ret.Count);

                return ret;
            }
        }

        /// <summary>
        /// Inserts a <see cref="IAddressorRecipient"/> object..
        /// </summary>
        /// <param name="dto">Target <see cref="IAddressorRecipient"/> object to be inserted.</param>
        public override void Insert(
            IAddressorRecipient dto)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                AddressorRecipientDataModelManagerModule.Insert))
            {
                // The new SysRowId is written onto the object before the statement runs, because
                // @SYSROWID is taken from it. The caller keeps this value, and a later Update
                // finds the row by it.
                dto.SysRowId = GetNewSysRowId();
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                this.Insert(@"
                    INSERT INTO [dbo].[N_ABS_EMPF]
                            ([ABS_EMPF_BEZ], [ABS_EMPF_NR],
                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@ABS_EMPF_BEZ, @ABS_EMPF_NR,
		                    @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);", dto);
            }
        }

        /// <summary>
        /// Updates the specified <see cref="IAddressorRecipient"/> object.
        /// </summary>
        /// <param name="dto">Target <see cref="IAddressorRecipient"/> object to be updated.</param>
        public override void Update(
            IAddressorRecipient dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                AddressorRecipientDataModelManagerModule.Update))
            {
                // Overwriting the timestamp first makes @SYSTIMESTAMP carry the update time
                // instead of the value loaded earlier.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // SYSROWID is both the match key and set to its own value, so it never changes. If
                // no row carries it, nothing is updated and the count is 0.
                var result = this.Update(@"
                    UPDATE [dbo].[N_ABS_EMPF]
                       SET [ABS_EMPF_BEZ] = @ABS_EMPF_BEZ, [ABS_EMPF_NR] = @ABS_EMPF_NR,
	                      [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // The affected-row count reaches only the scope. The method returns nothing, so
                // callers cannot tell from it whether a row matched.
                scope.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Deletes the targets <see cref="T:IAddressorRecipient"/> objects with the specified filter expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Number of rows affected in the DB by this transaction</returns>
        public override int Delete(Expression<Func<IAddressorRecipient, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                AddressorRecipientDataModelManagerModule.Delete))
            {
                // The base Delete gets the bare DELETE statement plus the filter expression and
                // returns the number of rows removed. That count is recorded and returned.
                var result = Delete(@"DELETE FROM [dbo].[N_ABS_EMPF]", filterExpression);

                scope.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
