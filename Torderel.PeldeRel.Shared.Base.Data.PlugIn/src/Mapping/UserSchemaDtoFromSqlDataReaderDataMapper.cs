/*
 * Maps SqlDataReader data onto an IUserSchema provided by the caller, with the inherited
 * MapDtoInstance doing the work. Map guards against null inputs and wraps MapPhysicalData in a
 * recorder scope. MapPhysicalData records any exception under its own code before rethrowing.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "IUserSchema_SqlDataReader")]
    public sealed class UserSchemaDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IUserSchema>
    {
        #region public -methods-

        /// <summary>
        ///   Maps the object data
        /// </summary>
        protected override void Map(IUserSchema userSchema, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // Null arguments fail before the recorder scope opens, so they leave no scope entries.
            if (userSchema == null)
            {
                throw new ArgumentNullException(nameof(userSchema), $@"{nameof(userSchema)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }

            // The using block disposes the scope on both success and failure of the mapping.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.MethodInternals, DataModelMappingModule.Map, "IUserSchema"))
            {
                MapPhysicalData(userSchema, physicalData);

                // Marks a completed mapping; never written when MapPhysicalData throws.
                recorderScope.RecordInformation("physical data mapped");
            }
        }


        #endregion

        #region private -methods-

        private void MapPhysicalData(IUserSchema userSchema, System.Data.SqlClient.SqlDataReader physicalData)
        {
            // The guards repeat Map's so this method enforces its preconditions on its own.
            if (userSchema == null)
            {
                throw new ArgumentNullException(nameof(userSchema), $@"{nameof(userSchema)} is <null>");
            }
            if (physicalData == null)
            {
                throw new ArgumentNullException(nameof(physicalData), $@"{nameof(physicalData)} is <null>");
            }
            try
            {
                MapDtoInstance(userSchema, physicalData);
            }
            catch (Exception exception)
            {
                // Recorded under MapPhysicalData, separate from the Map code of the enclosing
                // scope.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exception);

                // Using throw; hands on the same exception with its stack trace intact.
                throw;
            }
        }

        #endregion
    }
}
