/*
 * IRichClientMasterDataTransferService of the app components.
 */

namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    /// <summary>
    /// All three lookups take one RichClientBrowsingOptions, which has no members, so no key
    /// travels in the call; each returns a bool.
    /// </summary>
    public interface IRichClientMasterDataTransferService
    {
        bool GetClient(RichClientBrowsingOptions options);
        bool GetOrder(RichClientBrowsingOptions options);
        bool GetCaseFile(RichClientBrowsingOptions options);
    }
}
