/*
 * Maps one SqlDataReader row into an IAccessList by passing it to the base class's MapDtoInstance.
 * The class is marked with DmsServiceAttribute for IDmsDataMapper under the argument naming the
 * DTO interface and reader type. Map checks its arguments, opens a recorder scope and calls
 * MapPhysicalData, which logs any mapping exception and rethrows it unchanged.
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
    [DmsServiceAttribute(typeof (IDmsDataMapper), Argument = "IAccessList_SqlDataReader")]
    public sealed class AccessListDtoFromSqlDataReaderDataMapper
        : DmsDataMapperFromSqlDataReader<IAccessList>
    {
        #region mapping methods...

        protected override void Map(IAccessList accessList, SqlDataReader physicalData)
        {
            if (accessList == null)
                throw new ArgumentNullException("accessList", "accessList is <null>");
            if (physicalData == null)
                throw new ArgumentNullException("physicalData", "physicalData is <null>");

            // "physical data mapped" is recorded only after mapping finished, because any
            // exception leaves the scope before that line.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.Map, typeof (IAccessList).Name))
            {
                this.MapPhysicalData(accessList, physicalData);
                recorderScope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IAccessList accessList, SqlDataReader physicalData)
        {
            if (accessList == null)
                throw new ArgumentNullException("accessList", "accessList is <null>");
            if (physicalData == null)
                throw new ArgumentNullException("physicalData", "physicalData is <null>");

            try
            {
                this.MapDtoInstance(accessList, physicalData);
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, ex);
                // A bare throw keeps the original exception and its stack trace, so callers still
                // get DmsDataAccessException or ArgumentNullException from the base class.
                throw;
            }
        }

        #endregion
    }
}
