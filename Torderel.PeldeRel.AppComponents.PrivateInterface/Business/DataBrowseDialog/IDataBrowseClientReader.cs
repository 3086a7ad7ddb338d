/*
 * Reads the rows of the client picker: how many clients match the filter text, the matching rows, an empty list, and the client of a row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IDataBrowseClientReader
    {
        int GetClientCount(string filter);

        IList<IBrowseClient> ReadBrowseClients(string filter);

        IList<IBrowseClient> GetEmptyList();

        IClient ReadClientByBrowseClient(IBrowseClient browseClient);
    }
}
