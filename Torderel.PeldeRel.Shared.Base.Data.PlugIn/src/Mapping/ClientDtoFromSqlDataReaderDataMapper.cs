/*
 * Fills an IClient from a SqlDataReader by delegating to the inherited MapDtoInstance, with
 * argument checks, a debug recorder scope tagged "IClient" and an error record on failure. Its
 * attribute argument "IClient_SqlDataReader" is the same string DmsDataMappingService composes
 * from typeof(IClient).Name and typeof(SqlDataReader).Name.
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
    [DmsService(typeof(IDmsDataMapper), Argument="IClient_SqlDataReader")]
    public sealed class ClientDtoFromSqlDataReaderDataMapper
        :   DmsDataMapperFromSqlDataReader<IClient>
    {
        #region IMPLEMENTATION of abstract parent 'DmsDataMapperFromSqlDataReader.Map'

        protected override void Map(IClient client, SqlDataReader physicalData)
        {
            // Both arguments are mandatory; checking them first keeps a null from reaching the
            // recorder scope or MapDtoInstance.
            if (client == null)
            {
                throw new ArgumentNullException("client", "client is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug,
                                                             DataModelMappingModule.Map, "IClient"))
            {
               // If MapPhysicalData throws, the using block still disposes the scope and the
               // information note is skipped.
               MapPhysicalData(client, physicalData);
               recorderScope.RecordInformation("physical data mapped");
            }
        }

        #endregion IMPLEMENTATION of abstract parent 'DmsDataMapperFromSqlDataReader.Map'

        #region Map and Mapping-Stubs from relational model 2 dto model

        private void MapPhysicalData(IClient client, SqlDataReader physicalData)
        {
            // Repeated checks make MapPhysicalData enforce the same preconditions as Map on its
            // own.
            if (client == null)
            {
                throw new ArgumentNullException("client", "client is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(client, physicalData);
            }
            catch (Exception exception)
            {
                // Records the exception, then rethrows it unchanged so the caller sees the
                // original failure.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);
                throw;
            }
        }

        #endregion Map and Mapping-Stubs from relational model 2 dto model
    }
} // <--- End of NameSpace
