/*
 * Maps the current row of a SqlDataReader onto an IDataQualityInfo provided by the caller, with the
 * inherited MapDtoInstance doing the work inside a recorder scope.
 */
using System;
using System.Data.SqlClient;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    /// <summary>
    /// Registered as the IDmsDataMapper for the argument "IDataQualityInfo_SqlDataReader", so a
    /// mapper lookup by that argument returns this class.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IDataQualityInfo_SqlDataReader")]
    public sealed class DataQualityInfoDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IDataQualityInfo>
    {
        protected override void Map(IDataQualityInfo dataQualityInfo, SqlDataReader physicalData)
        {
            // Both null checks run before the recorder scope opens, so null input throws without
            // recording anything.
            if (dataQualityInfo == null)
                throw new ArgumentNullException(nameof(dataQualityInfo));
            if (physicalData == null)
                throw new ArgumentNullException(nameof(physicalData));

            // The scope is tagged with the DTO interface's name and is disposed when the using
            // block ends, even if mapping throws.
            using (var scope = DmsRecorder.RecordScope(Reasons.MethodInternals, DataModelMappingModule.Map, typeof(IDataQualityInfo).Name))
            {
                MapDtoInstance(dataQualityInfo, physicalData);
                // Recorded only when MapDtoInstance returns without throwing.
                scope.RecordInformation("physical data mapped");
            }
        }
    }
}
