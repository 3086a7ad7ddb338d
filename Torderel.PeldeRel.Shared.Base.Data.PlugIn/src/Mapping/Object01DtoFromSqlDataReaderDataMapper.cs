/*
 * Maps SqlDataReader data onto a caller-supplied IObject01 via the inherited MapDtoInstance. Map
 * validates both arguments, then runs MapPhysicalData inside a recorder scope named "IObject01".
 * MapPhysicalData logs any exception and rethrows it, so failures are both recorded and
 * propagated.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "IObject01_SqlDataReader")]
    public sealed class Object01DtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IObject01>
    {
        #region public -methods-

        /// <summary>
        ///   Maps the object data
        /// </summary>
        protected override void Map(IObject01 object01, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // object01 is checked first, so it is the parameter named when both arguments are
            // null.
            if (object01 == null)
            {
                throw new ArgumentNullException(nameof(object01), $@"{nameof(object01)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.MethodInternals, DataModelMappingModule.Map, "IObject01"))
            {
                MapPhysicalData(object01, physicalData);

                // Logged only after MapPhysicalData returns; an exception skips it while the scope
                // is still disposed.
                recorderScope.RecordInformation("physical data mapped");
            }
        }


        #endregion

        #region private -methods-

        private void MapPhysicalData(IObject01 object01, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // Keeps the null guards local so the method does not depend on Map's earlier checks.
            if (object01 == null)
            {
                throw new ArgumentNullException(nameof(object01), $@"{nameof(object01)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }
            try
            {
                // The mapping itself is done by the base-class MapDtoInstance; any exception it
                // raises goes to the catch below.
                MapDtoInstance(object01, physicalData);
            }
            catch (Exception exception)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);

                // The bare throw preserves the original stack trace.
                throw;
            }
        }

        #endregion
    }
}
