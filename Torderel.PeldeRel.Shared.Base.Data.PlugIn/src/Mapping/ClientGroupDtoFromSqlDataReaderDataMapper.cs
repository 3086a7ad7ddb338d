/*
 * Fills an IClientGroup from the current SqlDataReader row. Map checks both arguments, opens a
 * recorder scope named after the interface and calls MapPhysicalData. MapPhysicalData defers to
 * the inherited MapDtoInstance, and any exception is recorded and rethrown. The closing
 * information note therefore appears only when the row mapped without error.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "IClientGroup_SqlDataReader")]
    public sealed class ClientGroupDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IClientGroup>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IClientGroup clientGroup, SqlDataReader physicalData)
        {
            // A null argument throws here, before the scope opens, so it leaves no record.
            if(null == clientGroup)
            {
                throw new ArgumentNullException("clientGroup", "clientGroup is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IClientGroup).Name))
            {
                MapPhysicalData(clientGroup, physicalData);
                // Not reached if MapPhysicalData throws.
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IClientGroup clientGroup, SqlDataReader physicalData)
        {
            if(null == clientGroup)
            {
                throw new ArgumentNullException("clientGroup", "clientGroup is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // The inherited MapDtoInstance copies the row's data into the client group.
                MapDtoInstance(clientGroup, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Recorded under the MapPhysicalData code, then rethrown unchanged so the caller's
                // handling and stack trace are kept.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
