/*
 * ICompanyAndStructureMasterDataTransferManager of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Runs the transfer of companies and their structures under the given DataTransferOptions,
    /// given the wait dialog, and returns the outcome as a TransferResult.
    /// </summary>
    public interface ICompanyAndStructureMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions);
    }
}
