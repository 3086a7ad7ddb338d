/*
 * The DMS status controller (see IDMSStatusController): the names of the status table's rows that
 * are not deleted (SYSINDEXSTATE below 65000), in their order (REIHENFOLGE), read through the data
 * layer's connection manager. The receipt table's columns start with BELEG_STATUS, those of the
 * two document tables with DOKU_STATUS; any other table is refused.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Interface.Data.Status
{
    [Service(typeof(IDMSStatusController))]
    public class DMSStatusController : IDMSStatusController
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public IList<string> GetStatusFromReferenceTable(string tableName)
        {
            string table = (tableName ?? string.Empty).Replace("dbo.", string.Empty).ToUpperInvariant();
            string column;
            switch (table)
            {
                case "N_BELEG_STATUS":
                    column = "BELEG_STATUS";
                    break;
                case "N_DOKU_STATUS":
                case "N_BO_DOKU_STATUS":
                    column = "DOKU_STATUS";
                    break;
                default:
                    throw new ArgumentException("Keine Statustabelle: " + tableName, nameof(tableName));
            }
            var states = new List<string>();
            using (IConnectionHandler handler = WorkItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler())
            using (var command = new SqlCommand(
                "SELECT " + column + "_BEZ AS STATE FROM " + table + " WHERE SYSINDEXSTATE < 65000 ORDER BY " + column + "_REIHENFOLGE, " + column + "_BEZ",
                handler.SqlConnection, handler.SqlTransaction))
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    states.Add(Convert.ToString(reader.GetValue(0)));
            }
            return states;
        }
    }
}
