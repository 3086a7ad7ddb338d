/*
 * Reads the rows of the case-file picker, optionally of one client or order (the filter record): how many match the filter text, the matching rows, an empty list, and the case file of a row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IDataBrowseCasefileReader
    {
        int GetCasefileCount(string filter, object filterDto);

        IList<IBrowseCasefile> ReadBrowseCasefiles(string filter);

        IList<IBrowseCasefile> ReadBrowseCasefiles(string filter, object filterDto);

        IList<IBrowseCasefile> GetEmptyList();

        ICaseFile ReadCasefileByBrowseCasefile(IBrowseCasefile browseCasefile);
    }
}
