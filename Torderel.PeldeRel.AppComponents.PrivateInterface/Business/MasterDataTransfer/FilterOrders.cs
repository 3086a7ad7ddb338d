/*
 * Which orders a master-data transfer takes over: all (NoFilter), those of one year, those changed
 * since the last transfer, those with a case file or referenced by the selected case files, those
 * of one client or a list of clients, one by its year number (SpecificOrder) or a list of them.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public class FilterOrders
    {
        public bool NoFilter { get; set; }

        public bool ChangesSinceLastTransfer { get; set; }

        public int? FilterOrderYear { get; set; }

        public bool ReferencingCaseFile { get; set; }

        public bool ReferencingSelectedCaseFile { get; set; }

        public bool ReferencingClient { get; set; }

        public bool ReferencingClientList { get; set; }

        public Guid SearchClientGuid { get; set; }

        public IEnumerable<Guid> SearchClientGuidList { get; set; }

        public bool SpecificOrder { get; set; }

        public bool SpecificOrderList { get; set; }

        public string SearchYearNumber { get; set; }

        public IEnumerable<string> SearchYearNumberList { get; set; }

        public void SetFilterReferencingClient(Guid clientGuid)
        {
            Clear();
            ReferencingClient = true;
            SearchClientGuid = clientGuid;
        }

        public void SetFilterReferencingClient(IEnumerable<Guid> clientGuidList)
        {
            Clear();
            ReferencingClientList = true;
            SearchClientGuidList = clientGuidList;
        }

        public void SetFilterSpecificYearNumber(string yearNumber)
        {
            Clear();
            SpecificOrder = true;
            SearchYearNumber = yearNumber;
        }

        public void SetFilterSpecificYearNumber(IEnumerable<string> yearNumberList)
        {
            Clear();
            SpecificOrderList = true;
            SearchYearNumberList = yearNumberList;
        }

        private void Clear()
        {
            NoFilter = ChangesSinceLastTransfer = ReferencingCaseFile = ReferencingSelectedCaseFile = ReferencingClient = ReferencingClientList = SpecificOrder = SpecificOrderList = false;
            FilterOrderYear = null;
            SearchClientGuid = Guid.Empty;
            SearchClientGuidList = null;
            SearchYearNumber = null;
            SearchYearNumberList = null;
        }
    }
}
