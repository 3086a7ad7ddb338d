/*
 * The employees of the office for the tax offices' mask (see IEmployeeDataAccess): the live
 * employees of the DMS database by name; one by its number; those whose name holds a text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    [Service(typeof(IEmployeeDataAccess))]
    public sealed class EmployeeDataAccess : IEmployeeDataAccess
    {
        /// <summary>
        /// Case-file rows whose SysIndexState is below this value count as live; every public
        /// method reads only those rows, through ReadLiveEmployees.
        /// </summary>
        private const int FirstJobState = (int)DmsSysIndexState.DmsSysIndexStateJobFirst;

        private readonly IDmsDataModelAccessService dataModelAccess;

        [InjectionConstructor]
        public EmployeeDataAccess([ServiceDependency] IDmsDataModelAccessService dataModelAccess)
        {
            this.dataModelAccess = dataModelAccess;
        }

        public BindingList<IBrowseEmployee> ReadAllEmployees()
        {
            // Every call reads the database anew and sorts by name. The BindingList wraps a fresh
            // list, so changes the mask makes do not reach the database.
            return new BindingList<IBrowseEmployee>(ReadLiveEmployees().OrderBy(employee => employee.Name).ToList());
        }

        public IBrowseEmployee FindEmployee(uint number)
        {
            // Returns null when no live employee carries the number.
            return ReadLiveEmployees().FirstOrDefault(employee => employee.Number == number);
        }

        public IList<IBrowseEmployee> FindEmployee(string text)
        {
            // The match ignores case and may fall anywhere in the name, so "mei" finds "Meier". An
            // empty text matches every employee with a name, because IndexOf returns 0 for it.
            // Employees without a name never match.
            return ReadLiveEmployees().Where(employee => employee.Name != null && employee.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        private IEnumerable<IBrowseEmployee> ReadLiveEmployees()
        {
            // A SysRowId that is not a Guid gives Guid.Empty as Id, so several employees can share
            // that Id.
            return dataModelAccess.AsDataModelAccess<IEmployee>().Read(employee => employee.SysIndexState < FirstJobState)
                                  .Select(employee => (IBrowseEmployee)new BrowseEmployee { Id = ParseGuid(employee.SysRowId), Number = (uint)employee.Number, Name = employee.Name });
        }

        private static Guid ParseGuid(string text)
        {
            Guid guid;
            // Null, empty or malformed text, such as "abc", gives Guid.Empty.
            return Guid.TryParse(text, out guid) ? guid : Guid.Empty;
        }
    }
}
