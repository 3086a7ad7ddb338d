/*
 * Fills an ICompanyIncident from one SqlDataReader row through the shared MapDtoInstance of the
 * base class. The class carries DmsServiceAttribute for IDmsDataMapper with the argument pairing
 * the DTO interface and reader type. Map validates its inputs, opens a recorder scope and calls
 * MapPhysicalData, which logs any exception and rethrows it.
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
    [DmsServiceAttribute(typeof (IDmsDataMapper), Argument = "ICompanyIncident_SqlDataReader")]
    public sealed class CompanyIncidentDtoFromSqlDataReaderDataMapper
        : DmsDataMapperFromSqlDataReader<ICompanyIncident>
    {
        #region mapping methods...

        protected override void Map(ICompanyIncident companyIncident, SqlDataReader physicalData)
        {
            if (companyIncident == null)
                throw new ArgumentNullException("companyIncident", "CompanyIncident is <null>");
            if (physicalData == null)
                throw new ArgumentNullException("physicalData", "physicalData is <null>");

            // The "physical data mapped" note is reached only on success; an exception from
            // MapPhysicalData skips it and leaves the scope.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.Map, typeof (ICompanyIncident).Name))
            {
                this.MapPhysicalData(companyIncident, physicalData);
                recorderScope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(ICompanyIncident companyIncident, SqlDataReader physicalData)
        {
            if (companyIncident == null)
                throw new ArgumentNullException("companyIncident", "CompanyIncident is <null>");
            if (physicalData == null)
                throw new ArgumentNullException("physicalData", "physicalData is <null>");

            try
            {
                this.MapDtoInstance(companyIncident, physicalData);
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, ex);
                // A bare throw passes the base class's exception on with its original stack trace,
                // after the error has been recorded.
                throw;
            }
        }

        #endregion
    }
}
