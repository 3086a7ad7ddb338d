/*
 * Stand-in for the master-data system's company data provider (see ICompanyDataProvider): the
 * Company records of the master-data file with their Branches, SubjectGroups and CostCentres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.Sdd.DataProvider
{
    [Service(typeof(ICompanyDataProvider), AddOnDemand = true)]
    public sealed class CompanyDataProvider : ICompanyDataProvider
    {
        public IEnumerable<ICompany> GetAllCompaniesAndStructures()
        {
            return MasterDataFile.Records("Company").Select(MasterDataFile.ToDto<ICompany>).ToList();
        }

        public ICompany GetCompanyAndStructuresByGuid(Guid companyGuid)
        {
            return GetAllCompaniesAndStructures().FirstOrDefault(company => Guid.TryParse(company.Guid, out var guid) && guid == companyGuid);
        }

        public ICompany GetCompanyAndStructuresByNumber(string companyNumber)
        {
            return GetAllCompaniesAndStructures().FirstOrDefault(company => company.Number == companyNumber);
        }
    }
}
