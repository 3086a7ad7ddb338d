/*
 * Fills an ISysTorderel from a SqlDataReader. Map checks its arguments, opens a debug recorder
 * scope tagged "ISysTorderel" and hands the pair to MapPhysicalData. That method calls the
 * inherited MapDtoInstance and records any failure before rethrowing it. The attribute argument
 * "ISysTorderel_SqlDataReader" equals the key DmsDataMappingService builds for
 * MapToDto<ISysTorderel, SqlDataReader>.
 */
using System;
using System.Data.SqlClient;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    [DmsService(typeof(IDmsDataMapper), Argument="ISysTorderel_SqlDataReader")]
    public sealed class SysTorderelDtoFromSqlDataReaderDataMapper
        :   DmsDataMapperFromSqlDataReader<ISysTorderel>
    {
        #region IMPLEMENTATION of abstract parent 'DmsDataMapperFromSqlDataReader.Map'

        protected override void Map(ISysTorderel sysTorderel, SqlDataReader physicalData)
        {
            // A null argument throws ArgumentNullException naming the parameter, before any
            // recording starts.
            if (sysTorderel == null)
            {
                throw new ArgumentNullException("sysTorderel", "sysTorderel is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The scope is disposed on both success and failure; only a normal return writes
            // "physical data mapped".
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug,
                                                             DataModelMappingModule.Map, "ISysTorderel"))
            {
               MapPhysicalData(sysTorderel, physicalData);
               recorderScope.RecordInformation("physical data mapped");
            }
        }

        #endregion IMPLEMENTATION of abstract parent 'DmsDataMapperFromSqlDataReader.Map'

        #region Map and Mapping-Stubs from relational model 2 dto model

        private void MapPhysicalData(ISysTorderel sysTorderel, SqlDataReader physicalData)
        {
            // The same checks as in Map, so this method enforces its preconditions by itself.
            if (sysTorderel == null)
            {
                throw new ArgumentNullException("sysTorderel", "sysTorderel is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // Exceptions are not swallowed: after RecordError the bare throw; passes the same
            // exception, stack trace intact, up through Map to the caller.
            try
            {
                MapDtoInstance(sysTorderel, physicalData);
            }
            catch (Exception exception)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);
                throw;
            }
        }

        #endregion Map and Mapping-Stubs from relational model 2 dto model
    }
} // <--- End of NameSpace
