/*
 * Fills an IOrder from a SqlDataReader by passing both to the inherited MapDtoInstance, with a
 * debug recorder scope around the call and an error record if it fails. The attribute marks the
 * class as an IDmsDataMapper with the argument "IOrder_SqlDataReader". That is exactly the key
 * DmsDataMappingService composes from type names for MapToDto<IOrder, SqlDataReader>.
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
    [DmsService(typeof(IDmsDataMapper), Argument="IOrder_SqlDataReader")]
    public sealed class OrderDtoFromSqlDataReaderDataMapper
        :   DmsDataMapperFromSqlDataReader<IOrder>
    {
        #region IMPLEMENTATION of abstract parent 'DmsDataMapperFromSqlDataReader.Map'

        protected override void Map(IOrder order, SqlDataReader physicalData)
        {
            // Nulls are rejected before the scope opens, so a bad call leaves no scope record.
            if (order == null)
            {
                throw new ArgumentNullException("order", "order is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The scope is disposed even when mapping throws, and the success note is written only
            // after MapPhysicalData returns.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug,
                                                             DataModelMappingModule.Map, "IOrder"))
            {
               MapPhysicalData(order, physicalData);
               recorderScope.RecordInformation("physical data mapped");
            }
        }

        #endregion IMPLEMENTATION of abstract parent 'DmsDataMapperFromSqlDataReader.Map'

        #region Map and Mapping-Stubs from relational model 2 dto model

        private void MapPhysicalData(IOrder order, SqlDataReader physicalData)
        {
            // Checked again so this method holds its own preconditions; on the path from Map they
            // have already passed.
            if (order == null)
            {
                throw new ArgumentNullException("order", "order is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(order, physicalData);
            }
            catch (Exception exception)
            {
                // The failure is recorded under the MapPhysicalData code, then rethrown with
                // throw;, which keeps the original stack trace.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);
                throw;
            }
        }

        #endregion Map and Mapping-Stubs from relational model 2 dto model
    }
} // <--- End of NameSpace
