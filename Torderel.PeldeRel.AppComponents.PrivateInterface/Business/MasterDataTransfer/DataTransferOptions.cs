/*
 * What a master-data transfer run takes over: the areas (companies and structures, clients,
 * senders/recipients and mail types (PFB), orders, case files) with the filter of each, whether
 * referenced data is always read again from the source system, whether the run is the transfer of
 * single records, and whether the calling window is disabled while it runs.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public class DataTransferOptions
    {
        public bool CompaniesAndStructures { get; set; }

        public bool Clients { get; set; }

        public bool Pfb { get; set; }

        public bool Orders { get; set; }

        public bool CaseFiles { get; set; }

        public FilterCompaniesAndStructures FilterCompaniesAndStructures { get; set; } = new FilterCompaniesAndStructures();

        public FilterClients FilterClients { get; set; } = new FilterClients();

        public FilterOrders FilterOrders { get; set; } = new FilterOrders();

        public FilterCaseFiles FilterCaseFiles { get; set; } = new FilterCaseFiles();

        public FilterUnits FilterUnits { get; set; } = new FilterUnits();

        public bool RefreshReferencedDataFromDataProvider { get; set; }

        public bool SingleMasterDataTransfer { get; set; }

        public bool DisableParentWorkspaceOnTransfer { get; set; } = true;

        /// <summary>Narrows the clients to one by its GUID, with the given refresh of referenced data.</summary>
        public void SetFilterSpecificClientGuid(Guid clientGuid, bool refreshReferencedDataFromDataProvider)
        {
            FilterClients.SetFilterSpecificClientGuid(clientGuid);
            RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
        }
    }
}
