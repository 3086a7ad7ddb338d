/*
 * The document list of a tab of the workplace: the documents that a saved query of a DMS context
 * found in an archive table, with the index fields of the table (number, subject, status, client).
 * FilterId, DmsContextId and IndexTableName are what the DAP entry reads to build the execute key
 * that opens the list again.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Presentation
{
    public class DocumentsView : UserControl
    {
        private static readonly IDictionary<string, string[]> Columns = new Dictionary<string, string[]>
        {
            { "I_ARCHIV", new[] { "UNIQUE_DOK_ID", "DOKU_NR", "BETREFF", "DOKU_STATUS", "MANDANT_NR", "MANDANT_BEZ" } },
            { "I_BELEG", new[] { "UNIQUE_DOK_ID", "BELEG_NR", "BUCHUNGSTEXT", "BELEG_STATUS", "MANDANT_NR", "MANDANT_BEZ" } },
            { "I_KAMMER", new[] { "UNIQUE_DOK_ID", "DOKU_NR", "BETREFF", "DOKU_STATUS", "MANDANT_NR", "MANDANT_BEZ" } }
        };

        private readonly DataGridView grid = new DataGridView();

        public DocumentsView()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Controls.Add(grid);
            Name = "DocumentsView";
        }

        public int FilterId { get; set; }

        public int DmsContextId { get; set; }

        public string IndexTableName { get; set; }

        /// <summary>The documents of the list, one row each.</summary>
        public DataTable Documents => grid.DataSource as DataTable;

        public int RowCount => Documents?.Rows.Count ?? 0;

        /// <summary>The index fields the list shows for the table (those of I_ARCHIV for another).</summary>
        public static string[] ColumnsOf(string table)
        {
            string[] columns;
            return Columns.TryGetValue(table ?? string.Empty, out columns) ? columns : Columns["I_ARCHIV"];
        }

        public void ShowDocuments(DataTable documents)
        {
            grid.DataSource = documents;
        }
    }
}
