/*
 * Fills an IObject03 from a SqlDataReader using the inherited MapDtoInstance. Map checks the
 * arguments and runs the copy inside a business-scope recorder scope labelled "IObject03".
 * MapPhysicalData records any failure and rethrows it, so the caller receives the original
 * exception.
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
    /// Provides S_OBJECT03 to IObject03 mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IObject03_SqlDataReader")]
    public sealed class Object03DtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IObject03>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(IObject03 object03, SqlDataReader physicalData)
        {
            // A null target or reader throws ArgumentNullException, and nothing is logged.
            if (object03 == null)
            {
                throw new ArgumentNullException("object03", "object03 is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The scope is closed by using on every path, including exceptions.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "IObject03"))
            {
                MapPhysicalData(object03, physicalData);

                // Reached only after a mapping that completed without throwing.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the object03 object.
        /// </summary>
        /// <param name="object03">IObject03 object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(IObject03 object03, SqlDataReader physicalData)
        {
            // Mirrors the null checks in Map, so the helper guards itself.
            if (object03 == null)
            {
                throw new ArgumentNullException("object03", "object03 is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // Columns fill only the properties whose names they match exactly.
                MapDtoInstance(object03, physicalData);
            }
            catch (Exception exc)
            {
                // Records the error first, then rethrows it with its stack trace intact.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                throw;
            }
        }
    }
}
