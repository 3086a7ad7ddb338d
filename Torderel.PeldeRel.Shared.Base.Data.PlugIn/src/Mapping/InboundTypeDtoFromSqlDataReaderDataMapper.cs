/*
 * Fills an IInboundType from the current SqlDataReader row. Map guards its arguments, opens a
 * recorder scope named after the interface and calls MapPhysicalData. MapPhysicalData hands the
 * row to the inherited MapDtoInstance. A failure is recorded and rethrown, so the information note
 * in the scope marks only rows that mapped successfully.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "IInboundType_SqlDataReader")]
    public sealed class InboundTypeDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IInboundType>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IInboundType inboundType, SqlDataReader physicalData)
        {
            // Null arguments throw ArgumentNullException before any recording begins.
            if(null == inboundType)
            {
                throw new ArgumentNullException("inboundType", "inboundType is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IInboundType).Name))
            {
                MapPhysicalData(inboundType, physicalData);
                // Skipped when mapping throws; the scope is still disposed by the using block.
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IInboundType inboundType, SqlDataReader physicalData)
        {
            if(null == inboundType)
            {
                throw new ArgumentNullException("inboundType", "inboundType is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // The inherited MapDtoInstance does the actual field transfer into the target
                // object.
                MapDtoInstance(inboundType, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Recorded under the MapPhysicalData code, then rethrown with throw, so the
                // original stack trace is kept.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
