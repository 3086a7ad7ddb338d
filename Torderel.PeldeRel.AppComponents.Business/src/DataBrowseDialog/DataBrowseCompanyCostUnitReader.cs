/*
 * The rows of the picker of cost units: number or name contain the search text; with a client, its own only.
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
    /// The filter record narrows the cost units to those of a client when it is an IClient; when it
    /// is null or any other type, the cost units of every client stay in.
    /// </summary>
    [Service(typeof(IDataBrowseCompanyCostUnitReader))]
    public sealed class DataBrowseCompanyCostUnitReader : DataBrowseReader<ICompanyCostUnit>, IDataBrowseCompanyCostUnitReader
    {
        public DataBrowseCompanyCostUnitReader([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public int GetCompanyCostUnitCount(string filter, object filterDto)
        {
            // Reads and filters all cost units again, so the count reflects the data at the time
            // of this call, not that of an earlier list.
            return Find(filter, filterDto).Count;
        }

        public IList<IBrowseCompanyCostUnit> ReadBrowseCompanyCostUnits(string filter)
        {
            // Delegates with no filter record, so the client narrowing is off.
            return ReadBrowseCompanyCostUnits(filter, null);
        }

        public IList<IBrowseCompanyCostUnit> ReadBrowseCompanyCostUnits(string filter, object filterDto)
        {
            // Each matching record becomes one Row, in the order the data layer returns the
            // records.
            return Find(filter, filterDto).Select(record => (IBrowseCompanyCostUnit)new Row(record)).ToList();
        }

        public IList<IBrowseCompanyCostUnit> GetEmptyList()
        {
            return new List<IBrowseCompanyCostUnit>();
        }

        public ICompanyCostUnit ReadCompanyCostCentreByBrowseCompanyCostCentre(IBrowseCompanyCostUnit browseCompanyCostUnit)
        {
            // Returns the ICompanyCostUnit kept by a Row of this reader; a browse row from
            // anywhere else, or null, gives null.
            return (browseCompanyCostUnit as Row)?.Record;
        }

        protected override IEnumerable<string> Texts(ICompanyCostUnit record)
        {
            // Find skips null texts, so a cost unit with no LongName can still match by its
            // Number.
            return new[] { record.Number, record.LongName };
        }

        protected override string ClientNumber(ICompanyCostUnit record)
        {
            // A cost unit whose ClientNumber is null never matches a filter client that has a
            // number.
            return record.ClientNumber;
        }

        protected override bool IsDeleted(ICompanyCostUnit record)
        {
            // Deleted cost units never reach the picker.
            return record.SysIndexState >= (int)DmsSysIndexState.DmsSysIndexStateJobFirst;
        }

        private sealed class Row : IBrowseCompanyCostUnit
        {
            public Row(ICompanyCostUnit record)
            {
                // Number and LongName are copied into the row when it is built and are not
                // refreshed afterwards.
                Record = record;
                Number = record.Number;
                Name = record.LongName;
            }

            public ICompanyCostUnit Record { get; }

            public string Number { get; }

            public string Name { get; }
        }
    }
}
