/*
 * Which clients a master-data transfer takes over: all (NoFilter), those with a performance lawyer,
 * those the selected case files reference, one by GUID or number (SpecificClient) or a list of
 * GUIDs (SpecificClientGuidList).
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public class FilterClients
    {
        public bool NoFilter { get; set; }

        public bool HavingPerformanceLawyer { get; set; }

        public bool ReferencingSelectedCaseFile { get; set; }

        public bool SpecificClient { get; set; }

        public bool SpecificClientGuidList { get; set; }

        public Guid SearchClientGuid { get; set; }

        public string SearchClientNumber { get; set; }

        public IEnumerable<Guid> SearchClientGuidList { get; set; }

        public void SetFilterSpecificClientGuid(Guid clientGuid)
        {
            Clear();
            SpecificClient = true;
            SearchClientGuid = clientGuid;
        }

        public void SetFilterSpecificClientGuid(IEnumerable<Guid> clientGuidList)
        {
            Clear();
            SpecificClientGuidList = true;
            SearchClientGuidList = clientGuidList;
        }

        public void SetFilterSpecificClientNumber(string clientNumber)
        {
            Clear();
            SpecificClient = true;
            SearchClientNumber = clientNumber;
        }

        private void Clear()
        {
            NoFilter = HavingPerformanceLawyer = ReferencingSelectedCaseFile = SpecificClient = SpecificClientGuidList = false;
            SearchClientGuid = Guid.Empty;
            SearchClientNumber = null;
            SearchClientGuidList = null;
        }
    }
}
