/*
 * The employees of the office that the index masks read.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    public interface IEmployeeDataAccess
    {
        BindingList<IBrowseEmployee> ReadAllEmployees();

        IBrowseEmployee FindEmployee(uint number);

        IList<IBrowseEmployee> FindEmployee(string text);
    }
}
