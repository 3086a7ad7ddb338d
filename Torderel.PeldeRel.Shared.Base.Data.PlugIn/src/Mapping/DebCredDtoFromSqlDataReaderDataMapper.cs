/*
 * Fills an IDebCred from a SqlDataReader using the inherited MapDtoInstance. Map rejects null
 * arguments and runs the copy inside a business-scope recorder scope labelled "IDebCred".
 * MapPhysicalData records any failure and rethrows it, so the caller always sees the original
 * error.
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
    /// Provides S_DEBCRED to IDebCred mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IDebCred_SqlDataReader")]
    public sealed class DebCredDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IDebCred>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(IDebCred debCred, SqlDataReader physicalData)
        {
            // A null target throws ArgumentNullException before anything else happens.
            if (debCred == null)
            {
                throw new ArgumentNullException("debCred", "debCred is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The using block closes the scope on every exit path, including exceptions.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "IDebCred"))
            {
                MapPhysicalData(debCred, physicalData);
                // Reached only when the mapping completed without throwing.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the debCred object.
        /// </summary>
        /// <param name="debCred">DebCred object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(IDebCred debCred, SqlDataReader physicalData)
        {
            // Repeats Map's checks, so this helper enforces non-null input on its own.
            if (debCred == null)
            {
                throw new ArgumentNullException("debCred", "debCred is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // Properties are filled only from columns whose names match them exactly.
                MapDtoInstance(debCred, physicalData);
            }
            catch (Exception exc)
            {
                // Logged under the MapPhysicalData opcode, then rethrown with the original stack
                // trace.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                throw;
            }
        }
    }
}
