/*
 * Fills an IRegister from the current SqlDataReader row. Map guards both arguments, opens a
 * recorder scope named after the interface and calls MapPhysicalData. MapPhysicalData hands the
 * row to the inherited MapDtoInstance. An exception is recorded and rethrown, which skips the
 * success note while the using block still closes the scope.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "IRegister_SqlDataReader")]
    public sealed class RegisterDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IRegister>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IRegister register, SqlDataReader physicalData)
        {
            // Null input throws before the scope opens, so no scope or error is recorded for it.
            if(null == register)
            {
                throw new ArgumentNullException("register", "register is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IRegister).Name))
            {
                MapPhysicalData(register, physicalData);
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IRegister register, SqlDataReader physicalData)
        {
            // Duplicates Map's guards. Map is the only caller and has already checked both
            // arguments, so these always pass when reached from it.
            if(null == register)
            {
                throw new ArgumentNullException("register", "register is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(register, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Records the failure under the MapPhysicalData code. The throw that follows
                // rethrows the same exception, so callers see its original type and stack trace.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
