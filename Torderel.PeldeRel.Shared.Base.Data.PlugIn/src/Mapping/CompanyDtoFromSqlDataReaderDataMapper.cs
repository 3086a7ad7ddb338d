/*
 * Maps SqlDataReader data onto an ICompany instance passed in by the caller, using the inherited
 * MapDtoInstance. Map validates its inputs and opens a recorder scope. MapPhysicalData performs
 * the call, records any exception under its own code and rethrows it unchanged.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "ICompany_SqlDataReader")]
    public sealed class CompanyDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICompany>
    {
        #region public -methods-

        /// <summary>
        ///   Maps the object data
        /// </summary>
        protected override void Map(ICompany company, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // ArgumentNullException is raised before any recording, so a null input produces no
            // scope entries.
            if (company == null)
            {
                throw new ArgumentNullException(nameof(company), $@"{nameof(company)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }

            // The using block guarantees the scope is disposed when MapPhysicalData throws.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.MethodInternals, DataModelMappingModule.Map, "ICompany"))
            {
                MapPhysicalData(company, physicalData);

                // Appears only after a successful mapping.
                recorderScope.RecordInformation("physical data mapped");
            }
        }


        #endregion

        #region private -methods-

        private void MapPhysicalData(ICompany company, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // Same guards as in Map, so the method enforces its preconditions even without Map in
            // front of it.
            if (company == null)
            {
                throw new ArgumentNullException(nameof(company), $@"{nameof(company)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }
            try
            {
                MapDtoInstance(company, physicalData);
            }
            catch (Exception exception)
            {
                // The exception is recorded here and then rethrown, so the caller receives it
                // after logging, and the recorder scope in Map is disposed as it passes.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);

                throw;
            }
        }

        #endregion
    }
}
