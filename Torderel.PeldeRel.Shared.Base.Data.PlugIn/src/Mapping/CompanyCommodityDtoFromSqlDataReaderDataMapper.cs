/*
 * Fills an ICompanyCommodity from a SqlDataReader with the inherited MapDtoInstance, logged inside
 * a business-scope recorder scope labelled "ICompanyCommodity". Map checks its arguments and opens
 * the scope. MapPhysicalData does the copy, then records and rethrows any failure, so errors reach
 * the caller unchanged and the scope still closes.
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
    /// Provides S_CO_COMMODITY to ICompanyCommodity mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "ICompanyCommodity_SqlDataReader")]
    public sealed class CompanyCommodityDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICompanyCommodity>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(ICompanyCommodity companyCommodity, SqlDataReader physicalData)
        {
            // Null arguments throw ArgumentNullException before anything is logged or mapped.
            if (companyCommodity == null)
            {
                throw new ArgumentNullException("companyCommodity", "CompanyCommodity is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // Disposal through using closes the scope on both success and failure.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "ICompanyCommodity"))
            {
                MapPhysicalData(companyCommodity, physicalData);

                // Logged only after a successful copy; an exception from MapPhysicalData skips it.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the companyCommodity object.
        /// </summary>
        /// <param name="companyCommodity">CompanyCommodity object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(ICompanyCommodity companyCommodity, SqlDataReader physicalData)
        {
            // Same guards as Map, so this helper rejects null input even without Map's checks.
            if (companyCommodity == null)
            {
                throw new ArgumentNullException("companyCommodity", "CompanyCommodity is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // A value reaches a property only when the reader's column name equals the
                // property name.
                MapDtoInstance(companyCommodity, physicalData);
            }
            catch (Exception exc)
            {
                // The failure is written to the recorder first, then rethrown with its original
                // stack trace.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                throw;
            }
        }
    }
}
