/*
 * Fills an IOutboundDocumentType from the current SqlDataReader row. Map checks for null
 * arguments, opens a recorder scope carrying the interface name and calls MapPhysicalData.
 * MapPhysicalData passes the work to the inherited MapDtoInstance. An exception is recorded and
 * rethrown, which skips the success note while the using block still closes the scope.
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
    /// The Argument is the interface name followed by "_SqlDataReader", matching the pattern of the
    /// other mappers here.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IOutboundDocumentType_SqlDataReader")]
    public sealed class OutboundDocumentTypeDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IOutboundDocumentType>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IOutboundDocumentType outboundDocumentType, SqlDataReader physicalData)
        {
            if(null == outboundDocumentType)
            {
                throw new ArgumentNullException("outboundDocumentType", "outboundDocumentType is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The scope is disposed when the block ends, whether or not an exception leaves
            // MapPhysicalData.
            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IOutboundDocumentType).Name))
            {
                MapPhysicalData(outboundDocumentType, physicalData);
                // Written only after a mapping that did not throw.
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IOutboundDocumentType outboundDocumentType, SqlDataReader physicalData)
        {
            if(null == outboundDocumentType)
            {
                throw new ArgumentNullException("outboundDocumentType", "outboundDocumentType is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(outboundDocumentType, physicalData);
            }
            catch(Exception l_Exc)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                // Rethrows the same exception after it has been recorded, keeping its type and
                // stack trace.
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
