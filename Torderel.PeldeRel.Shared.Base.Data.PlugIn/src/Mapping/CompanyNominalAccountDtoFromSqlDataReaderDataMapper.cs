/*
 * Fills an ICompanyNominalAccount from a SqlDataReader through the inherited MapDtoInstance. Map
 * validates the target and the reader, then runs the mapping inside a business-scope recorder
 * scope labelled "ICompanyNominalAccount". MapPhysicalData copies the data and, on failure,
 * records the exception and rethrows it. The caller therefore sees every mapping error, and the
 * scope is closed either way.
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
    /// Provides S_CO_NOMINALACCOUNT to ICompanyNominalAccount mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "ICompanyNominalAccount_SqlDataReader")]
    public sealed class CompanyNominalAccountDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICompanyNominalAccount>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(ICompanyNominalAccount companyNominalAccount, SqlDataReader physicalData)
        {
            // Null input throws ArgumentNullException naming the missing argument, before any
            // logging.
            if (companyNominalAccount == null)
            {
                throw new ArgumentNullException("companyNominalAccount", "CompanyNominalAccount is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // A using block guarantees the scope is disposed whether the mapping succeeds or
            // throws.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "ICompanyNominalAccount"))
            {
                MapPhysicalData(companyNominalAccount, physicalData);
                // Written only when no exception escaped MapPhysicalData.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the companyNominalAccount object.
        /// </summary>
        /// <param name="companyNominalAccount">CompanyNominalAccount object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(ICompanyNominalAccount companyNominalAccount, SqlDataReader physicalData)
        {
            // The helper checks its arguments again, independent of the checks in Map.
            if (companyNominalAccount == null)
            {
                throw new ArgumentNullException("companyNominalAccount", "CompanyNominalAccount is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                // The reader's column names must equal the property names for the values to be
                // copied.
                MapDtoInstance(companyNominalAccount, physicalData);
            }
            catch (Exception exc)
            {
                // The error is logged first and then rethrown, so the failure is both recorded and
                // passed on.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                throw;
            }
        }
    }
}
