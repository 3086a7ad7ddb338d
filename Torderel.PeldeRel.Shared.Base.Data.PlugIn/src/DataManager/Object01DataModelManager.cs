/*
 * Reads object rows of the N_OBJEKT_01 table into IObject01 records. Read wraps one fixed SELECT
 * in a recorder scope and hands it, with the filter expressions, to the BaseDataModelManager read
 * helper. It then records how many records came back on the scope. Insert, Update and Delete
 * always throw NotImplementedException, so callers can only read through this manager.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

#endregion

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    [DmsService(typeof(IObject01), Argument = "IObject01_DataManager")]
    public sealed class Object01DataModelManager : BaseDataModelManager<IObject01>
    {
        /// <summary>
        /// Returns what the base Read helper yields for the SELECT below and the given filters. An
        /// explicit null filter array is passed on as null, and a call without filters passes an
        /// empty array.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Stored procedure mock")]
        public override IEnumerable<IObject01> Read(params Expression<Func<IObject01, bool>>[] filterExpressions)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, Object01DataModelManagerModule.Read))
            {
                const string readDataCommand =
@"SELECT [MANDANT_ID], [MANDANT_NR], [OBJEKT_01_BEZ], [OBJEKT_01_ID],
                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                    FROM [dbo].[N_OBJEKT_01]";

                // ToArray gives the helper a new array; the result's Count is logged on the scope
                // before the records are returned.
                var dto = Read(readDataCommand, filterExpressions != null ? filterExpressions.ToArray() : null);
                recorder.SetScopeReturnValue(dto.Count);
                return dto;
            }
        }

        public override void Insert(IObject01 object01)
        {
            throw new NotImplementedException();
        }

        public override void Update(IObject01 object01)
        {
            throw new NotImplementedException();
        }

        public override int Delete(Expression<Func<IObject01, bool>> filterExpression)
        {
            throw new NotImplementedException();
        }
    }
}
