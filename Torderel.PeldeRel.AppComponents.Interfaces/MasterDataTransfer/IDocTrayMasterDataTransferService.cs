/*
 * IDocTrayMasterDataTransferService of the app components.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer
{
    /// <summary>
    /// Looks up master data: a client or a case file by GUID alone, and an order by its client's
    /// GUID plus the yearNumber text.
    /// </summary>
    public interface IDocTrayMasterDataTransferService
    {
        IClient GetClient(Guid clientGuid);
        IOrder GetClientAndOrder(Guid clientGuid, string yearNumber);
        ICaseFile GetCaseFile(Guid guid);
    }
}
