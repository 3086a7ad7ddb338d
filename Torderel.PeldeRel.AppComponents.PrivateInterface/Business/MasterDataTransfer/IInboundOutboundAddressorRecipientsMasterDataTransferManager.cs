/*
 * IInboundOutboundAddressorRecipientsMasterDataTransferManager of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Runs the transfer of senders and recipients under the given DataTransferOptions, and reports
    /// the outcome as a TransferResult whose code ranges from Nothing to Abort.
    /// </summary>
    public interface IInboundOutboundAddressorRecipientsMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions);
    }
}
