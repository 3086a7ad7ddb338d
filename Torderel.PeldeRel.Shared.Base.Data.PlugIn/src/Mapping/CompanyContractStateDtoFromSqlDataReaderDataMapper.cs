/*
 * Fills an ICompanyContractState from the current SqlDataReader row, with all column and relation
 * work done by the base class's MapDtoInstance. DmsServiceAttribute marks the class for
 * IDmsDataMapper with an argument built from the DTO interface and reader type names. Map
 * validates both arguments, opens a recorder scope and delegates to MapPhysicalData. That method
 * logs any failure and rethrows it, so nothing is swallowed here.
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
    [DmsServiceAttribute(typeof (IDmsDataMapper), Argument = "ICompanyContractState_SqlDataReader")]
    public sealed class CompanyContractStateDtoFromSqlDataReaderDataMapper
        : DmsDataMapperFromSqlDataReader<ICompanyContractState>
    {
        #region mapping methods...

        protected override void Map(ICompanyContractState companyContractState,
                                    SqlDataReader         physicalData)
        {
            if (companyContractState == null)
                throw new ArgumentNullException("companyContractState", "CompanyContractState is <null>");
            if (physicalData == null)
                throw new ArgumentNullException("physicalData", "physicalData is <null>");

            // The scope is named after the interface, not the runtime DTO type. The success note
            // inside it is written only when MapPhysicalData returns normally.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.Map, typeof (ICompanyContractState).Name))
            {
                this.MapPhysicalData(companyContractState, physicalData);
                recorderScope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(ICompanyContractState companyContractState,
                                     SqlDataReader         physicalData)
        {
            if (companyContractState == null)
                throw new ArgumentNullException("companyContractState", "CompanyContractState is <null>");
            if (physicalData == null)
                throw new ArgumentNullException("physicalData", "physicalData is <null>");

            try
            {
                this.MapDtoInstance(companyContractState, physicalData);
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, ex);
                // Rethrowing with a bare throw keeps the base class's exception type and stack
                // trace intact.
                throw;
            }
        }

        #endregion
    }
}
