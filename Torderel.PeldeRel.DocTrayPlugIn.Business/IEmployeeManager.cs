/*
 * The employees of the office for the index masks.
 */
using System;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IEmployeeManager
    {
        void SortResponsibleEmployeesToTop(Guid clientId, BindingList<IBrowseEmployee> employees);
    }
}
