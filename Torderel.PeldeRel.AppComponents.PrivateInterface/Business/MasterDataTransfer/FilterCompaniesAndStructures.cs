/*
 * Which companies a master-data transfer takes over, with their branches, subject groups and cost
 * centres: all (NoFilter) or one by its GUID or number (SpecificCompany).
 */
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public class FilterCompaniesAndStructures
    {
        /// <summary>All companies; what a run takes over unless it names one (no caller sets it).</summary>
        public bool NoFilter { get; set; } = true;

        public bool SpecificCompany { get; set; }

        public Guid SearchCompanyGuid { get; set; }

        public string SearchCompanyNumber { get; set; }

        public void SetFilterSpecificCompanyGuid(Guid companyGuid)
        {
            NoFilter = false;
            SpecificCompany = true;
            SearchCompanyGuid = companyGuid;
            SearchCompanyNumber = null;
        }
    }
}
