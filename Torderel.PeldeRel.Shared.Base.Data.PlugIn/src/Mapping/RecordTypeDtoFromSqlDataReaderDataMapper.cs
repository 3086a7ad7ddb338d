/*
 * Fills an IRecordType from a SqlDataReader by way of the inherited MapDtoInstance. Map validates
 * the arguments and opens a business-scope recorder scope labelled "IRecordType". MapPhysicalData
 * copies the data, records any exception and rethrows it, so failures still reach the caller.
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
    /// Provides IRecordType mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IRecordType_SqlDataReader")]
    public sealed class RecordTypeDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IRecordType>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(IRecordType recordType, SqlDataReader physicalData)
        {
            // A null target or reader throws ArgumentNullException before any logging.
            if (recordType == null)
            {
                throw new ArgumentNullException("recordType", "recordType is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // Disposed through using, so the scope is closed on success and on failure.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "IRecordType"))
            {
                MapPhysicalData(recordType, physicalData);
                // Written only when the mapping finished normally.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the recordType object.
        /// </summary>
        /// <param name="recordType">recordType object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(IRecordType recordType, SqlDataReader physicalData)
        {
            // The same guards as in Map, kept so the helper enforces them itself.
            if (recordType == null)
            {
                throw new ArgumentNullException("recordType", "recordType is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // Only columns whose names equal property names are transferred.
                MapDtoInstance(recordType, physicalData);
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                // The exception is logged and then rethrown with its original stack trace.
                throw;
            }
        }
    }
}
