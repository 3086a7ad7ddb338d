/*
 * IInboundTypeMasterDataTransferManager of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Runs the transfer of inbound types without options; its TransferResult can be joined into a
    /// larger result through AddSubResult.
    /// </summary>
    public interface IInboundTypeMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog);
    }
}
