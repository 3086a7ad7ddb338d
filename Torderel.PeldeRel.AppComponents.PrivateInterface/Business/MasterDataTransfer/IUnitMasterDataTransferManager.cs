/*
 * IUnitMasterDataTransferManager of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Runs the unit transfer under the given DataTransferOptions, such as those
    /// CreateOptionsForSingleUnitOnly builds, and returns a TransferResult.
    /// </summary>
    public interface IUnitMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions);
    }
}
