/*
 * Fills an ICompanyCostCentre from a SqlDataReader by delegating to the inherited MapDtoInstance.
 * Map rejects null arguments and wraps the work in a business-scope recorder scope labelled
 * "ICompanyCostCentre". MapPhysicalData performs the copy and records any exception before
 * rethrowing it, so a failed mapping is both logged and propagated to the caller.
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
    /// Provides S_CO_COSTCENTRE to ICompanyCostCentre mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "ICompanyCostCentre_SqlDataReader")]
    public sealed class CompanyCostCentreDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICompanyCostCentre>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(ICompanyCostCentre companyCostCentre, SqlDataReader physicalData)
        {
            // Either argument being null throws ArgumentNullException, and no scope is opened.
            if (companyCostCentre == null)
            {
                throw new ArgumentNullException("companyCostCentre", "CompanyCostCentre is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The scope lives for the whole mapping and is disposed even if MapPhysicalData
            // throws.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "ICompanyCostCentre"))
            {
                MapPhysicalData(companyCostCentre, physicalData);
                // Only a successful mapping reaches this message; on failure the exception leaves
                // the block first.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the companyCostCentre object.
        /// </summary>
        /// <param name="companyCostCentre">CompanyCostCentre object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(ICompanyCostCentre companyCostCentre, SqlDataReader physicalData)
        {
            // Duplicates the guards in Map, so the helper stays safe to call on its own.
            if (companyCostCentre == null)
            {
                throw new ArgumentNullException("companyCostCentre", "CompanyCostCentre is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // Columns are matched to properties by name, so a renamed column no longer fills
                // its property.
                MapDtoInstance(companyCostCentre, physicalData);
            }
            catch (Exception exc)
            {
                // Recorded under the MapPhysicalData opcode and then rethrown unchanged with a
                // bare throw.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                throw;
            }
        }
    }
}
