/*
 * Fills an ICompanyOrderfile from a SqlDataReader through the inherited MapDtoInstance, inside a
 * business-scope recorder scope labelled "ICompanyOrderfile". Map validates both arguments, opens
 * the scope and hands off to the private MapPhysicalData. That method records any mapping failure
 * and rethrows it, so the caller always receives the original exception.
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
    /// Provides S_CO_ORDERFILE to ICompanyOrderfile mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "ICompanyOrderfile_SqlDataReader")]
    public sealed class CompanyOrderfileDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<ICompanyOrderfile>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(ICompanyOrderfile companyOrderfile, SqlDataReader physicalData)
        {
            // A null target or reader fails at once with ArgumentNullException, before any
            // recorder scope is opened.
            if (companyOrderfile == null)
            {
                throw new ArgumentNullException("companyOrderfile", "CompanyOrderfile is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The using block disposes the scope even when mapping throws, so a failed mapping
            // still closes it.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.BusinessScope, DataModelMappingModule.Map, "ICompanyOrderfile"))
            {
                MapPhysicalData(companyOrderfile, physicalData);

                // Reached only when MapPhysicalData returns normally, so a failed mapping never
                // logs this success message.
                scope.RecordInformation("physical data mapped");
            }
        }

        /// <summary>
        /// Maps the value of the dataReader object to the companyOrderfile object.
        /// </summary>
        /// <param name="companyOrderfile">CompanyOrderfile object which receives the data</param>
        /// <param name="physicalData">dataReader object with the data from the datastore</param>
        private void MapPhysicalData(ICompanyOrderfile companyOrderfile, SqlDataReader physicalData)
        {
            // Repeats Map's guards, so the private helper keeps the same contract on its own.
            if (companyOrderfile == null)
            {
                throw new ArgumentNullException("companyOrderfile", "CompanyOrderfile is <null>");
            }

            if (physicalData == null)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(companyOrderfile, physicalData);
            }
            catch (Exception exc)
            {
                // The error is recorded under the MapPhysicalData opcode, while the enclosing
                // scope carries the Map opcode.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, exc);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
