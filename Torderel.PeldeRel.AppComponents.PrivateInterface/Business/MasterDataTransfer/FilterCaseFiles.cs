/*
 * Which case files a master-data transfer takes over: all (NoFilter), the active ones, those
 * changed since the last transfer, one by GUID or register number (SpecificCaseFile) or a list of
 * GUIDs (SpecificCaseFileList).
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public class FilterCaseFiles
    {
        public bool NoFilter { get; set; }

        public bool ChangesSinceLastTransfer { get; set; }

        public bool OnlyActiveCaseFiles { get; set; }

        public bool SpecificCaseFile { get; set; }

        public bool SpecificCaseFileList { get; set; }

        public Guid SearchGuid { get; set; }

        public string SearchRegisterNr { get; set; }

        public IEnumerable<Guid> SearchGuidList { get; set; }

        public void SetFilterSpecificGuid(Guid guid)
        {
            Clear();
            SpecificCaseFile = true;
            SearchGuid = guid;
        }

        public void SetFilterSpecificGuid(IEnumerable<Guid> guidList)
        {
            Clear();
            SpecificCaseFileList = true;
            SearchGuidList = guidList;
        }

        public void SetFilterSpecificRegisterNumber(string registerNumber)
        {
            Clear();
            SpecificCaseFile = true;
            SearchRegisterNr = registerNumber;
        }

        private void Clear()
        {
            NoFilter = ChangesSinceLastTransfer = OnlyActiveCaseFiles = SpecificCaseFile = SpecificCaseFileList = false;
            SearchGuid = Guid.Empty;
            SearchRegisterNr = null;
            SearchGuidList = null;
        }
    }
}
