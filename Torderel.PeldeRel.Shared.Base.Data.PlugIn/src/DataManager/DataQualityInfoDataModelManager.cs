/*
 * Reads and inserts the audit records of changes to archive documents in dbo.DATAQUALITYINFO by
 * passing fixed SQL text, with the DTO or the filter expressions, to the inherited Read and Insert
 * overloads, each inside a recorder scope with its operation code. A record is written once and
 * never changed, so Update and Delete are not supported.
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
    [DmsService(typeof(IDataQualityInfo), Argument = "IDataQualityInfo_DataManager")]
    public sealed class DataQualityInfoDataModelManager : BaseDataModelManager<IDataQualityInfo>
    {
        public override IEnumerable<IDataQualityInfo> Read(params Expression<Func<IDataQualityInfo, bool>>[] filterExpressions)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, DataQualityInfoDataModelManagerModule.Read))
            {
                IList<IDataQualityInfo> result = this.Read(@"
                    SELECT [CHANGEKEY], [STATE], [MESSAGE], [MODIFYUSERID], [MODIFYDATE], [DDCNAME], [PLUGINID], [XXSYSID], [OLDVALUES], [NEWVALUES]
                        FROM [dbo].[DATAQUALITYINFO]", filterExpressions == null ? null : filterExpressions.ToArray());
                scope.SetScopeReturnValue(result.Count);
                return result;
            }
        }

        public override void Insert(IDataQualityInfo dto)
        {
            using (DmsRecorder.RecordScope(Reasons.DataModel, DataQualityInfoDataModelManagerModule.Insert))
            {
                this.Insert(@"
                    INSERT INTO [dbo].[DATAQUALITYINFO]
                            ([CHANGEKEY], [STATE], [MESSAGE], [MODIFYUSERID], [MODIFYDATE], [DDCNAME], [PLUGINID], [XXSYSID], [OLDVALUES], [NEWVALUES])
                        VALUES
                            (@CHANGEKEY, @STATE, @MESSAGE, @MODIFYUSERID, @MODIFYDATE, @DDCNAME, @PLUGINID, @XXSYSID, @OLDVALUES, @NEWVALUES);", dto);
            }
        }

        public override void Update(IDataQualityInfo dto)
        {
            throw new NotSupportedException();
        }

        public override int Delete(Expression<Func<IDataQualityInfo, bool>> filterExpression)
        {
            throw new NotSupportedException();
        }
    }
}
