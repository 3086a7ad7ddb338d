/*
 * Fills an IDocumentState from a SqlDataReader with the inherited MapDtoInstance. Map checks its
 * arguments, then runs the copy inside a business-scope recorder scope labelled "IDocumentState".
 * MapPhysicalData records any failure before rethrowing it, so a bad row is logged and the caller
 * still receives the exception.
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
    /// Provides S_DOCSTATE to IDOCUMENTSTATE mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IDocumentState_SqlDataReader")]
    public sealed class DocumentStateDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IDocumentState>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(IDocumentState documentState, SqlDataReader physicalData)
        {
            // Null arguments throw ArgumentNullException before the scope is opened.
            if (documentState == null)
            {
                throw new ArgumentNullException("documentState","documentState is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // Wrapped in using, so the scope is closed whether the mapping succeeds or fails.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "IDocumentState"))
            {
                MapPhysicalData(documentState, physicalData);
                // Logged only after MapPhysicalData returns without an exception.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the DocumentState object.
        /// </summary>
        /// <param name="documentState">DocumentState object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(IDocumentState documentState, SqlDataReader physicalData)
        {
            // Repeats the guards from Map, so the helper does not rely on its caller to check.
            if (documentState == null)
            {
                throw new ArgumentNullException("documentState", "documentState is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // Copies the reader columns whose names equal properties of the state object.
                MapDtoInstance(documentState, physicalData);
            }
            catch (Exception exc)
            {
                // Recorded under the MapPhysicalData opcode, then rethrown unchanged.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                throw;
            }
        }
    }
}
