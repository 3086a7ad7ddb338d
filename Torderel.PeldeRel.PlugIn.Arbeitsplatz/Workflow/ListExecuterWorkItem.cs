/*
 * The work item of a document-list tab, which the DAP entry runs through the object provider by
 * its name with the arguments Filter (the id of a saved query), DsKey (the DMS context),
 * IndexTableName (the archive table) and InstanceKey (the tab: 1 or 2). It runs the saved query of
 * the context on the archive table and shows the documents it finds in the main window
 * (DocumentsView), in the place of the list that the same tab showed before. The conditions of a
 * saved query are the rows of u_dms_filter in the DMS database under the query's name: a column
 * (Document.DokuStatus is the index field DOKU_STATUS) and a value it may have; the values of one
 * column are alternatives, the columns all apply; a query without rows finds every document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.PeldeRel.Business.Context;
using Torderel.PeldeRel.Business.Queries;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow
{
    public class ListExecuterWorkItem : UIWorkItem
    {
        private const string TraceCategory = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow";

        public string InstanceKey => Convert.ToString(State["InstanceKey"], CultureInfo.InvariantCulture);

        /// <summary>The list of the tab, null when the query was not found.</summary>
        public DocumentsView View { get; private set; }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            using (Tracer.TraceMethod(Level.Method, TraceCategory, this))
            {
                int filterId = int.Parse(Convert.ToString(State["Filter"], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                int dmsContextId = int.Parse(Convert.ToString(State["DsKey"], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                string table = Convert.ToString(State["IndexTableName"], CultureInfo.InvariantCulture);

                IDMSContext context = Services.Get<IContextManager>(true).GetDMSContextByID(dmsContextId);
                IQuery query = Services.Get<IQueryManager>(true).GetQueriesByContext(context).FirstOrDefault(candidate => candidate.Id == filterId);
                if (query == null)
                {
                    Tracer.Error(TraceCategory, "Keine Abfrage {0} im DMS-Kontext {1}", filterId, dmsContextId);
                    return;
                }

                foreach (var previous in Parent.WorkItems.OfType<ListExecuterWorkItem>().Where(other => other != this && other.InstanceKey == InstanceKey).ToList())
                    previous.CloseList();

                View = SmartParts.AddNew<DocumentsView>();
                View.FilterId = filterId;
                View.DmsContextId = dmsContextId;
                View.IndexTableName = table;
                View.ShowDocuments(FindDocuments(table, Condition(query)));
                RootWorkItem.Workspaces.Get("ShellWorkspace")?.Show(View, new SmartPartInfo { Title = context.Label + ": " + query.Name });
                Tracer.Information(TraceCategory, "Liste {0} ({1}): {2} Dokumente in {3}", query.Name, InstanceKey, View.RowCount, table);
            }
        }

        /// <summary>Closes the tab's list and ends the work item.</summary>
        public void CloseList()
        {
            if (View != null)
                RootWorkItem.Workspaces.Get("ShellWorkspace")?.Close(View);
            Terminate();
        }

        /// <summary>The query's condition in the archive's query language; empty for none.</summary>
        private string Condition(IQuery query)
        {
            var values = new Dictionary<string, List<string>>();
            using (IConnectionHandler handler = Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler())
            using (var command = new SqlCommand("SELECT spalte, wert FROM u_dms_filter WHERE filtername = @name ORDER BY spalte, wert", handler.SqlConnection, handler.SqlTransaction))
            {
                command.Parameters.AddWithValue("@name", query.Name);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string column = IndexField(Convert.ToString(reader.GetValue(0)));
                        if (!values.ContainsKey(column))
                            values[column] = new List<string>();
                        values[column].Add(Convert.ToString(reader.GetValue(1)));
                    }
                }
            }
            return string.Join(" AND ", values.Select(column =>
                column.Key + " IN (" + string.Join(", ", column.Value.Select(value => "'" + value.Replace("'", "''") + "'")) + ")"));
        }

        /// <summary>The index field of a filter column: Document.DokuStatus is DOKU_STATUS.</summary>
        private static string IndexField(string column)
        {
            string property = column.Substring(column.LastIndexOf('.') + 1);
            return Regex.Replace(property, "(?<=[a-z0-9])(?=[A-Z])", "_").ToUpperInvariant();
        }

        private static DataTable FindDocuments(string table, string condition)
        {
            var documents = new DataTable(table);
            string[] columns = DocumentsView.ColumnsOf(table);
            foreach (string column in columns)
                documents.Columns.Add(column);
            var archive = DmsServiceProvider.GetService<ISaperionApplication>();
            using (ICursor cursor = condition.Length == 0 ? archive.SelectQuery(table) : archive.SelectQuery(table, condition))
            {
                for (bool found = cursor.First(); found; found = cursor.Next())
                {
                    using (IDocument document = cursor.Document)
                    {
                        DataRow row = documents.NewRow();
                        foreach (string column in columns)
                            row[column] = document.GetProperty(column);
                        documents.Rows.Add(row);
                    }
                }
            }
            return documents;
        }
    }
}
