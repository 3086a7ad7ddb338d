/*
 * Fills an IUnit from the current SqlDataReader row. Map rejects null arguments, opens a recorder
 * scope with the interface name and calls MapPhysicalData. MapPhysicalData delegates to the
 * inherited MapDtoInstance. Any exception is recorded and rethrown, and only a mapping that
 * returns normally writes the success note.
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
    /// The Argument follows the pattern shared by all mappers here: the interface name, an
    /// underscore, then SqlDataReader.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IUnit_SqlDataReader")]
    public sealed class UnitDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IUnit>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IUnit unit, SqlDataReader physicalData)
        {
            if(null == unit)
            {
                throw new ArgumentNullException("unit", "unit is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IUnit).Name))
            {
                MapPhysicalData(unit, physicalData);
                // Written only when MapPhysicalData returns without throwing.
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IUnit unit, SqlDataReader physicalData)
        {
            if(null == unit)
            {
                throw new ArgumentNullException("unit", "unit is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(unit, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Recorded under the MapPhysicalData code, then rethrown as is so the caller keeps
                // the original exception and stack trace.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
