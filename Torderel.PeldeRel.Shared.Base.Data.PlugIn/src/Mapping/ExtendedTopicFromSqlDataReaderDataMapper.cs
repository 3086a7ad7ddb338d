/*
 * Fills an IExtendedTopic from a SqlDataReader through the inherited MapDtoInstance. Map validates
 * both arguments and wraps the work in a business-scope recorder scope labelled "IExtendedTopic".
 * MapPhysicalData does the copy and records, then rethrows, any exception, so errors are both
 * logged and propagated to the caller.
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
    /// Provides IExtendedTopic mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IExtendedTopic_SqlDataReader")]
    public sealed class ExtendedTopicFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IExtendedTopic>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(IExtendedTopic extendedTopic, SqlDataReader physicalData)
        {
            // Null input throws ArgumentNullException at once, and no scope is opened.
            if (extendedTopic == null)
            {
                throw new ArgumentNullException("extendedTopic", "extended topic is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The scope is disposed by using even when MapPhysicalData throws.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "IExtendedTopic"))
            {
                MapPhysicalData(extendedTopic, physicalData);
                // This success message is skipped whenever the mapping fails.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the extended topic object.
        /// </summary>
        /// <param name="extendedTopic">IExtendedTopic object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(IExtendedTopic extendedTopic, SqlDataReader physicalData)
        {
            // Guards the private helper independently of the checks in Map.
            if (extendedTopic == null)
            {
                throw new ArgumentNullException("extendedTopic", "extended topic <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // The reader's column names must equal the topic's property names for their values
                // to be copied.
                MapDtoInstance(extendedTopic, physicalData);
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                // A bare throw passes the recorded exception on without resetting its stack trace.
                throw;
            }
        }
    }
}
