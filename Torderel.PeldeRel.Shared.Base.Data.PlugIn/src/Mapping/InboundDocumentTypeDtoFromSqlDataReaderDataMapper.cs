/*
 * Fills an IInboundDocumentType from the current SqlDataReader row. Map rejects null arguments,
 * opens a recorder scope with the interface name and calls MapPhysicalData. MapPhysicalData
 * delegates to the inherited MapDtoInstance. An exception is recorded before it propagates, and in
 * that case the success note is never written.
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
    /// The Argument combines the interface name and "SqlDataReader" in the same form as the sibling
    /// mappers.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IInboundDocumentType_SqlDataReader")]
    public sealed class InboundDocumentTypeDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IInboundDocumentType>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IInboundDocumentType inboundDocumentType, SqlDataReader physicalData)
        {
            if(null == inboundDocumentType)
            {
                throw new ArgumentNullException("inboundDocumentType", "inboundDocumentType is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The using block closes this scope on both the success path and the exception path.
            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IInboundDocumentType).Name))
            {
                MapPhysicalData(inboundDocumentType, physicalData);
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IInboundDocumentType inboundDocumentType, SqlDataReader physicalData)
        {
            // Repeats the guards in Map. Map is the only caller and has already checked both
            // arguments, so these always pass here.
            if(null == inboundDocumentType)
            {
                throw new ArgumentNullException("inboundDocumentType", "inboundDocumentType is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(inboundDocumentType, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Logs the failure with the MapPhysicalData code; the rethrow below keeps the
                // original exception.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
