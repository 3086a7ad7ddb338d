/*
 * Fills an IAddressorRecipient from the current SqlDataReader row. Map rejects null arguments,
 * opens a recorder scope carrying the interface name and calls MapPhysicalData, which hands off to
 * the inherited MapDtoInstance. Any exception is recorded and rethrown. The using block closes the
 * scope either way, but the success note is written only when mapping returns normally.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    [DmsService(typeof(IDmsDataMapper), Argument = "IAddressorRecipient_SqlDataReader")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class AddressorRecipientDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IAddressorRecipient>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IAddressorRecipient addressorRecipient, SqlDataReader physicalData)
        {
            // Throws before the scope opens, so a null argument leaves no scope or error record.
            if(null == addressorRecipient)
            {
                throw new ArgumentNullException("addressorRecipient", "addressorRecipient is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IAddressorRecipient).Name))
            {
                MapPhysicalData(addressorRecipient, physicalData);
                // Not reached when MapPhysicalData throws, so this note marks only completed
                // mappings.
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IAddressorRecipient addressorRecipient, SqlDataReader physicalData)
        {
            if(null == addressorRecipient)
            {
                throw new ArgumentNullException("addressorRecipient", "addressorRecipient is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(addressorRecipient, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Logs the failure under the MapPhysicalData code. The bare throw then rethrows
                // the same exception with its stack trace intact.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
