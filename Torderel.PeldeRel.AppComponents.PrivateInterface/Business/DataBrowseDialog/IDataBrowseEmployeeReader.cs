/*
 * Reads the rows of the employee picker, optionally narrowed by the filter record: how many match the filter text, the matching rows, an empty list, and the employee of a row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IDataBrowseEmployeeReader
    {
        int GetEmployeeCount(string filter, object filterDto);

        IList<IBrowseEmployee> ReadBrowseEmployees(string filter);

        IList<IBrowseEmployee> ReadBrowseEmployees(string filter, object filterDto);

        IList<IBrowseEmployee> GetEmptyList();

        IEmployee ReadEmployeeByBrowseEmployee(IBrowseEmployee browseEmployee);
    }
}
