/*
 * IMasterDataTransferBrowsingService of the app components.
 */
using System.Collections.Generic;
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    /// <summary>
    /// Clients and case files are browsed as Guids, while orders are browsed as strings for one
    /// client number.
    /// </summary>
    public interface IMasterDataTransferBrowsingService
    {
        IEnumerable<Guid> BrowseClient();
        IEnumerable<string> BrowseOrderForClientNumber(string clientNumber);
        IEnumerable<Guid> BrowseCaseFile();
    }
}
