/*
 * IClientMasterDataTransferManager of the app components.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Runs the client transfer under the given DataTransferOptions and renders a list of clients
    /// as an XML string.
    /// </summary>
    public interface IClientMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions);
        /// <summary>
        /// Takes any IClient sequence, such as one an IClientDataProvider returns.
        /// </summary>
        string ClientListToXml(IEnumerable<IClient> clientList);
    }
}
