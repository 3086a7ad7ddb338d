/*
 * Reads the rows of the nominal-account picker, optionally of one company (the filter record): how many match the filter text, the matching rows, an empty list, and the account of a row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IDataBrowseCompanyNominalAccountReader
    {
        int GetCompanyNominalAccountCount(string filter, object filterDto);

        IList<IBrowseCompanyNominalAccount> ReadBrowseCompanyNominalAccount(string filter);

        IList<IBrowseCompanyNominalAccount> ReadBrowseCompanyNominalAccount(string filter, object filterDto);

        IList<IBrowseCompanyNominalAccount> GetEmptyList();

        ICompanyNominalAccount ReadCompanyNominalAccountByBrowseCompanyNominalAccount(IBrowseCompanyNominalAccount browseCompanyNominalAccount);
    }
}
