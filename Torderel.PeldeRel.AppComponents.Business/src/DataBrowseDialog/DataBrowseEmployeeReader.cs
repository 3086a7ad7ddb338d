/*
 * The rows of the picker of employees: number or name contain the search text (employees belong to no client).
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// Employees are matched by number and name, and records marked deleted are left out.
    /// </summary>
    [Service(typeof(IDataBrowseEmployeeReader))]
    public sealed class DataBrowseEmployeeReader : DataBrowseReader<IEmployee>, IDataBrowseEmployeeReader
    {
        public DataBrowseEmployeeReader([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public int GetEmployeeCount(string filter, object filterDto)
        {
            // ClientNumber is not overridden, so the base gives null for every employee; a filter
            // record that is an IClient with a non-null Number therefore matches no employee, and
            // the count is 0.
            return Find(filter, filterDto).Count;
        }

        public IList<IBrowseEmployee> ReadBrowseEmployees(string filter)
        {
            // With a null filter record, every employee that is not deleted and matches the text
            // is returned.
            return ReadBrowseEmployees(filter, null);
        }

        public IList<IBrowseEmployee> ReadBrowseEmployees(string filter, object filterDto)
        {
            // One Row is made for each match, in the order the data layer returns the records.
            return Find(filter, filterDto).Select(record => (IBrowseEmployee)new Row(record)).ToList();
        }

        public IList<IBrowseEmployee> GetEmptyList()
        {
            return new List<IBrowseEmployee>();
        }

        public IEmployee ReadEmployeeByBrowseEmployee(IBrowseEmployee browseEmployee)
        {
            // Gives back the employee kept by a Row of this reader, else null.
            return (browseEmployee as Row)?.Record;
        }

        protected override IEnumerable<string> Texts(IEmployee record)
        {
            // The numeric Number is turned into invariant-culture text so it can be searched like
            // the other texts; for example, employee 1042 is found by the search text "04".
            return new[] { record.Number.ToString(CultureInfo.InvariantCulture), record.Name };
        }

        protected override bool IsDeleted(IEmployee record)
        {
            // Employees at or above the deleted state are dropped before the client and text
            // checks.
            return record.SysIndexState >= (int)DmsSysIndexState.DmsSysIndexStateJobFirst;
        }

        private sealed class Row : IBrowseEmployee
        {
            public Row(IEmployee record)
            {
                Record = record;
                // Uses the same conversion as Texts, so the number shown in the row is the text
                // that the search matched.
                Number = record.Number.ToString(CultureInfo.InvariantCulture);
                Name = record.Name;
            }

            public IEmployee Record { get; }

            public string Number { get; }

            public string Name { get; }
        }
    }
}
