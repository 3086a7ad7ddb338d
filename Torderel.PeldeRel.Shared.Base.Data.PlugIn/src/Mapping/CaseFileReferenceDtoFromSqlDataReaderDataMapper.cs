/*
 * Fills an ICaseFileReference from the current SqlDataReader row. Map guards both arguments, opens
 * a recorder scope named after the interface and calls MapPhysicalData. MapPhysicalData defers to
 * the inherited MapDtoInstance. A failure is recorded and rethrown, so the closing "physical data
 * mapped" note appears only for rows that mapped without an exception.
 */
using System;
using System.Data.SqlClient;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    /// <summary>
    /// The Argument follows the same pattern as the other mappers: the interface name, an
    /// underscore, then SqlDataReader.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "ICaseFileReference_SqlDataReader")]
    public sealed class CaseFileReferenceDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICaseFileReference>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(ICaseFileReference caseFileReference, SqlDataReader physicalData)
        {
            // Null input fails fast with ArgumentNullException; no scope or error entry is
            // produced for it.
            if(null == caseFileReference)
            {
                throw new ArgumentNullException("caseFileReference", "case file reference is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(ICaseFileReference).Name))
            {
                MapPhysicalData(caseFileReference, physicalData);
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(ICaseFileReference caseFileReference, SqlDataReader physicalData)
        {
            if(null == caseFileReference)
            {
                throw new ArgumentNullException("caseFileReference", "case file reference is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(caseFileReference, physicalData);
            }
            catch(Exception l_Exc)
            {
                // The error is logged with the MapPhysicalData code. The following throw keeps the
                // original exception object and stack trace for the caller.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
