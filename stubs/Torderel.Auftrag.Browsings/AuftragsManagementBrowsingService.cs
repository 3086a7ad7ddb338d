/*
 * Stand-in for the order management's browsing service (see IAuftragsManagementBrowsingService):
 * the client orders of the master-data system, those of the client whose number the configuration
 * names ("S#Mandant") or all, in the master-data system's browsing window; the chosen ones as the
 * table "Torderel_EO_Browsings_Return" (auftragsnummer, anlagejahr: the year number's last six and
 * first four digits), null when nothing was chosen.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Sdd.DataProvider;
using Torderel.Sdd.UI.ClientPlugIn;

namespace Torderel.Auftrag.Browsings
{
    [Service(typeof(IAuftragsManagementBrowsingService))]
    public sealed class AuftragsManagementBrowsingService : IAuftragsManagementBrowsingService
    {
        private const FormatTypeResponsibleEmployeeOrPartner Format = FormatTypeResponsibleEmployeeOrPartner.FormatTypeV32;

        public DataSet ShowAuftragsBrowsing(object owner, string browsingMode, bool multiSelect, int maxSelection,
            IDictionary<string, object> browsingConfiguration, IDictionary<string, object> additionalFilter)
        {
            object clientNumber;
            IClient client = browsingConfiguration.TryGetValue("S#Mandant", out clientNumber) ? new ClientDataProvider().GetClientByNumber(Format, (string)clientNumber) : null;
            var orders = new List<IOrder>();
            using (IOrderDataReader reader = client == null
                       ? new OrderDataProvider().CreateReaderAllOrders(OrderType.Client, Format)
                       : new OrderDataProvider().CreateReaderFilterClient(OrderType.Client, Format, System.Guid.Parse(client.Guid)))
                for (IOrder order = reader.GetFirst(); order != null; order = reader.GetNext())
                    orders.Add(order);
            IList<object> chosen = BrowsingWindow.Choose("Aufträge", multiSelect, new[] { "Auftrag", "Bezeichnung" },
                orders.Select(order => BrowsingWindow.Row(order.YearNumber, order.YearNumber, order.Name)));
            if (chosen == null)
                return null;
            var result = new DataSet();
            DataTable table = result.Tables.Add("Torderel_EO_Browsings_Return");
            table.Columns.Add("auftragsnummer", typeof(int));
            table.Columns.Add("anlagejahr", typeof(short));
            foreach (string yearNumber in chosen.Take(maxSelection > 0 ? maxSelection : int.MaxValue))
                table.Rows.Add(int.Parse(yearNumber.Substring(4), CultureInfo.InvariantCulture), short.Parse(yearNumber.Substring(0, 4), CultureInfo.InvariantCulture));
            return result;
        }
    }
}
