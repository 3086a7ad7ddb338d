/*
 * Maps SqlDataReader data onto a caller-supplied ICaseFile through the inherited MapDtoInstance.
 * Map checks its arguments and opens a recorder scope around MapPhysicalData, which records any
 * failure and rethrows it to the caller.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "ICaseFile_SqlDataReader")]
    public sealed class CaseFileDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICaseFile>
    {
        #region public -methods-

        /// <summary>
        ///   Maps the object data
        /// </summary>
        protected override void Map(ICaseFile caseFile, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // The message is the fixed text "case file is <null>" while the parameter name still
            // comes from nameof, so renaming caseFile updates only the parameter name.
            if (caseFile == null)
            {
                throw new ArgumentNullException(nameof(caseFile), "case file is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }

            // Opened only after both checks pass; disposed by using even when mapping throws.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.MethodInternals, DataModelMappingModule.Map, "ICaseFile"))
            {
                MapPhysicalData(caseFile, physicalData);

                // Not reached if MapPhysicalData throws.
                recorderScope.RecordInformation("physical data mapped");
            }
        }


        #endregion

        #region private -methods-

        private void MapPhysicalData(ICaseFile caseFile, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // Repeated guards give this method its own preconditions, with the same fixed message
            // as Map.
            if (caseFile == null)
            {
                throw new ArgumentNullException(nameof(caseFile), "case file is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }
            try
            {
                MapDtoInstance(caseFile, physicalData);
            }
            catch (Exception exception)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);

                // Rethrowing with throw; keeps the original exception and stack trace after the
                // error has been recorded.
                throw;
            }
        }

        #endregion
    }
}
