/*
 * Fills an ICompanyProject from the current SqlDataReader row, delegating all column and relation
 * mapping to the base class's MapDtoInstance. DmsServiceAttribute marks it for IDmsDataMapper
 * under the argument joining the DTO interface and reader type names. Map checks its arguments,
 * opens a recorder scope and calls MapPhysicalData, which records any mapping error and rethrows
 * it.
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
    [DmsServiceAttribute(typeof (IDmsDataMapper), Argument = "ICompanyProject_SqlDataReader")]
    public sealed class CompanyProjectDtoFromSqlDataReaderDataMapper
        : DmsDataMapperFromSqlDataReader<ICompanyProject>
    {
        #region mapping methods...

        protected override void Map(ICompanyProject companyProject, SqlDataReader physicalData)
        {
            if (companyProject == null)
                throw new ArgumentNullException("companyProject", "CompanyProject is <null>");
            if (physicalData == null)
                throw new ArgumentNullException("physicalData", "physicalData is <null>");

            // The success note is recorded only when mapping finished, since any exception leaves
            // this scope before it.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.Map, typeof (ICompanyProject).Name))
            {
                this.MapPhysicalData(companyProject, physicalData);
                recorderScope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(ICompanyProject companyProject, SqlDataReader physicalData)
        {
            if (companyProject == null)
                throw new ArgumentNullException("companyProject", "CompanyProject is <null>");
            if (physicalData == null)
                throw new ArgumentNullException("physicalData", "physicalData is <null>");

            try
            {
                this.MapDtoInstance(companyProject, physicalData);
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, ex);
                // A bare throw keeps the exception type and stack trace from the base class after
                // logging.
                throw;
            }
        }

        #endregion
    }
}
