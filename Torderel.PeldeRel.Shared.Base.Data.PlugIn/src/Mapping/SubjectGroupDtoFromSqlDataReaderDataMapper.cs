/*
 * Transfers SqlDataReader data into an ISubjectGroup instance the caller provides, and the
 * inherited MapDtoInstance does the actual transfer. Map guards its arguments and wraps the work
 * in a recorder scope named "ISubjectGroup". MapPhysicalData records and rethrows any exception,
 * so no failure is hidden.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "ISubjectGroup_SqlDataReader")]
    public sealed class SubjectGroupDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ISubjectGroup>
    {
        #region public -methods-

        /// <summary>
        ///   Maps the object data
        /// </summary>
        protected override void Map(ISubjectGroup subjectGroup, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // A null subjectGroup is reported first, even if physicalData is also null.
            if (subjectGroup == null)
            {
                throw new ArgumentNullException(nameof(subjectGroup), $@"{nameof(subjectGroup)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }

            // Disposal through using closes the scope whether mapping succeeds or throws.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.MethodInternals, DataModelMappingModule.Map, "ISubjectGroup"))
            {
                MapPhysicalData(subjectGroup, physicalData);

                // Only written after a successful mapping, because an exception from
                // MapPhysicalData leaves the block before this call.
                recorderScope.RecordInformation("physical data mapped");
            }
        }


        #endregion

        #region private -methods-

        private void MapPhysicalData(ISubjectGroup subjectGroup, System.Data.SqlClient.SqlDataReader physicalData)
        {
            if (subjectGroup == null)
            {
                throw new ArgumentNullException(nameof(subjectGroup), $@"{nameof(subjectGroup)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }
            try
            {
                // MapDtoInstance comes from the base class; whatever it throws is caught below.
                MapDtoInstance(subjectGroup, physicalData);
            }
            catch (Exception exception)
            {
                // The error is tagged with the MapPhysicalData code, distinct from the Map code
                // used by the scope.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);

                throw;
            }
        }

        #endregion
    }
}
