/*
 * Reads the companies of the master-data system with their structures (branches, subject groups,
 * cost centres): all of them, or one by its GUID or number (null when there is none).
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface ICompanyDataProvider
    {
        IEnumerable<ICompany> GetAllCompaniesAndStructures();

        ICompany GetCompanyAndStructuresByGuid(Guid companyGuid);

        ICompany GetCompanyAndStructuresByNumber(string companyNumber);
    }
}
