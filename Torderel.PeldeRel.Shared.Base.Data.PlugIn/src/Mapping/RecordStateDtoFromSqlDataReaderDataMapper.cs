/*
 * Fills an IRecordState from a SqlDataReader through the inherited MapDtoInstance. Map rejects
 * null arguments and wraps the copy in a business-scope recorder scope labelled "IRecordState".
 * MapPhysicalData records any mapping exception and rethrows it, so errors are both logged and
 * passed to the caller.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    using System;

    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using System.Data.SqlClient;

    /// <summary>
    /// Provides S_BESTST to IRecordState mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IRecordState_SqlDataReader")]
    public sealed class RecordStateDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IRecordState>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(IRecordState recordState, SqlDataReader physicalData)
        {
            // Null input throws ArgumentNullException naming recordState, before the scope is
            // opened.
            if (recordState == null)
            {
                throw new ArgumentNullException("recordState", "recordState is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The using block disposes the scope even if the mapping throws.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "IRecordState"))
            {
                MapPhysicalData(recordState, physicalData);
                // This success message is logged only when MapPhysicalData did not throw.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the recordState object.
        /// </summary>
        /// <param name="recordState">recordState object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(IRecordState recordState, SqlDataReader physicalData)
        {
            // Checks the arguments again, so the helper rejects null on its own.
            if (recordState == null)
            {
                throw new ArgumentNullException("recordState", "recordState is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // Values are copied only into properties whose names equal the reader's column
                // names.
                MapDtoInstance(recordState, physicalData);
            }
            catch (Exception exc)
            {
                // Logged under the MapPhysicalData opcode, then rethrown with a bare throw.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                throw;
            }
        }
    }
}
