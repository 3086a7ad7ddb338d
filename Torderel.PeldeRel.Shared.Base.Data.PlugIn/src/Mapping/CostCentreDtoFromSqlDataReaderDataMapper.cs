/*
 * Maps data from a SqlDataReader onto an ICostCentre supplied by the caller, leaving the
 * field-level work to the inherited MapDtoInstance. Map validates both arguments, opens a recorder
 * scope and calls MapPhysicalData, which logs any mapping failure and rethrows it.
 */
using System;
using Torderel.PeldeRel.Shared.Base.Data.Dto.Tables;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.UtilityLib;

namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    /// <summary>
    ///   Class representing the mapper for mapping Dto from sql data reader
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "ICostCentre_SqlDataReader")]
    public sealed class CostCentreDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICostCentre>
    {
        #region public -methods-

        /// <summary>
        ///   Maps the object data
        /// </summary>
        protected override void Map(ICostCentre CostCentre, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // The target is checked before the reader, so when both are null the exception names
            // CostCentre.
            if (CostCentre == null)
            {
                throw new ArgumentNullException(nameof(CostCentre), $@"{nameof(CostCentre)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.MethodInternals, DataModelMappingModule.Map, "ICostCentre"))
            {
                MapPhysicalData(CostCentre, physicalData);

                // Recorded only when MapPhysicalData returns normally; on an exception this line
                // is skipped, while the using block still disposes the scope.
                recorderScope.RecordInformation("physical data mapped");
            }
        }


        #endregion

        #region private -methods-

        private void MapPhysicalData(ICostCentre CostCentre, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // Repeats Map's checks so this method keeps its own preconditions if it is ever called
            // from elsewhere in the class.
            if (CostCentre == null)
            {
                throw new ArgumentNullException(nameof(CostCentre), $@"{nameof(CostCentre)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }
            try
            {
                MapDtoInstance(CostCentre, physicalData);
            }
            catch (Exception exception)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);

                // A bare throw passes on the same exception with its original stack trace, after
                // it was logged once above.
                throw;
            }
        }

        #endregion
    }
}
