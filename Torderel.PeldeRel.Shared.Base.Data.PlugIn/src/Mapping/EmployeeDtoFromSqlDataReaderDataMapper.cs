/*
 * Fills an IEmployee from the current SqlDataReader row. Map validates its arguments, opens a
 * recorder scope carrying the interface name and calls MapPhysicalData. MapPhysicalData passes the
 * work to the inherited MapDtoInstance. A failure is recorded and rethrown, so the "physical data
 * mapped" note is written only on success.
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
    /// The Argument is the interface name plus "_SqlDataReader", the same pattern as the other
    /// mappers.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IEmployee_SqlDataReader")]
    public sealed class EmployeeDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IEmployee>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IEmployee employee, SqlDataReader physicalData)
        {
            if(null == employee)
            {
                throw new ArgumentNullException("employee", "employee is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // Disposed on leaving the block, so the scope closes even when mapping throws.
            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IEmployee).Name))
            {
                MapPhysicalData(employee, physicalData);
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IEmployee employee, SqlDataReader physicalData)
        {
            if(null == employee)
            {
                throw new ArgumentNullException("employee", "employee is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(employee, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Logs the exception with the MapPhysicalData code before the bare rethrow, which
                // keeps the original stack trace.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
