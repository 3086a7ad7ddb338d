/*
 * Maps SqlDataReader data onto a caller-supplied IBranch by way of the inherited MapDtoInstance.
 * Map rejects null arguments, then calls MapPhysicalData inside a recorder scope. MapPhysicalData
 * logs any failure and rethrows it, so errors both appear in the record and reach the caller.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "IBranch_SqlDataReader")]
    public sealed class BranchDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IBranch>
    {
        #region public -methods-

        /// <summary>
        ///   Maps the object data
        /// </summary>
        protected override void Map(IBranch branch, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // Checks run in order target then reader, so a call with both null reports branch.
            if (branch == null)
            {
                throw new ArgumentNullException(nameof(branch), $@"{nameof(branch)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }

            // The scope's label "IBranch" identifies which mapper produced the recorded entries.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.MethodInternals, DataModelMappingModule.Map, "IBranch"))
            {
                MapPhysicalData(branch, physicalData);

                // Skipped when MapPhysicalData throws, so this entry appears only for branches
                // mapped without error.
                recorderScope.RecordInformation("physical data mapped");
            }
        }


        #endregion

        #region private -methods-

        private void MapPhysicalData(IBranch branch, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // Duplicated guards keep MapPhysicalData correct on its own; through Map they never
            // fire.
            if (branch == null)
            {
                throw new ArgumentNullException(nameof(branch), $@"{nameof(branch)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }
            try
            {
                MapDtoInstance(branch, physicalData);
            }
            catch (Exception exception)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);

                // Using throw; rather than throw exception keeps the original stack trace from
                // MapDtoInstance.
                throw;
            }
        }

        #endregion
    }
}
