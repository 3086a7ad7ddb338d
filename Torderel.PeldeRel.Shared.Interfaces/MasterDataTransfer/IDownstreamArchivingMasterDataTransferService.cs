/*
 * IDownstreamArchivingMasterDataTransferService of the app components.
 */

namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    /// <summary>
    /// These are the same three lookups by key text as in IDdmaMasterDataTransferService, but each
    /// returns an int instead of a bool.
    /// </summary>
    public interface IDownstreamArchivingMasterDataTransferService
    {
        int GetClient(string clientNumber);
        int GetOrder(string yearNumber);
        int GetCaseFile(string registerNr);
    }
}
