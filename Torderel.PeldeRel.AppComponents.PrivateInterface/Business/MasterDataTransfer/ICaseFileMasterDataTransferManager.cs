/*
 * ICaseFileMasterDataTransferManager of the app components.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface ICaseFileMasterDataTransferManager
    {
        /// <summary>
        /// Besides the wait dialog it takes the run's options and the run's whole result, and
        /// returns a TransferResult of its own.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult);
        /// <summary>
        /// Turns a list of case files into one XML string.
        /// </summary>
        string CaseFileListToXml(IEnumerable<ICaseFile> caseFileList);
    }
}
