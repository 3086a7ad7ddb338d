/*
 * Reads the rows of the order picker, optionally of one client (the filter record): how many match the filter text, the matching rows, an empty list, and the order of a row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IDataBrowseOrderReader
    {
        int GetOrderCount(string filter, object filterDto);

        IList<IBrowseOrder> ReadBrowseOrders(string filter);

        IList<IBrowseOrder> ReadBrowseOrders(string filter, object filterDto);

        IList<IBrowseOrder> GetEmptyList();

        IOrder ReadOrderByBrowseOrder(IBrowseOrder browseOrder);
    }
}
