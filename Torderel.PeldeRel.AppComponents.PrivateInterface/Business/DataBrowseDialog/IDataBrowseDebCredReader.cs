/*
 * Reads the rows of the debtor and creditor picker, optionally of one company (the filter record): how many match the filter text, the matching rows, an empty list, and the debtor or creditor of a row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IDataBrowseDebCredReader
    {
        int GetDebCredCount(string filter, object filterDto);

        IList<IBrowseDebCred> ReadBrowseDebCred(string filter);

        IList<IBrowseDebCred> ReadBrowseDebCred(string filter, object filterDto);

        IList<IBrowseDebCred> GetEmptyList();

        IDebCred ReadDebCredByBrowseDebCred(IBrowseDebCred browseDebCred);
    }
}
