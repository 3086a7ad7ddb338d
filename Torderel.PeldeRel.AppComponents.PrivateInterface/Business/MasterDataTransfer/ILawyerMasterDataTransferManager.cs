/*
 * ILawyerMasterDataTransferManager of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Runs the lawyer data transfer; unlike most transfer managers here it also receives a
    /// DataTransferResult, a type the order and cache managers also take.
    /// </summary>
    public interface ILawyerMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult);
    }
}
