/*
 * Fills an IOutboundType from the current SqlDataReader row. Map validates both arguments, opens a
 * recorder scope named after the interface and calls MapPhysicalData. MapPhysicalData delegates to
 * the inherited MapDtoInstance, and an exception from it is recorded and then rethrown. The
 * "physical data mapped" note is written only on success.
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
    /// The Argument pairs the interface name with the reader type, in the same form used by every
    /// mapper in this folder.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IOutboundType_SqlDataReader")]
    public sealed class OutboundTypeDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IOutboundType>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IOutboundType outboundType, SqlDataReader physicalData)
        {
            // A null outbound type or reader throws here, so no recorder scope is opened for bad
            // input.
            if(null == outboundType)
            {
                throw new ArgumentNullException("outboundType", "outboundType is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IOutboundType).Name))
            {
                MapPhysicalData(outboundType, physicalData);
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IOutboundType outboundType, SqlDataReader physicalData)
        {
            if(null == outboundType)
            {
                throw new ArgumentNullException("outboundType", "outboundType is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(outboundType, physicalData);
            }
            catch(Exception l_Exc)
            {
                // The error is recorded under MapPhysicalData before the bare rethrow. The caller
                // receives the original exception with its stack trace.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
