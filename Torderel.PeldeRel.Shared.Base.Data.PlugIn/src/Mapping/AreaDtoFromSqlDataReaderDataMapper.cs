/*
 * Fills an IArea from the current SqlDataReader row. Map checks both arguments, opens a recorder
 * scope with the interface name and calls MapPhysicalData, which hands off to the inherited
 * MapDtoInstance. An error is recorded and then rethrown, and the scope's information note is
 * written only on success.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "IArea_SqlDataReader")]
    public sealed class AreaDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IArea>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IArea area, SqlDataReader physicalData)
        {
            // A null area or reader throws ArgumentNullException here, before any scope is opened
            // or any error is recorded.
            if(null == area)
            {
                throw new ArgumentNullException("area", "area is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IArea).Name))
            {
                MapPhysicalData(area, physicalData);
                // Skipped if mapping throws; the using block still disposes the scope.
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IArea area, SqlDataReader physicalData)
        {
            if(null == area)
            {
                throw new ArgumentNullException("area", "area is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(area, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Recorded under the MapPhysicalData code, then rethrown unchanged, so the
                // caller's handling and the stack trace are kept.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
