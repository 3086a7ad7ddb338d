/*
 * The rows of the picker of cost centres: number or name contain the search text; with a client, its own only.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// The filter record narrows the rows to one client's cost centres only when it is an IClient;
    /// any other object, or null, leaves every client's cost centres in.
    /// </summary>
    [Service(typeof(IDataBrowseCompanyCostCentreReader))]
    public sealed class DataBrowseCompanyCostCentreReader : DataBrowseReader<ICompanyCostCentre>, IDataBrowseCompanyCostCentreReader
    {
        public DataBrowseCompanyCostCentreReader([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public int GetCompanyCostCentreCount(string filter, object filterDto)
        {
            // Uses the same filter record as the two-argument ReadBrowseCompanyCostCentres, so
            // both calls apply the same narrowing, though each reads the records again.
            return Find(filter, filterDto).Count;
        }

        public IList<IBrowseCompanyCostCentre> ReadBrowseCompanyCostCentres(string filter)
        {
            // Passing null as the filter record returns the matching cost centres of every client.
            return ReadBrowseCompanyCostCentres(filter, null);
        }

        public IList<IBrowseCompanyCostCentre> ReadBrowseCompanyCostCentres(string filter, object filterDto)
        {
            // Rows keep the order in which the data layer returns the records, because Find does
            // no sorting.
            return Find(filter, filterDto).Select(record => (IBrowseCompanyCostCentre)new Row(record)).ToList();
        }

        public IList<IBrowseCompanyCostCentre> GetEmptyList()
        {
            return new List<IBrowseCompanyCostCentre>();
        }

        public ICompanyCostCentre ReadCompanyCostCentreByBrowseCompanyCostCentre(IBrowseCompanyCostCentre browseCompanyCostCentre)
        {
            // Gives back the record kept by a Row of this reader; any other
            // IBrowseCompanyCostCentre, or null, gives null.
            return (browseCompanyCostCentre as Row)?.Record;
        }

        protected override IEnumerable<string> Texts(ICompanyCostCentre record)
        {
            // LongName is both searched and shown as the row's Name, so together with Number the
            // search covers exactly what the picker shows.
            return new[] { record.Number, record.LongName };
        }

        protected override string ClientNumber(ICompanyCostCentre record)
        {
            // Find compares this with the filter client's Number by exact, case-sensitive string
            // equality; for example, client "10010" keeps only records whose ClientNumber is
            // exactly "10010", not "010010".
            return record.ClientNumber;
        }

        protected override bool IsDeleted(ICompanyCostCentre record)
        {
            // Deleted cost centres are dropped before the client and text checks.
            return record.SysIndexState >= (int)DmsSysIndexState.DmsSysIndexStateJobFirst;
        }

        private sealed class Row : IBrowseCompanyCostCentre
        {
            public Row(ICompanyCostCentre record)
            {
                // The record is kept so that a selected row can be mapped back to the domain
                // object.
                Record = record;
                Number = record.Number;
                Name = record.LongName;
            }

            public ICompanyCostCentre Record { get; }

            public string Number { get; }

            public string Name { get; }
        }
    }
}
