/*
 * The rows of the picker of orders: year number or name contain the search text; with a client, its orders only.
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
    /// Orders are matched by YearNumber and Name, and are narrowed to the orders of the filter
    /// client when an IClient is given.
    /// </summary>
    [Service(typeof(IDataBrowseOrderReader))]
    public sealed class DataBrowseOrderReader : DataBrowseReader<IOrder>, IDataBrowseOrderReader
    {
        public DataBrowseOrderReader([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public int GetOrderCount(string filter, object filterDto)
        {
            // Runs the whole Find for the count, reading the orders again.
            return Find(filter, filterDto).Count;
        }

        public IList<IBrowseOrder> ReadBrowseOrders(string filter)
        {
            // No filter record is passed, so orders of every client are returned.
            return ReadBrowseOrders(filter, null);
        }

        public IList<IBrowseOrder> ReadBrowseOrders(string filter, object filterDto)
        {
            // Each matching order becomes a Row that also carries its client's number.
            return Find(filter, filterDto).Select(record => (IBrowseOrder)new Row(record)).ToList();
        }

        public IList<IBrowseOrder> GetEmptyList()
        {
            return new List<IBrowseOrder>();
        }

        public IOrder ReadOrderByBrowseOrder(IBrowseOrder browseOrder)
        {
            // Only Rows from this reader hold an order; any other browse row, or null, gives null.
            return (browseOrder as Row)?.Record;
        }

        protected override IEnumerable<string> Texts(IOrder record)
        {
            // YearNumber is searched as text, so a part of it also matches.
            return new[] { record.YearNumber, record.Name };
        }

        protected override string ClientNumber(IOrder record)
        {
            // An order without a client gives null, which never equals a non-null client number,
            // so such orders drop out whenever a filter client with a number is given.
            return record.Client?.Number;
        }

        protected override bool IsDeleted(IOrder record)
        {
            // Deleted orders are filtered out before the client and text checks.
            return record.SysIndexState >= (int)DmsSysIndexState.DmsSysIndexStateJobFirst;
        }

        private sealed class Row : IBrowseOrder
        {
            public Row(IOrder record)
            {
                Record = record;
                YearNumber = record.YearNumber;
                Name = record.Name;
                // Null when the order has no client; the row shows this value alongside YearNumber
                // and Name.
                ClientNumber = record.Client?.Number;
            }

            public IOrder Record { get; }

            public string YearNumber { get; }

            public string Name { get; }

            public string ClientNumber { get; }
        }
    }
}
