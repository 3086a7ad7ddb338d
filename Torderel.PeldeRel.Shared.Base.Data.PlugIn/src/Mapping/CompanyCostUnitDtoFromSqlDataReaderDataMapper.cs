/*
 * Fills an ICompanyCostUnit from a SqlDataReader with the inherited MapDtoInstance. Map checks the
 * arguments and opens a business-scope recorder scope. MapPhysicalData performs the copy, then
 * records and rethrows any exception, so failures still reach the caller.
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
    /// Provides S_CO_COSTUNIT to ICompanyCostUnit mapping.
    /// </summary>
   [DmsService(typeof(IDmsDataMapper), Argument = "ICompanyCostUnit_SqlDataReader")]
    public sealed class CompanyCostUnitDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICompanyCostUnit>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(ICompanyCostUnit companyCostUnit, SqlDataReader physicalData)
        {
            // A null target or reader throws ArgumentNullException before the scope is opened.
            if (companyCostUnit == null)
            {
                throw new ArgumentNullException("companyCostUnit", "CompanyCostUnit is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "CompanyCostUnit"))
            {
                MapPhysicalData(companyCostUnit, physicalData);
                // Logged only on success; an exception from MapPhysicalData leaves the block
                // before this line.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the companyCostUnit object.
        /// </summary>
        /// <param name="companyCostUnit">CompanyCostUnit object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(ICompanyCostUnit companyCostUnit, SqlDataReader physicalData)
        {
            // Repeats the null checks from Map, so this method's contract does not depend on its
            // caller.
            if (companyCostUnit == null)
            {
                throw new ArgumentNullException("companyCostUnit", "CompanyCostUnit is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // Copies only those columns whose names equal property names on the target.
                MapDtoInstance(companyCostUnit, physicalData);
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                // A bare throw rethrows the recorded exception with its original stack trace.
                throw;
            }
        }
    }
}
