/*
 * Reads user rows of the XSUSR_Schema table into IUserSchema records. Read wraps one fixed SELECT
 * in a recorder scope, passes it with the filter expressions to the BaseDataModelManager read
 * helper and records the number of records returned. Insert, Update and Delete always throw
 * NotImplementedException, so this manager only reads.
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
    [DmsService(typeof(IUserSchema), Argument = "IUserSchema_DataManager")]
    public sealed class UserSchemaDataModelManager : BaseDataModelManager<IUserSchema>
    {
        /// <summary>
        /// Returns what the base Read helper yields for the SELECT below and the given filters. An
        /// explicit null filter array is passed on as null, and no filters passes an empty array.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Stored procedure mock")]
        public override IEnumerable<IUserSchema> Read(params Expression<Func<IUserSchema, bool>>[] filterExpressions)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, UserSchemaDataModelManagerModule.Read))
            {
                // The SELECT has no WHERE clause; narrowing comes only from the filter expressions
                // given to the helper next to it.
                const string readDataCommand =
@"SELECT [ANMELDENAME], [EMAIL], [ID], [KURZNAME], [LANGNAME], [NUKO_KUERZEL], [NUKO_NACHNAME], 
                        [NUKO], [NUKO_VORNAME], [PNR], [SYSTIMESTAMP], [VOLLNAME], [VORNAME], [SYSMODIFYUSER], [SYSINDEXSTATE], [USER_STATUS], [SYSROWID]
                    FROM [dbo].[XSUSR_Schema]";

                // ToArray gives the helper a new array; the result's Count is recorded on the
                // scope before the records are returned.
                var dto = Read(readDataCommand, filterExpressions != null ? filterExpressions.ToArray() : null);
                recorder.SetScopeReturnValue(dto.Count);
                return dto;
            }
        }

        public override void Insert(IUserSchema userSchema)
        {
            throw new NotImplementedException();
        }

        public override void Update(IUserSchema userSchema)
        {
            throw new NotImplementedException();
        }

        public override int Delete(Expression<Func<IUserSchema, bool>> filterExpression)
        {
            throw new NotImplementedException();
        }
    }
}
