/*
 * Stand-in for the master-data system's order data provider (see IOrderDataProvider): the Order
 * records of the master-data file, of their Type (Client, the default, or Manage). An order was
 * changed at its Modified time; the changed orders are those changed after the last transfer of
 * changed orders (all when there was none), whose time a reader stores when it is closed, unless it
 * was told to drop it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.Sdd.DataProvider
{
    [Service(typeof(IOrderDataProvider), AddOnDemand = true)]
    public sealed class OrderDataProvider : IOrderDataProvider
    {
        public IOrderDataReader CreateReaderAllOrders(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType)
        {
            return Reader(orderType, record => true);
        }

        public IOrderDataReader CreateReaderFilterOrderYear(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType, int year)
        {
            return Reader(orderType, record => (MasterDataFile.Attribute(record, "YearNumber") ?? string.Empty).StartsWith(year.ToString("D4", CultureInfo.InvariantCulture), StringComparison.Ordinal));
        }

        public IOrderDataReader CreateReaderFilterChangedOrders(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType)
        {
            DateTime? last = LastTransfer();
            var reader = Reader(orderType, record => last == null || MasterDataFile.Time(record, "Modified") > last);
            reader.StoreTransferTimeOnClose = DateTime.Now;
            return reader;
        }

        public IOrderDataReader CreateReaderFilterClient(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType, Guid clientGuid)
        {
            return Reader(orderType, record => record.Element("Client") != null && ClientDataProvider.HasGuid(record.Element("Client"), clientGuid));
        }

        public IOrderDataReader CreateReaderFilterSpecificOrder(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType, string yearNumber)
        {
            return Reader(orderType, record => MasterDataFile.Attribute(record, "YearNumber") == yearNumber);
        }

        public IOrderDataReader CreateReaderFilterAllOrderTypeClientHavingCaseFile(FormatTypeResponsibleEmployeeOrPartner formatType)
        {
            var withCaseFile = new HashSet<string>(MasterDataFile.Records("CaseFile")
                                                                  .Select(caseFile => (string)caseFile.Element("Order")?.Attribute("YearNumber"))
                                                                  .Where(yearNumber => yearNumber != null));
            return Reader(OrderType.Client, record => withCaseFile.Contains(MasterDataFile.Attribute(record, "YearNumber")));
        }

        public bool ExistsLastDateTimeForMasterDataTransferOfChangedOrders()
        {
            return LastTransfer().HasValue;
        }

        private static DateTime? LastTransfer()
        {
            return File.Exists(MasterDataFile.LastOrderTransferPath)
                ? DateTime.Parse(File.ReadAllText(MasterDataFile.LastOrderTransferPath).Trim(), CultureInfo.InvariantCulture)
                : (DateTime?)null;
        }

        private static OrderDataReader Reader(OrderType orderType, Func<XElement, bool> match)
        {
            var orders = MasterDataFile.Records("Order")
                                       .Where(record => (MasterDataFile.Attribute(record, "Type") ?? "Client") == orderType.ToString() && match(record))
                                       .Select(MasterDataFile.ToDto<IOrder>)
                                       .ToList();
            return new OrderDataReader(orderType, orders);
        }

        private sealed class OrderDataReader : IOrderDataReader
        {
            private readonly IList<IOrder> orders;
            private int next;

            public OrderDataReader(OrderType orderType, IList<IOrder> orders)
            {
                OrderType = orderType;
                this.orders = orders;
            }

            public OrderType OrderType { get; }

            public bool DeleteLastTimestampOnClose { get; set; }

            public DateTime? StoreTransferTimeOnClose { get; set; }

            public IOrder GetFirst()
            {
                next = 0;
                return GetNext();
            }

            public IOrder GetNext()
            {
                return next < orders.Count ? orders[next++] : null;
            }

            public int Count()
            {
                return orders.Count;
            }

            public void Dispose()
            {
                if (StoreTransferTimeOnClose.HasValue && !DeleteLastTimestampOnClose)
                    File.WriteAllText(MasterDataFile.LastOrderTransferPath, StoreTransferTimeOnClose.Value.ToString("o", CultureInfo.InvariantCulture));
                StoreTransferTimeOnClose = null;
            }
        }
    }
}
